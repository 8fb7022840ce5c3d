namespace AlreDor.BL.CountryServiceReference {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LogicalOperations", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.DbInteraction.Filters")]
    public enum LogicalOperations : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        And = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Or = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Not = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Xor = 3,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PostPosition", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Setup.Services.CountryManagemen" +
        "t")]
    public enum PostPosition : short {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BeforeCode = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AfterCode = 1,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.6.2.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CountryServiceReference.ICountryService", SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface ICountryService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/GetInstan" +
            "ce", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/GetInstan" +
            "ceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CountryServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/GetInstan" +
            "ceOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CountryServiceReference.EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/GetInstan" +
            "ceEntityNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.CountryServiceReference.Country GetInstance(string pk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/GetAllLoa" +
            "ded", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/GetAllLoa" +
            "dedResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CountryServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/GetAllLoa" +
            "dedOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.CountryServiceReference.Country[] GetAllLoaded();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/Load", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/Load" +
            "Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CountryServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/Load" +
            "OperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        void Load();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/ReLoad", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/ReLo" +
            "adResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CountryServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/ReLo" +
            "adOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        void ReLoad();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/ResyncIn" +
            "stanceByPk", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/ResyncIn" +
            "stanceByPkResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CountryServiceReference.DeadlockFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/ResyncIn" +
            "stanceByPkDeadlockFailFault", Name="DeadlockFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CountryServiceReference.EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/ResyncIn" +
            "stanceByPkEntityNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CountryServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/ResyncIn" +
            "stanceByPkOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.CountryServiceReference.Country ResyncInstanceByPk(string pk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/ResyncIn" +
            "stance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/ResyncIn" +
            "stanceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CountryServiceReference.DeadlockFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/ResyncIn" +
            "stanceDeadlockFailFault", Name="DeadlockFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CountryServiceReference.EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/ResyncIn" +
            "stanceEntityNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CountryServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/ResyncIn" +
            "stanceOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.CountryServiceReference.Country ResyncInstance(AlreDor.BL.CountryServiceReference.Country dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/SearchL" +
            "oadedByFilter", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/SearchL" +
            "oadedByFilterResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CountryServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/SearchL" +
            "oadedByFilterOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CountryServiceReference.InvalidFilterFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/SearchL" +
            "oadedByFilterInvalidFilterFailFault", Name="InvalidFilterFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.CountryServiceReference.Country[] SearchLoadedByFilter(AlreDor.BL.CountryServiceReference.Expression[] operands);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/LoadByF" +
            "ilter", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/LoadByF" +
            "ilterResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CountryServiceReference.InvalidFilterFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/LoadByF" +
            "ilterInvalidFilterFailFault", Name="InvalidFilterFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CountryServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CountryDto_String/LoadByF" +
            "ilterOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        void LoadByFilter(AlreDor.BL.CountryServiceReference.Expression[] operands);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICountryService/Ping", ReplyAction="http://tempuri.org/ICountryService/PingResponse")]
        AlreDor.BL.CountryServiceReference.PingResponse Ping(AlreDor.BL.CountryServiceReference.PingRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_CountryDto_String/InsertInstance" +
            "", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_CountryDto_String/InsertInstance" +
            "Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CountryServiceReference.ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CountryDto_String/InsertInstance" +
            "ConstraintFailFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CountryServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CountryDto_String/InsertInstance" +
            "OperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CountryServiceReference.ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CountryDto_String/InsertInstance" +
            "ValidationFailFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CountryServiceReference.ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CountryDto_String/InsertInstance" +
            "ConcurrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.CountryServiceReference.Country InsertInstance(AlreDor.BL.CountryServiceReference.Country dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_CountryDto_String/DeleteInstanc" +
            "e", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_CountryDto_String/DeleteInstanc" +
            "eResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CountryServiceReference.ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CountryDto_String/DeleteInstanc" +
            "eConcurrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        bool DeleteInstance(string pk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_CountryDto_String/UpdateInstanc" +
            "e", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_CountryDto_String/UpdateInstanc" +
            "eResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CountryServiceReference.DeadlockFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CountryDto_String/UpdateInstanc" +
            "eDeadlockFailFault", Name="DeadlockFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CountryServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CountryDto_String/UpdateInstanc" +
            "eOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CountryServiceReference.EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CountryDto_String/UpdateInstanc" +
            "eEntityNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CountryServiceReference.ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CountryDto_String/UpdateInstanc" +
            "eValidationFailFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CountryServiceReference.ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CountryDto_String/UpdateInstanc" +
            "eConstraintFailFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CountryServiceReference.ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CountryDto_String/UpdateInstanc" +
            "eConcurrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.CountryServiceReference.Country UpdateInstance(AlreDor.BL.CountryServiceReference.Country dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICountryService/Italy", ReplyAction="http://tempuri.org/ICountryService/ItalyResponse")]
        AlreDor.BL.CountryServiceReference.Country Italy();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICountryService/IsSEPACountry", ReplyAction="http://tempuri.org/ICountryService/IsSEPACountryResponse")]
        bool IsSEPACountry(string countryCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICountryService/PkFilter", ReplyAction="http://tempuri.org/ICountryService/PkFilterResponse")]
        AlreDor.BL.CountryServiceReference.Filter PkFilter();
    }
}

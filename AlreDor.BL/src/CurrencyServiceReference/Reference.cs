namespace AlreDor.BL.CurrencyServiceReference {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConditionalOperations", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.DbInteraction.Filters")]
    public enum ConditionalOperations : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Equal = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotEqual = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Greater = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GreaterOrEqual = 3,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Less = 4,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LessOrEqual = 5,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        In = 6,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotIn = 7,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IsNull = 8,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IsNotNull = 9,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Between = 10,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Like = 11,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CurrencyQuotationMethod", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Setup.Services.CurrencyManagem" +
        "ent")]
    public enum CurrencyQuotationMethod : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InDirect = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Direct = 1,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CurruncyType", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Setup.Services.CurrencyManagem" +
        "ent")]
    public enum CurruncyType : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Out = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        In = 1,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExtraOperation", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
    public enum ExtraOperation : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Substr = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Len = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Nvl = 2,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.6.2.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CurrencyServiceReference.ICurrencyService", SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface ICurrencyService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/GetIns" +
            "tance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/GetIns" +
            "tanceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CurrencyServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/GetIns" +
            "tanceOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CurrencyServiceReference.EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/GetIns" +
            "tanceEntityNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.CurrencyServiceReference.Currency GetInstance(string pk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/GetAll" +
            "Loaded", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/GetAll" +
            "LoadedResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CurrencyServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/GetAll" +
            "LoadedOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.CurrencyServiceReference.Currency[] GetAllLoaded();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/Load", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/Load" +
            "Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CurrencyServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/Load" +
            "OperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        void Load();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/ReLoad", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/ReLo" +
            "adResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CurrencyServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/ReLo" +
            "adOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        void ReLoad();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/Resync" +
            "InstanceByPk", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/Resync" +
            "InstanceByPkResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CurrencyServiceReference.DeadlockFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/Resync" +
            "InstanceByPkDeadlockFailFault", Name="DeadlockFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CurrencyServiceReference.EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/Resync" +
            "InstanceByPkEntityNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CurrencyServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/Resync" +
            "InstanceByPkOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.CurrencyServiceReference.Currency ResyncInstanceByPk(string pk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/Resync" +
            "Instance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/Resync" +
            "InstanceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CurrencyServiceReference.DeadlockFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/Resync" +
            "InstanceDeadlockFailFault", Name="DeadlockFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CurrencyServiceReference.EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/Resync" +
            "InstanceEntityNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CurrencyServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/Resync" +
            "InstanceOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.CurrencyServiceReference.Currency ResyncInstance(AlreDor.BL.CurrencyServiceReference.Currency dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/Search" +
            "LoadedByFilter", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/Search" +
            "LoadedByFilterResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CurrencyServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/Search" +
            "LoadedByFilterOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CurrencyServiceReference.InvalidFilterFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/Search" +
            "LoadedByFilterInvalidFilterFailFault", Name="InvalidFilterFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.CurrencyServiceReference.Currency[] SearchLoadedByFilter(AlreDor.BL.CurrencyServiceReference.Expression[] operands);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/LoadB" +
            "yFilter", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/LoadB" +
            "yFilterResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CurrencyServiceReference.InvalidFilterFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/LoadB" +
            "yFilterInvalidFilterFailFault", Name="InvalidFilterFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CurrencyServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CurrencyDto_String/LoadB" +
            "yFilterOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        void LoadByFilter(AlreDor.BL.CurrencyServiceReference.Expression[] operands);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICountryService/Ping", ReplyAction="http://tempuri.org/ICountryService/PingResponse")]
        AlreDor.BL.CurrencyServiceReference.PingResponse Ping(AlreDor.BL.CurrencyServiceReference.PingRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_CurrencyDto_String/InsertInstance" +
            "", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_CurrencyDto_String/InsertInstance" +
            "Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CurrencyServiceReference.ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CurrencyDto_String/InsertInstance" +
            "ConstraintFailFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CurrencyServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CurrencyDto_String/InsertInstance" +
            "OperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CurrencyServiceReference.ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CurrencyDto_String/InsertInstance" +
            "ValidationFailFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CurrencyServiceReference.ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CurrencyDto_String/InsertInstance" +
            "ConcurrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.CurrencyServiceReference.Currency InsertInstance(AlreDor.BL.CurrencyServiceReference.Currency dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_CurrencyDto_String/DeleteInsta" +
            "nce", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_CurrencyDto_String/DeleteInsta" +
            "nceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CurrencyServiceReference.ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CurrencyDto_String/DeleteInsta" +
            "nceConcurrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        bool DeleteInstance(string pk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_CurrencyDto_String/UpdateInst" +
            "ance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_CurrencyDto_String/UpdateInst" +
            "anceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CurrencyServiceReference.DeadlockFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CurrencyDto_String/UpdateInst" +
            "anceDeadlockFailFault", Name="DeadlockFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CurrencyServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CurrencyDto_String/UpdateInst" +
            "anceOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CurrencyServiceReference.EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CurrencyDto_String/UpdateInst" +
            "anceEntityNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CurrencyServiceReference.ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CurrencyDto_String/UpdateInst" +
            "anceValidationFailFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CurrencyServiceReference.ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CurrencyDto_String/UpdateInst" +
            "anceConstraintFailFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CurrencyServiceReference.ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CurrencyDto_String/UpdateInst" +
            "anceConcurrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.CurrencyServiceReference.Currency UpdateInstance(AlreDor.BL.CurrencyServiceReference.Currency dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICurrencyService/PkFilter", ReplyAction="http://tempuri.org/ICurrencyService/PkFilterResponse")]
        AlreDor.BL.CurrencyServiceReference.Filter PkFilter();
    }
}

namespace AlreDor.BL.BankAccountServiceReference {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="BankAccountServiceReference.IBankAccountService", SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IBankAccountService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/GetInstance" +
            "", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/GetInstanceRe" +
            "sponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/GetInstanc" +
            "eOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/GetInstan" +
            "ceEntityNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.BankAccountServiceReference.BankAccount GetInstance(string pk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/GetAllLoa" +
            "ded", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/GetAllLoad" +
            "edResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/GetAllLoad" +
            "edOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.BankAccountServiceReference.BankAccount[] GetAllLoaded();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/Load", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/LoadRes" +
            "ponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/LoadOper" +
            "ationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        void Load();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/ReLoad", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/ReLoadRes" +
            "ponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/ReLoadOper" +
            "ationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        void ReLoad();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/ResyncIns" +
            "tanceByPk", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/Resync" +
            "InstanceByPkResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/Resyn" +
            "cInstanceByPkEntityNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.DeadlockFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/Resyn" +
            "cInstanceByPkDeadlockFailFault", Name="DeadlockFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/Resync" +
            "InstanceByPkOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.BankAccountServiceReference.BankAccount ResyncInstanceByPk(string pk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/Resync" +
            "Instance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/Resync" +
            "InstanceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/Resyn" +
            "cInstanceEntityNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/Resync" +
            "InstanceOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.DeadlockFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/Resyn" +
            "cInstanceDeadlockFailFault", Name="DeadlockFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.BankAccountServiceReference.BankAccount ResyncInstance(AlreDor.BL.BankAccountServiceReference.BankAccount dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/Search" +
            "LoadedByFilter", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/Search" +
            "LoadedByFilterResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/Search" +
            "LoadedByFilterOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.InvalidFilterFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/Search" +
            "LoadedByFilterInvalidFilterFailFault", Name="InvalidFilterFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.BankAccountServiceReference.BankAccount[] SearchLoadedByFilter(AlreDor.BL.BankAccountServiceReference.Expression[] operands);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/LoadB" +
            "yFilter", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/LoadBy" +
            "FilterResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.InvalidFilterFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/LoadB" +
            "yFilterInvalidFilterFailFault", Name="InvalidFilterFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankAccountDto_String/LoadB" +
            "yFilterOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        void LoadByFilter(AlreDor.BL.BankAccountServiceReference.Expression[] operands);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICountryService/Ping", ReplyAction="http://tempuri.org/ICountryService/PingResponse")]
        AlreDor.BL.BankAccountServiceReference.PingResponse Ping(AlreDor.BL.BankAccountServiceReference.PingRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_BankAccountDto_String/InsertInstance" +
            "", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_BankAccountDto_String/InsertInstanceR" +
            "esponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BankAccountDto_String/InsertIns" +
            "tanceConstraintFailFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BankAccountDto_String/InsertIns" +
            "tanceOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BankAccountDto_String/InsertIns" +
            "tanceValidationFailFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BankAccountDto_String/InsertIns" +
            "tanceConcurrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.BankAccountServiceReference.BankAccount InsertInstance(AlreDor.BL.BankAccountServiceReference.BankAccount dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_BankAccountDto_String/DeleteInstance" +
            "", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_BankAccountDto_String/DeleteInstanceR" +
            "esponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BankAccountDto_String/DeleteIns" +
            "tanceConcurrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        bool DeleteInstance(string pk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_BankAccountDto_String/UpdateInstance" +
            "", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_BankAccountDto_String/UpdateInstanceR" +
            "esponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BankAccountDto_String/UpdateIns" +
            "tanceConstraintFailFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BankAccountDto_String/UpdateIns" +
            "tanceOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BankAccountDto_String/UpdateIns" +
            "tanceEntityNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BankAccountDto_String/UpdateIns" +
            "tanceConcurrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BankAccountDto_String/UpdateIns" +
            "tanceValidationFailFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.DeadlockFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BankAccountDto_String/UpdateIns" +
            "tanceDeadlockFailFault", Name="DeadlockFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.BankAccountServiceReference.BankAccount UpdateInstance(AlreDor.BL.BankAccountServiceReference.BankAccount dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankAccountDto_String/C" +
            "ollectItems", ReplyAction="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankAccountDto_String/C" +
            "ollectItemsResponse")]
        void CollectItems(AlreDor.BL.BankAccountServiceReference.BankAccount[] dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankAccountDto_String/E" +
            "xecuteSimulation", ReplyAction="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankAccountDto_String/E" +
            "xecuteSimulationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankAccountDto_String/E" +
            "xecuteSimulationOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankAccountDto_String/E" +
            "xecuteSimulationValidationFailFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankAccountDto_String/E" +
            "xecuteSimulationConcurrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankAccountDto_String/E" +
            "xecuteSimulationConstraintFailFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.BankAccountServiceReference.OperationStatus[] ExecuteSimulation();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankAccountDto_String/In" +
            "sertCollectedItems", ReplyAction="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankAccountDto_String/In" +
            "sertCollectedItemsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankAccountDto_String/In" +
            "sertCollectedItemsConstraintFailFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankAccountDto_String/In" +
            "sertCollectedItemsConcurrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankAccountDto_String/In" +
            "sertCollectedItemsOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.BankAccountServiceReference.ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankAccountDto_String/In" +
            "sertCollectedItemsValidationFailFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.BankAccountServiceReference.OperationStatus[] InsertCollectedItems();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBankAccountService/BankAccountCode_Filter", ReplyAction="http://tempuri.org/IBankAccountService/BankAccountCode_FilterRespo" +
            "nse")]
        AlreDor.BL.BankAccountServiceReference.Filter BankAccountCode_Filter();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBankAccountService/GLAccountCode_Filter", ReplyAction="http://tempuri.org/IBankAccountService/GLAccountCode_FilterResponse" +
            "")]
        AlreDor.BL.BankAccountServiceReference.Filter GLAccountCode_Filter();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBankAccountService/BranchCode_Filter", ReplyAction="http://tempuri.org/IBankAccountService/BranchCode_FilterResponse" +
            "")]
        AlreDor.BL.BankAccountServiceReference.Filter BranchCode_Filter();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBankAccountService/BankCode_Filter", ReplyAction="http://tempuri.org/IBankAccountService/BankCode_FilterResponse" +
            "")]
        AlreDor.BL.BankAccountServiceReference.Filter BankCode_Filter();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBankAccountService/Company_Filter", ReplyAction="http://tempuri.org/IBankAccountService/Company_FilterResponse" +
            "")]
        AlreDor.BL.BankAccountServiceReference.Filter Company_Filter();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBankAccountService/Currency_Filter", ReplyAction="http://tempuri.org/IBankAccountService/Currency_FilterRespon" +
            "se")]
        AlreDor.BL.BankAccountServiceReference.Filter Currency_Filter();
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LogicalOperations", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.DbInteraction.Filters")]
    public enum LogicalOperations : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        And = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Or = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Not = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Xor = 3,
    }
}

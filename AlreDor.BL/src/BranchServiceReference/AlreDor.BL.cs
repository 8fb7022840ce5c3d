namespace AlreDor.BL.BranchServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="BranchServiceReference.IBranchService", SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IBranchService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/GetInstance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/GetInstanceResp" +
            "onse")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/GetInstanceOperation" +
            "FailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/GetInstanceEntityNotFoundF" +
            "ailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        Branch GetInstance(string pk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/GetAllLoaded", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/GetAllLoadedRespon" +
            "se")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/GetAllLoadedOperationFail" +
            "Fault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        Branch[] GetAllLoaded();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/Load", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/LoadResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/LoadOperationFailFaul" +
            "t", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        void Load();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/ReLoad", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/ReLoadResponse" +
            "")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/ReLoadOperationFa" +
            "ilFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        void ReLoad();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/ResyncInstanceByPk", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/ResyncInstanceByPkR" +
            "esponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DeadlockFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/ResyncInstanceByPkDeadl" +
            "ockFailFault", Name="DeadlockFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/ResyncInstanceByPkEnti" +
            "tyNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/ResyncInstanceByPkOper" +
            "ationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        Branch ResyncInstanceByPk(string pk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/ResyncInstance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/ResyncInstanc" +
            "eResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DeadlockFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/ResyncInstanceDeadlock" +
            "FailFault", Name="DeadlockFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/ResyncInstanceEntit" +
            "yNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/ResyncInstanceOperati" +
            "onFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        Branch ResyncInstance(Branch dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/SearchLoadedByFilter", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/SearchLo" +
            "adedByFilterResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/SearchLoadedByFilter" +
            "OperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvalidFilterFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/SearchLoadedByFilter" +
            "InvalidFilterFailFault", Name="InvalidFilterFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        Branch[] SearchLoadedByFilter(Expression[] operands);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/LoadByFilter", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/LoadByF" +
            "ilterResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvalidFilterFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/LoadByFilterInvalidF" +
            "ilterFailFault", Name="InvalidFilterFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BranchDto_String/LoadByFilterOperatio" +
            "nFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        void LoadByFilter(Expression[] operands);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICountryService/Ping", ReplyAction="http://tempuri.org/ICountryService/PingResponse")]
        PingResponse Ping(PingRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_BranchDto_String/InsertInstance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_BranchDto_String/InsertInstanc" +
            "eResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BranchDto_String/InsertInstanceConstraintF" +
            "ailFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BranchDto_String/InsertInstanceOperationF" +
            "ailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BranchDto_String/InsertInstanceValidationF" +
            "ailFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BranchDto_String/InsertInstanceConcurr" +
            "entAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        Branch InsertInstance(Branch dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_BranchDto_String/DeleteInstance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_BranchDto_String/DeleteInstanc" +
            "eResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BranchDto_String/DeleteInstanceConcurre" +
            "ntAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        bool DeleteInstance(string pk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_BranchDto_String/UpdateInstance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_BranchDto_String/UpdateInstance" +
            "Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(DeadlockFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BranchDto_String/UpdateInstanceDeadlockFail" +
            "Fault", Name="DeadlockFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BranchDto_String/UpdateInstanceOperationFail" +
            "Fault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BranchDto_String/UpdateInstanceEntityNotFound" +
            "FailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BranchDto_String/UpdateInstanceValidationFai" +
            "lFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BranchDto_String/UpdateInstanceConstraintFai" +
            "lFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BranchDto_String/UpdateInstanceConcurrentAcc" +
            "essFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        Branch UpdateInstance(Branch dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BranchDto_String/CollectItems", ReplyAction="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BranchDto_Strin" +
            "g/CollectItemsResponse")]
        void CollectItems(Branch[] dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BranchDto_String/ExecuteSimulation", ReplyAction="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BranchDto_S" +
            "tring/ExecuteSimulationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BranchDto_String/ExecuteSim" +
            "ulationOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BranchDto_String/ExecuteSim" +
            "ulationValidationFailFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BranchDto_String/ExecuteSim" +
            "ulationConstraintFailFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BranchDto_String/ExecuteSim" +
            "ulationConcurrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        OperationStatus[] ExecuteSimulation();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BranchDto_String/InsertCollectedItems", ReplyAction="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BranchDto_S" +
            "tring/InsertCollectedItemsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BranchDto_String/InsertC" +
            "ollectedItemsConcurrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BranchDto_String/InsertC" +
            "ollectedItemsConstraintFailFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BranchDto_String/InsertC" +
            "ollectedItemsValidationFailFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BranchDto_String/InsertC" +
            "ollectedItemsOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        OperationStatus[] InsertCollectedItems();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBranchService/PkFilter", ReplyAction="http://tempuri.org/IBranchService/PkFilterResponse")]
        Filter PkFilter();
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LogicalOperations", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.DbInteraction.Filter" +
        "s")]
    public enum LogicalOperations {
        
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
namespace AlreDor.BL.BraderexEntitiesProxies {
    using System;
    
    
    public interface IBRMEntity<TId> {
        
        TId Id { get; set; }
        
        int Ver { get; set; }
    }
}
namespace AlreDor.BL.BudgetCodeServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BankAccountCreationStatuses", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Setup.WcfServices")]
    public enum BankAccountCreationStatuses {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Error = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Warning = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Success = 2,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BudgetType", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Setup.Services.CashFlowMod" +
        "el")]
    public enum BudgetType : short {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OperationReceipt = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OperationExpenses = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NonOperatingReceipt = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NonOperatingExpenses = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BorrowingInvestmentReceipt = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BorrowingInvestmentExpenses = 36,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        System = 60,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConditionalOperations", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.DbIn" +
        "teraction.Filters")]
    public enum ConditionalOperations {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Equal = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotEqual = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Greater = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GreaterOrEqual = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Less = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LessOrEqual = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        In = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotIn = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IsNull = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        IsNotNull = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Between = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Like = 11,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ExtraOperation", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfSer" +
        "vices")]
    public enum ExtraOperation {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Substr = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Len = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Nvl = 2,
    }
}

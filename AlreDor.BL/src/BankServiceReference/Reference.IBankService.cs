namespace AlreDor.BL.BankServiceReference {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LogicalOperations", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.DbInteraction.Fil" +
        "ters")]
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="BankServiceReference.IBankService", SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IBankService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/GetInstance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/GetInstanceResp" +
            "onse")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/GetInstanceOper" +
            "ationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/GetInstanceEntit" +
            "yNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        Bank GetInstance(string pk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/GetAllLoaded", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/GetAllLoadedR" +
            "esponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/GetAllLoadedOper" +
            "ationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        Bank[] GetAllLoaded();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/Load", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/LoadResponse" +
            "")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/LoadOperationFa" +
            "ilFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        void Load();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/ReLoad", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/ReLoadRespo" +
            "nse")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/ReLoadOperatio" +
            "nFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        void ReLoad();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/ResyncInstanceByPk", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/ResyncInstance" +
            "ByPkResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DeadlockFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/ResyncInstanceB" +
            "yPkDeadlockFailFault", Name="DeadlockFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/ResyncInstanceB" +
            "yPkEntityNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/ResyncInstanceB" +
            "yPkOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        Bank ResyncInstanceByPk(string pk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/ResyncInstance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/ResyncInstanceRe" +
            "sponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DeadlockFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/ResyncInstanceDead" +
            "lockFailFault", Name="DeadlockFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/ResyncInstanceEntit" +
            "yNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/ResyncInstanceOper" +
            "ationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        Bank ResyncInstance(Bank dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/SearchLoadedByFilter", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/SearchLoadedByF" +
            "ilterResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/SearchLoadedByF" +
            "ilterOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvalidFilterFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/SearchLoadedByF" +
            "ilterInvalidFilterFailFault", Name="InvalidFilterFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        Bank[] SearchLoadedByFilter(Expression[] operands);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/LoadByFilter", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/LoadByFilte" +
            "rResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvalidFilterFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/LoadByFilter" +
            "InvalidFilterFailFault", Name="InvalidFilterFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BankDto_String/LoadByFilter" +
            "OperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        void LoadByFilter(Expression[] operands);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICountryService/Ping", ReplyAction="http://tempuri.org/ICountryService/PingResponse")]
        PingResponse Ping(PingRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_BankDto_String/InsertInstance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_BankDto_String/InsertInstanceR" +
            "esponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BankDto_String/InsertInstanceCons" +
            "traintFailFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BankDto_String/InsertInstanceOperat" +
            "ionFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BankDto_String/InsertInstanceValid" +
            "ationFailFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BankDto_String/InsertInstanceConcu" +
            "rrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        Bank InsertInstance(Bank dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_BankDto_String/DeleteInstance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_BankDto_String/DeleteInstanceRe" +
            "sponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BankDto_String/DeleteInstanceCon" +
            "currentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        bool DeleteInstance(string pk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_BankDto_String/UpdateInstance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_BankDto_String/UpdateInstanceRe" +
            "sponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DeadlockFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BankDto_String/UpdateInstanceDeadloc" +
            "kFailFault", Name="DeadlockFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BankDto_String/UpdateInstanceOperat" +
            "ionFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BankDto_String/UpdateInstanceEntit" +
            "yNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BankDto_String/UpdateInstanceValidat" +
            "ionFailFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BankDto_String/UpdateInstanceConstrain" +
            "tFailFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BankDto_String/UpdateInstanceConcurren" +
            "tAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        Bank UpdateInstance(Bank dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankDto_String/CollectItems", ReplyAction="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankDto_String" +
            "/CollectItemsResponse")]
        void CollectItems(Bank[] dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankDto_String/ExecuteSimulati" +
            "on", ReplyAction="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankDto_String/Execut" +
            "eSimulationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankDto_String/ExecuteSimu" +
            "lationOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankDto_String/ExecuteSimu" +
            "lationValidationFailFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankDto_String/ExecuteSimu" +
            "lationConstraintFailFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankDto_String/ExecuteSimu" +
            "lationConcurrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        OperationStatus[] ExecuteSimulation();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankDto_String/InsertCollect" +
            "edItems", ReplyAction="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankDto_String/Insert" +
            "CollectedItemsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankDto_String/InsertCollected" +
            "ItemsConcurrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankDto_String/InsertCollected" +
            "ItemsConstraintFailFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankDto_String/InsertCollected" +
            "ItemsValidationFailFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BankDto_String/InsertCollected" +
            "ItemsOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        OperationStatus[] InsertCollectedItems();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBankService/PkFilter", ReplyAction="http://tempuri.org/IBankService/PkFilterResponse")]
        Filter PkFilter();
    }
}

namespace AlreDor.BL.CashFlowServiceReference {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CashFlowServiceReference.ICashFlowService", SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface ICashFlowService {
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Get" +
            "Instance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Get" +
            "InstanceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Get" +
            "InstanceOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Get" +
            "InstanceEntityNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        CashFlow GetInstance(string pk);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Get" +
            "Instance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Get" +
            "InstanceResponse")]
        System.Threading.Tasks.Task<CashFlow> GetInstanceAsync(string pk);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Get" +
            "AllLoaded", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Get" +
            "AllLoadedResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Get" +
            "AllLoadedOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        CashFlow[] GetAllLoaded();
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Get" +
            "AllLoaded", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Get" +
            "AllLoadedResponse")]
        System.Threading.Tasks.Task<CashFlow[]> GetAllLoadedAsync();
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Load" +
            "", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Load" +
            "Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Load" +
            "OperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        void Load();
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Load" +
            "", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Load" +
            "Response")]
        System.Threading.Tasks.Task LoadAsync();
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/ReL" +
            "oad", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/ReL" +
            "oadResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/ReL" +
            "oadOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        void ReLoad();
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/ReL" +
            "oad", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/ReL" +
            "oadResponse")]
        System.Threading.Tasks.Task ReLoadAsync();
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Res" +
            "yncInstanceByPk", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Res" +
            "yncInstanceByPkResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DeadlockFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Res" +
            "yncInstanceByPkDeadlockFailFault", Name="DeadlockFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Res" +
            "yncInstanceByPkOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Res" +
            "yncInstanceByPkEntityNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        CashFlow ResyncInstanceByPk(string pk);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Res" +
            "yncInstanceByPk", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Res" +
            "yncInstanceByPkResponse")]
        System.Threading.Tasks.Task<CashFlow> ResyncInstanceByPkAsync(string pk);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Res" +
            "yncInstance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Res" +
            "yncInstanceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Res" +
            "yncInstanceEntityNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(DeadlockFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Res" +
            "yncInstanceDeadlockFailFault", Name="DeadlockFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Res" +
            "yncInstanceOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        CashFlow ResyncInstance(CashFlow dto);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Res" +
            "yncInstance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Res" +
            "yncInstanceResponse")]
        System.Threading.Tasks.Task<CashFlow> ResyncInstanceAsync(CashFlow dto);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Sea" +
            "rchLoadedByFilter", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Sea" +
            "rchLoadedByFilterResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvalidFilterFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Sea" +
            "rchLoadedByFilterInvalidFilterFailFault", Name="InvalidFilterFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Sea" +
            "rchLoadedByFilterOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        CashFlow[] SearchLoadedByFilter(Expression[] operands);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Sea" +
            "rchLoadedByFilter", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Sea" +
            "rchLoadedByFilterResponse")]
        System.Threading.Tasks.Task<CashFlow[]> SearchLoadedByFilterAsync(Expression[] operands);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Loa" +
            "dByFilter", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Loa" +
            "dByFilterResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvalidFilterFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Loa" +
            "dByFilterInvalidFilterFailFault", Name="InvalidFilterFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Loa" +
            "dByFilterOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        void LoadByFilter(Expression[] operands);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Loa" +
            "dByFilter", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CashFlowDto_String/Loa" +
            "dByFilterResponse")]
        System.Threading.Tasks.Task LoadByFilterAsync(Expression[] operands);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICountryService/Ping", ReplyAction="http://tempuri.org/ICountryService/PingResponse")]
        PingResponse Ping(PingRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICountryService/Ping", ReplyAction="http://tempuri.org/ICountryService/PingResponse")]
        System.Threading.Tasks.Task<PingResponse> PingAsync(PingRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_CashFlowDto_String/InsertIn" +
            "stance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_CashFlowDto_String/InsertIn" +
            "stanceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CashFlowDto_String/InsertIn" +
            "stanceOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CashFlowDto_String/InsertIn" +
            "stanceConcurrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CashFlowDto_String/InsertIn" +
            "stanceValidationFailFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CashFlowDto_String/InsertIn" +
            "stanceConstraintFailFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        CashFlow InsertInstance(CashFlow dto);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_CashFlowDto_String/InsertIn" +
            "stance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_CashFlowDto_String/InsertIn" +
            "stanceResponse")]
        System.Threading.Tasks.Task<CashFlow> InsertInstanceAsync(CashFlow dto);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_CashFlowDto_String/DeleteIns" +
            "tance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_CashFlowDto_String/DeleteIns" +
            "tanceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CashFlowDto_String/DeleteIns" +
            "tanceConcurrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        bool DeleteInstance(string pk);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_CashFlowDto_String/DeleteIns" +
            "tance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_CashFlowDto_String/DeleteIns" +
            "tanceResponse")]
        System.Threading.Tasks.Task<bool> DeleteInstanceAsync(string pk);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_CashFlowDto_String/UpdateIns" +
            "tance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_CashFlowDto_String/UpdateIns" +
            "tanceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CashFlowDto_String/UpdateIns" +
            "tanceValidationFailFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CashFlowDto_String/UpdateIns" +
            "tanceConcurrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CashFlowDto_String/UpdateIns" +
            "tanceOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CashFlowDto_String/UpdateIns" +
            "tanceConstraintFailFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CashFlowDto_String/UpdateIns" +
            "tanceEntityNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(DeadlockFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CashFlowDto_String/UpdateIns" +
            "tanceDeadlockFailFault", Name="DeadlockFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        CashFlow UpdateInstance(CashFlow dto);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_CashFlowDto_String/UpdateIns" +
            "tance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_CashFlowDto_String/UpdateIns" +
            "tanceResponse")]
        System.Threading.Tasks.Task<CashFlow> UpdateInstanceAsync(CashFlow dto);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CashFlowDto_Stri" +
            "ng/CollectItems", ReplyAction="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CashFlowDto_Stri" +
            "ng/CollectItemsResponse")]
        void CollectItems(CashFlow[] dto);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CashFlowDto_Stri" +
            "ng/CollectItems", ReplyAction="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CashFlowDto_Stri" +
            "ng/CollectItemsResponse")]
        System.Threading.Tasks.Task CollectItemsAsync(CashFlow[] dto);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CashFlowDto_Stri" +
            "ng/ExecuteSimulation", ReplyAction="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CashFlowDto_Stri" +
            "ng/ExecuteSimulationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CashFlowDto_Stri" +
            "ng/ExecuteSimulationConstraintFailFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CashFlowDto_Stri" +
            "ng/ExecuteSimulationConcurrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CashFlowDto_Stri" +
            "ng/ExecuteSimulationOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CashFlowDto_Stri" +
            "ng/ExecuteSimulationValidationFailFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        OperationStatus[] ExecuteSimulation();
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CashFlowDto_Stri" +
            "ng/ExecuteSimulation", ReplyAction="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CashFlowDto_Stri" +
            "ng/ExecuteSimulationResponse")]
        System.Threading.Tasks.Task<OperationStatus[]> ExecuteSimulationAsync();
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CashFlowDto_Stri" +
            "ng/InsertCollectedItems", ReplyAction="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CashFlowDto_Stri" +
            "ng/InsertCollectedItemsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CashFlowDto_Stri" +
            "ng/InsertCollectedItemsValidationFailFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CashFlowDto_Stri" +
            "ng/InsertCollectedItemsConstraintFailFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CashFlowDto_Stri" +
            "ng/InsertCollectedItemsOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CashFlowDto_Stri" +
            "ng/InsertCollectedItemsConcurrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        OperationStatus[] InsertCollectedItems();
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CashFlowDto_Stri" +
            "ng/InsertCollectedItems", ReplyAction="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CashFlowDto_Stri" +
            "ng/InsertCollectedItemsResponse")]
        System.Threading.Tasks.Task<OperationStatus[]> InsertCollectedItemsAsync();
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICashFlowService/FlowCode_Filter", ReplyAction="http://tempuri.org/ICashFlowService/FlowCode_FilterResponse")]
        Filter FlowCode_Filter();
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICashFlowService/FlowCode_Filter", ReplyAction="http://tempuri.org/ICashFlowService/FlowCode_FilterResponse")]
        System.Threading.Tasks.Task<Filter> FlowCode_FilterAsync();
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICashFlowService/FlowType_Filter", ReplyAction="http://tempuri.org/ICashFlowService/FlowType_FilterResponse")]
        Filter FlowType_Filter();
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICashFlowService/FlowType_Filter", ReplyAction="http://tempuri.org/ICashFlowService/FlowType_FilterResponse")]
        System.Threading.Tasks.Task<Filter> FlowType_FilterAsync();
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LogicalOperations", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.DbInteraction.Filters" +
        "")]
    public enum LogicalOperations {
        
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
}

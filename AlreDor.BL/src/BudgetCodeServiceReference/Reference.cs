namespace AlreDor.BL.BudgetCodeServiceReference {
    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VatDirection", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Setup.S" +
        "ervices.VATManagement")]
    public enum VatDirection : short {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        COLLECTION = 0,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        DEBIT = 1,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LogicalOperations", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.DbIntera" +
        "ction.Filters")]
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

namespace AlreDor.BL.BudgetCodeServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="BudgetCodeServiceReference.IBudgetCodeService", SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IBudgetCodeService {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/GetInstance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/GetInstanceR" +
            "esponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/GetInstanceOp" +
            "erationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/GetInstance" +
            "EntityNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.BudgetCodeServiceReference.BudgetCode GetInstance(string pk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/GetInstance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/GetInstanceR" +
            "esponse")]
        System.Threading.Tasks.Task<AlreDor.BL.BudgetCodeServiceReference.BudgetCode> GetInstanceAsync(string pk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/GetAllLoaded" +
            "", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/GetAllLoaded" +
            "Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/GetAllLoaded" +
            "OperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.BudgetCodeServiceReference.BudgetCode[] GetAllLoaded();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/GetAllLoaded" +
            "", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/GetAllLoaded" +
            "Response")]
        System.Threading.Tasks.Task<AlreDor.BL.BudgetCodeServiceReference.BudgetCode[]> GetAllLoadedAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/Load", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/LoadResp" +
            "onse")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/LoadOperati" +
            "onFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        void Load();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/Load", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/LoadResp" +
            "onse")]
        System.Threading.Tasks.Task LoadAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/ReLoad", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/ReLoadRe" +
            "sponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/ReLoadOper" +
            "ationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        void ReLoad();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/ReLoad", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/ReLoadRe" +
            "sponse")]
        System.Threading.Tasks.Task ReLoadAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/ResyncInstanceBy" +
            "Pk", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/ResyncInstanceBy" +
            "PkResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(DeadlockFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/ResyncInstanceBy" +
            "PkDeadlockFailFault", Name="DeadlockFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/ResyncInstanceBy" +
            "PkOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/ResyncInstanceBy" +
            "PkEntityNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.BudgetCodeServiceReference.BudgetCode ResyncInstanceByPk(string pk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/ResyncInstanceBy" +
            "Pk", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/ResyncInstanceBy" +
            "PkResponse")]
        System.Threading.Tasks.Task<AlreDor.BL.BudgetCodeServiceReference.BudgetCode> ResyncInstanceByPkAsync(string pk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/ResyncInstance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/ResyncInstance" +
            "Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/ResyncInstance" +
            "EntityNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(DeadlockFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/ResyncInstance" +
            "DeadlockFailFault", Name="DeadlockFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/ResyncInstance" +
            "OperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.BudgetCodeServiceReference.BudgetCode ResyncInstance(AlreDor.BL.BudgetCodeServiceReference.BudgetCode dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/ResyncInstance" +
            "", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/ResyncInstance" +
            "Response")]
        System.Threading.Tasks.Task<AlreDor.BL.BudgetCodeServiceReference.BudgetCode> ResyncInstanceAsync(AlreDor.BL.BudgetCodeServiceReference.BudgetCode dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/SearchLoadedBy" +
            "Filter", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/SearchLoadedBy" +
            "FilterResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvalidFilterFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/SearchLoadedBy" +
            "FilterInvalidFilterFailFault", Name="InvalidFilterFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/SearchLoadedBy" +
            "FilterOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.BudgetCodeServiceReference.BudgetCode[] SearchLoadedByFilter(AlreDor.BL.BudgetCodeServiceReference.Expression[] operands);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/SearchLoadedBy" +
            "Filter", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/SearchLoadedBy" +
            "FilterResponse")]
        System.Threading.Tasks.Task<AlreDor.BL.BudgetCodeServiceReference.BudgetCode[]> SearchLoadedByFilterAsync(AlreDor.BL.BudgetCodeServiceReference.Expression[] operands);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/LoadByFilter" +
            "", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/LoadByFilter" +
            "Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(InvalidFilterFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/LoadByFilterI" +
            "nvalidFilterFailFault", Name="InvalidFilterFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/LoadByFilterO" +
            "perationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        void LoadByFilter(AlreDor.BL.BudgetCodeServiceReference.Expression[] operands);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/LoadByFilter" +
            "", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_BudgetCodeDto_String/LoadByFilter" +
            "Response")]
        System.Threading.Tasks.Task LoadByFilterAsync(AlreDor.BL.BudgetCodeServiceReference.Expression[] operands);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICountryService/Ping", ReplyAction="http://tempuri.org/ICountryService/PingResponse")]
        AlreDor.BL.BudgetCodeServiceReference.PingResponse Ping(AlreDor.BL.BudgetCodeServiceReference.PingRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICountryService/Ping", ReplyAction="http://tempuri.org/ICountryService/PingResponse")]
        System.Threading.Tasks.Task<AlreDor.BL.BudgetCodeServiceReference.PingResponse> PingAsync(AlreDor.BL.BudgetCodeServiceReference.PingRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_BudgetCodeDto_String/InsertInstance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_BudgetCodeDto_String/InsertInst" +
            "anceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BudgetCodeDto_String/InsertInst" +
            "anceOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BudgetCodeDto_String/InsertInst" +
            "anceConcurrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BudgetCodeDto_String/InsertInst" +
            "anceValidationFailFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BudgetCodeDto_String/InsertInst" +
            "anceConstraintFailFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.BudgetCodeServiceReference.BudgetCode InsertInstance(AlreDor.BL.BudgetCodeServiceReference.BudgetCode dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_BudgetCodeDto_String/InsertInstance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_BudgetCodeDto_String/InsertInst" +
            "anceResponse")]
        System.Threading.Tasks.Task<AlreDor.BL.BudgetCodeServiceReference.BudgetCode> InsertInstanceAsync(AlreDor.BL.BudgetCodeServiceReference.BudgetCode dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_BudgetCodeDto_String/DeleteInstance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_BudgetCodeDto_String/DeleteInst" +
            "anceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BudgetCodeDto_String/DeleteInst" +
            "anceConcurrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        bool DeleteInstance(string pk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_BudgetCodeDto_String/DeleteInstance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_BudgetCodeDto_String/DeleteInst" +
            "anceResponse")]
        System.Threading.Tasks.Task<bool> DeleteInstanceAsync(string pk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_BudgetCodeDto_String/UpdateInstance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_BudgetCodeDto_String/UpdateInst" +
            "anceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BudgetCodeDto_String/UpdateInst" +
            "anceValidationFailFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BudgetCodeDto_String/UpdateInst" +
            "anceConcurrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BudgetCodeDto_String/UpdateInst" +
            "anceOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BudgetCodeDto_String/UpdateInst" +
            "anceConstraintFailFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BudgetCodeDto_String/UpdateInst" +
            "anceEntityNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(DeadlockFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_BudgetCodeDto_String/UpdateInst" +
            "anceDeadlockFailFault", Name="DeadlockFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.BudgetCodeServiceReference.BudgetCode UpdateInstance(AlreDor.BL.BudgetCodeServiceReference.BudgetCode dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_BudgetCodeDto_String/UpdateInstance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_BudgetCodeDto_String/UpdateInst" +
            "anceResponse")]
        System.Threading.Tasks.Task<AlreDor.BL.BudgetCodeServiceReference.BudgetCode> UpdateInstanceAsync(AlreDor.BL.BudgetCodeServiceReference.BudgetCode dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BudgetCodeDto_String/Collect" +
            "Items", ReplyAction="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BudgetCodeDto_String/Collect" +
            "ItemsResponse")]
        void CollectItems(AlreDor.BL.BudgetCodeServiceReference.BudgetCode[] dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BudgetCodeDto_String/Collect" +
            "Items", ReplyAction="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BudgetCodeDto_String/Collect" +
            "ItemsResponse")]
        System.Threading.Tasks.Task CollectItemsAsync(AlreDor.BL.BudgetCodeServiceReference.BudgetCode[] dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BudgetCodeDto_String/Execute" +
            "Simulation", ReplyAction="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BudgetCodeDto_String/Execute" +
            "SimulationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BudgetCodeDto_String/Execute" +
            "SimulationConstraintFailFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BudgetCodeDto_String/Execute" +
            "SimulationConcurrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BudgetCodeDto_String/Execute" +
            "SimulationOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BudgetCodeDto_String/Execute" +
            "SimulationValidationFailFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.BudgetCodeServiceReference.OperationStatus[] ExecuteSimulation();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BudgetCodeDto_String/Execute" +
            "Simulation", ReplyAction="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BudgetCodeDto_String/Execute" +
            "SimulationResponse")]
        System.Threading.Tasks.Task<AlreDor.BL.BudgetCodeServiceReference.OperationStatus[]> ExecuteSimulationAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BudgetCodeDto_String/Insert" +
            "CollectedItems", ReplyAction="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BudgetCodeDto_String/Insert" +
            "CollectedItemsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BudgetCodeDto_String/Insert" +
            "CollectedItemsValidationFailFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BudgetCodeDto_String/Insert" +
            "CollectedItemsConstraintFailFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BudgetCodeDto_String/Insert" +
            "CollectedItemsOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BudgetCodeDto_String/Insert" +
            "CollectedItemsConcurrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Xrt.Universe.Core.WcfServices")]
        AlreDor.BL.BudgetCodeServiceReference.OperationStatus[] InsertCollectedItems();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BudgetCodeDto_String/Insert" +
            "CollectedItems", ReplyAction="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_BudgetCodeDto_String/Insert" +
            "CollectedItemsResponse")]
        System.Threading.Tasks.Task<AlreDor.BL.BudgetCodeServiceReference.OperationStatus[]> InsertCollectedItemsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBudgetCodeService/Budget_Code_Filter", ReplyAction="http://tempuri.org/IBudgetCodeService/Budget_Code_FilterResponse")]
        AlreDor.BL.BudgetCodeServiceReference.Filter Budget_Code_Filter();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBudgetCodeService/Budget_Code_Filter", ReplyAction="http://tempuri.org/IBudgetCodeService/Budget_Code_FilterResponse")]
        System.Threading.Tasks.Task<AlreDor.BL.BudgetCodeServiceReference.Filter> Budget_Code_FilterAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBudgetCodeService/BudgetType_Filter", ReplyAction="http://tempuri.org/IBudgetCodeService/BudgetType_FilterResponse")]
        AlreDor.BL.BudgetCodeServiceReference.Filter BudgetType_Filter();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBudgetCodeService/BudgetType_Filter", ReplyAction="http://tempuri.org/IBudgetCodeService/BudgetType_FilterResponse")]
        System.Threading.Tasks.Task<AlreDor.BL.BudgetCodeServiceReference.Filter> BudgetType_FilterAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBudgetCodeService/SystemCategoryCode_Filter", ReplyAction="http://tempuri.org/IBudgetCodeService/SystemCategoryCode_FilterResponse")]
        AlreDor.BL.BudgetCodeServiceReference.Filter SystemCategoryCode_Filter();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBudgetCodeService/SystemCategoryCode_Filter", ReplyAction="http://tempuri.org/IBudgetCodeService/SystemCategoryCode_FilterResponse")]
        System.Threading.Tasks.Task<AlreDor.BL.BudgetCodeServiceReference.Filter> SystemCategoryCode_FilterAsync();
    }
}

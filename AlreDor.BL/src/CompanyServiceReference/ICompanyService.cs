namespace AlreDor.BL.CompanyServiceReference {
    using System;
    using System.ServiceModel;
    
    
    /// <summary>
    /// Defines the service contract ICompanyService.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CompanyServiceReference.ICompanyService", SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface ICompanyService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/GetInstance" +
            "", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/GetInstan" +
            "ceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/GetInstan" +
            "ceOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/GetInstan" +
            "ceEntityNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        AlreDor.BL.CompanyServiceReference.Company GetInstance(string pk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/GetAllLoaded" +
            "", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/GetAllLoad" +
            "edResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/GetAllLoad" +
            "edOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        AlreDor.BL.CompanyServiceReference.Company[] GetAllLoaded();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/Load", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/LoadRespon" +
            "se")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/LoadOperat" +
            "ionFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        void Load();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/ReLoad", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/ReLoadRespon" +
            "se")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/ReLoadOperat" +
            "ionFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        void ReLoad();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/ResyncInsta" +
            "nceByPk", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/ResyncIn" +
            "stanceByPkResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.DeadlockFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/ResyncIn" +
            "stanceByPkDeadlockFailFault", Name="DeadlockFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/ResyncIn" +
            "stanceByPkEntityNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/ResyncIn" +
            "stanceByPkOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        AlreDor.BL.CompanyServiceReference.Company ResyncInstanceByPk(string pk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/ResyncInst" +
            "ance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/Resync" +
            "InstanceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.DeadlockFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/Resync" +
            "InstanceDeadlockFailFault", Name="DeadlockFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/Resync" +
            "InstanceEntityNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/Resync" +
            "InstanceOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        AlreDor.BL.CompanyServiceReference.Company ResyncInstance(AlreDor.BL.CompanyServiceReference.Company dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/SearchLoade" +
            "dByFilter", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/Searc" +
            "hLoadedByFilterResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/Searc" +
            "hLoadedByFilterOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.InvalidFilterFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/Searc" +
            "hLoadedByFilterInvalidFilterFailFault", Name="InvalidFilterFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        AlreDor.BL.CompanyServiceReference.Company[] SearchLoadedByFilter(AlreDor.BL.CompanyServiceReference.Expression[] operands);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/LoadByFilte" +
            "r", ReplyAction="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/LoadByFilt" +
            "erResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.InvalidFilterFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/LoadByFilt" +
            "erInvalidFilterFailFault", Name="InvalidFilterFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceReadOnlyOf_CompanyDto_String/LoadByFilt" +
            "erOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        void LoadByFilter(AlreDor.BL.CompanyServiceReference.Expression[] operands);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICountryService/Ping", ReplyAction="http://tempuri.org/ICountryService/PingResponse")]
        AlreDor.BL.CompanyServiceReference.PingResponse Ping(AlreDor.BL.CompanyServiceReference.PingRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_CompanyDto_String/InsertInstance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_CompanyDto_String/InsertInstanceRespo" +
            "nse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CompanyDto_String/InsertInstanceConstr" +
            "aintFailFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CompanyDto_String/InsertInstanceOperat" +
            "ionFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CompanyDto_String/InsertInstanceValida" +
            "tionFailFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CompanyDto_String/InsertInstanceConcur" +
            "rentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        AlreDor.BL.CompanyServiceReference.Company InsertInstance(AlreDor.BL.CompanyServiceReference.Company dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_CompanyDto_String/DeleteInstance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_CompanyDto_String/DeleteInstanceResp" +
            "onse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CompanyDto_String/DeleteInstanceConc" +
            "urrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        bool DeleteInstance(string pk);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceOf_CompanyDto_String/UpdateInstance", ReplyAction="http://tempuri.org/IEntityManagerWebServiceOf_CompanyDto_String/UpdateInstanceRespo" +
            "nse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.DeadlockFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CompanyDto_String/UpdateInstanceDeadl" +
            "ockFailFault", Name="DeadlockFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CompanyDto_String/UpdateInstanceOperat" +
            "ionFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.EntityNotFoundFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CompanyDto_String/UpdateInstanceEntit" +
            "yNotFoundFailFault", Name="EntityNotFoundFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CompanyDto_String/UpdateInstanceValida" +
            "tionFailFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CompanyDto_String/UpdateInstanceConstr" +
            "aintFailFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceOf_CompanyDto_String/UpdateInstanceConcu" +
            "rrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        AlreDor.BL.CompanyServiceReference.Company UpdateInstance(AlreDor.BL.CompanyServiceReference.Company dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CompanyDto_String/Collec" +
            "tItems", ReplyAction="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CompanyDto_String/Colle" +
            "ctItemsResponse")]
        void CollectItems(AlreDor.BL.CompanyServiceReference.Company[] dto);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CompanyDto_String/Execu" +
            "teSimulation", ReplyAction="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CompanyDto_String/Execu" +
            "teSimulationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CompanyDto_String/Execu" +
            "teSimulationOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CompanyDto_String/Execu" +
            "teSimulationValidationFailFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CompanyDto_String/Execu" +
            "teSimulationConstraintFailFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CompanyDto_String/Execu" +
            "teSimulationConcurrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        AlreDor.BL.CompanyServiceReference.OperationStatus[] ExecuteSimulation();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CompanyDto_String/Inser" +
            "tCollectedItems", ReplyAction="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CompanyDto_String/Inser" +
            "tCollectedItemsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.ConcurrentAccessFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CompanyDto_String/Inser" +
            "tCollectedItemsConcurrentAccessFailFault", Name="ConcurrentAccessFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.ConstraintFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CompanyDto_String/Inser" +
            "tCollectedItemsConstraintFailFault", Name="ConstraintFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.ValidationFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CompanyDto_String/Inser" +
            "tCollectedItemsValidationFailFault", Name="ValidationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        [System.ServiceModel.FaultContractAttribute(typeof(AlreDor.BL.CompanyServiceReference.OperationFail), Action="http://tempuri.org/IEntityManagerWebServiceWithSimulationOf_CompanyDto_String/Inser" +
            "tCollectedItemsOperationFailFault", Name="OperationFail", Namespace="http://schemas.datacontract.org/2004/07/Raldevio.Universe.Core.WcfServices")]
        AlreDor.BL.CompanyServiceReference.OperationStatus[] InsertCollectedItems();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICompanyService/CodeFilter", ReplyAction="http://tempuri.org/ICompanyService/CodeFilterResponse")]
        AlreDor.BL.CompanyServiceReference.Filter CodeFilter();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICompanyService/ShortCodeFilter", ReplyAction="http://tempuri.org/ICompanyService/ShortCodeFilterResponse")]
        AlreDor.BL.CompanyServiceReference.Filter ShortCodeFilter();
    }
}

namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting
{
    /// <summary>
    /// No summary is available for the Microsoft.OData.Service.Generated.CashBsdReport.Files type.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CashBsdReportSingle")]
    public class CashBsdReportSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReport>
    {
        /// <summary>
        /// Initialize a new CashBsdReportSingle object.
        /// </summary>
        public CashBsdReportSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
                : base(context, path) {}
    
        /// <summary>
        /// Initialize a new CashBsdReportSingle object.
        /// </summary>
        public CashBsdReportSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
                : base(context, path, isComposable) {}
    
        /// <summary>
        /// Initialize a new CashBsdReportSingle object.
        /// </summary>
        public CashBsdReportSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReport> query)
                : base(query) {}
    
        /// <summary>
        /// There are no comments for Files in the schema.
        /// </summary>
        /// <returns>
        /// The collection of Microsoft.OData.Service.Generated.CashBsdReportFileStore.
        /// </returns>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Files")]
        public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReportFileStore> Files
        {
            get
            {
                // A composable check comes first, so navigation is refused on a query that cannot
                // be extended and no path is built for it.
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // The Files query is created once and cached; later reads return the same
                // instance, so it keeps the path it was built with.
                if (this._Files == null)
                {
                    // GetPath appends the Files segment to this report's path, so the query
                    // targets only the files of this one report.
                    this._Files = base.Context.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReportFileStore>(GetPath("Files"));
                }
                return this._Files;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReportFileStore> _Files;
    }
    /// <summary>
    /// There are no comments for Microsoft.OData.Service.Generated.CashBsdReport in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("CashBsdReport")]
    public class CashBsdReport : global::Microsoft.OData.Client.BaseEntityType
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new CashBsdReport object.
        /// </summary>
        /// <param name="ver">Initial value of the Ver property.</param>
        /// <param name="ID">Initial value of the ID property.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static CashBsdReport CreateCashBsdReport(int ver, long ID)
        {
            // Only Ver and the key are required here; Code, Description, MainEntity and
            // ChildEntity stay null until set.
            CashBsdReport cashBsdReport = new CashBsdReport();
            cashBsdReport.Ver = ver;
            cashBsdReport.Id = ID;
            return cashBsdReport;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// There are no comments for Code in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Code")]
        public string Code
        {
            get
            {
                return this._Code;
            }
            set
            {
                this._Code = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;
    
        /// <summary>
        /// There are no comments for Description in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Description")]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this._Description = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Description;
    
        /// <summary>
        /// There are no comments for MainEntity in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("MainEntity")]
        public string MainEntity
        {
            get
            {
                return this._MainEntity;
            }
            set
            {
                this._MainEntity = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _MainEntity;
    
        /// <summary>
        /// There are no comments for ChildEntity in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ChildEntity")]
        public string ChildEntity
        {
            get
            {
                return this._ChildEntity;
            }
            set
            {
                this._ChildEntity = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ChildEntity;
    
        /// <summary>
        /// There are no comments for Ver in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver
        {
            get
            {
                return this._Ver;
            }
            set
            {
                this._Ver = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;
    
        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
    
        #endregion
        #region Complex Properties
        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// There are no comments for Files in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Files")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReportFileStore> Files
        {
            get
            {
                return this._Files;
            }
            set
            {
                this._Files = value;
            }
        }
        /// <summary>
        /// Files starts as an empty collection, so a new report has no attached files rather than
        /// null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReportFileStore> _Files = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReportFileStore>();
        #endregion
    }
    /// <summary>
    /// No summary is available for the Microsoft.OData.Service.Generated.CashBsdReportFileStore.FileStore type.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CashBsdReportFileStoreSingle")]
    public class CashBsdReportFileStoreSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReportFileStore>
    {
        /// <summary>
        /// Initialize a new CashBsdReportFileStoreSingle object.
        /// </summary>
        public CashBsdReportFileStoreSingle(global::Microsoft.OData.Client.DataServiceContext context, string path)
                : base(context, path) {}
    
        /// <summary>
        /// Initialize a new CashBsdReportFileStoreSingle object.
        /// </summary>
        public CashBsdReportFileStoreSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable)
                : base(context, path, isComposable) {}
    
        /// <summary>
        /// Initialize a new CashBsdReportFileStoreSingle object.
        /// </summary>
        public CashBsdReportFileStoreSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReportFileStore> query)
                : base(query) {}
    
        /// <summary>
        /// There are no comments for FileStore in the schema.
        /// </summary>
        /// <returns>
        /// Returns Microsoft.OData.Service.Generated.AttachedFileStoreSingle.
        /// </returns>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("FileStore")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.AttachedFileStoreSingle FileStore
        {
            get
            {
                if (!this.IsComposable)
                {
                    // Thrown before any path is built, so a non-composable query never yields a
                    // FileStore navigation.
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // Built on first access and cached; later reads reuse the same
                // AttachedFileStoreSingle for this file-store path.
                if (this._FileStore == null)
                {
                    this._FileStore = new global::AlreDor.BL.ODataService.MiroLin.Tech.BL.AttachedFileStoreSingle(base.Context, GetPath("FileStore"));
                }
                return this._FileStore;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.AttachedFileStoreSingle _FileStore;
    
        /// <summary>
        /// There are no comments for Owner in the schema.
        /// </summary>
        /// <returns>
        /// Returns Microsoft.OData.Service.Generated.CashBsdReportSingle.
        /// </returns>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReportSingle Owner
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // Owner is cached after first use, so repeated reads return one
                // CashBsdReportSingle rather than a new path object each time.
                if (this._Owner == null)
                {
                    // Appends the Owner segment to this file-store path, so the result addresses
                    // the report that owns this file.
                    this._Owner = new global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReportSingle(base.Context, GetPath("Owner"));
                }
                return this._Owner;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReportSingle _Owner;
    }
    /// <summary>
    /// There are no comments for Microsoft.OData.Service.Generated.CashBsdReportFileStore in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("CashBsdReportFileStore")]
    public class CashBsdReportFileStore : global::Microsoft.OData.Client.BaseEntityType
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new CashBsdReportFileStore object.
        /// </summary>
        /// <param name="ID">Initial value of the ID property.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static CashBsdReportFileStore CreateCashBsdReportFileStore(long ID)
        {
            // Only the key is required; FileStore and Owner stay null until assigned.
            CashBsdReportFileStore cashBsdReportFileStore = new CashBsdReportFileStore();
            cashBsdReportFileStore.Id = ID;
            return cashBsdReportFileStore;
        }
        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// There are no comments for Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
    
        /// <summary>
        /// There are no comments for FileStore in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("FileStore")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.AttachedFileStore FileStore
        {
            get
            {
                return this._FileStore;
            }
            set
            {
                this._FileStore = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.AttachedFileStore _FileStore;
    
        #endregion
        #region Complex Properties
        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// There are no comments for Owner in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReport Owner
        {
            get
            {
                return this._Owner;
            }
            set
            {
                this._Owner = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReport _Owner;
        #endregion
    }
    /// <summary>
    /// No summary is available for the Microsoft.OData.Service.Generated.CashBsdReport type.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// There are no comments for property ByKey in the schema.
        /// </summary>
        /// <returns>
        /// Returns Microsoft.OData.Service.Generated.CashBsdReportSingle.
        /// </returns>
        public static global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReportSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReport> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // The dictionary entries must match the key properties of CashBsdReport, here Id, to
            // form a valid key segment on the source path.
            return new global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReportSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// There are no comments for property ByKey in the schema.
        /// </summary>
        /// <returns>
        /// Returns Microsoft.OData.Service.Generated.CashBsdReportSingle.
        /// </returns>
        public static global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReportSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReport> source, long id)
        {
            // Wraps the id in a dictionary under the name Id; for example, id 15 addresses the
            // report whose Id is 15.
            global::System.Collections.Generic.Dictionary<string, object> keyValues = new global::System.Collections.Generic.Dictionary<string, object>() { {"Id", id}};
            return new global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReportSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
        /// <summary>
        /// There are no comments for property ByKey in the schema.
        /// </summary>
        /// <returns>
        /// Returns Microsoft.OData.Service.Generated.CashBsdReportFileStoreSingle.
        /// </returns>
        public static global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReportFileStoreSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReportFileStore> source, global::System.Collections.Generic.Dictionary<string, object> keys)
        {
            // Same key-path rule as for reports: entries must name the Id key of
            // CashBsdReportFileStore.
            return new global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReportFileStoreSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        /// <summary>
        /// There are no comments for property ByKey in the schema.
        /// </summary>
        /// <returns>
        /// Returns Microsoft.OData.Service.Generated.CashBsdReportFileStoreSingle.
        /// </returns>
        public static global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReportFileStoreSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReportFileStore> source, long id)
        {
            // A file-store entry is addressed by its own Id, not by the Id of the owning report;
            // for example, id 3 selects file-store record 3 whichever report owns it.
            global::System.Collections.Generic.Dictionary<string, object> keyValues = new global::System.Collections.Generic.Dictionary<string, object>() { {"Id", id}};
            // Returns a single-entity query on the same context, from which FileStore and Owner
            // can be navigated while it stays composable.
            return new global::AlreDor.BL.ODataService.BRADEREX.Cash.BL.Reporting.CashBsdReportFileStoreSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keyValues)));
        }
    }
}

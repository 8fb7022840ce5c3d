/*
 * Describes, as client-side OData types, report filter entities and typed query wrappers that
 * address one filter on the service. Each ...Single class holds the service path of one filter. On
 * the first read of a navigation property it builds a deferred query or nested single for that
 * property, by appending the property name to the path through GetPath, and caches it. The entity
 * classes carry the filter values: OriginalNameAttribute ties each member to its name on the
 * service, and KeyAttribute marks Id as the key. The Create factories fill only the value-typed
 * members, leaving strings and Profile null and collections empty.
 */
namespace AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.Filters {
    [global::Microsoft.OData.Client.OriginalNameAttribute("RcnByAccountRptFilterSingle")]
    public partial class RcnByAccountRptFilterSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.Filters.RcnByAccountRptFilter> {
        /// <summary>
        /// Cache for the SortingCriterias query. It is null after construction and is filled on the
        /// first successful read, after which the same query object is handed back each time.
        /// </summary>
        private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.Filters.RcnSortingCriteria> _SortingCriterias;
        
        /// <summary>
        /// Cache for the Accounts query, filled lazily like the one above. It lives per instance,
        /// so two wrappers for the same path each build their own query.
        /// </summary>
        private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec> _Accounts;
        
        /// <summary>
        /// Cache for the Profile navigation. It is a nested single wrapper rather than a collection
        /// query because Profile points to one UserProfile, which lets callers keep composing the
        /// path from it.
        /// </summary>
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfileSingle _Profile;
        
        /// <summary>
        /// The constructors only forward to the base class and set nothing here, so all three
        /// navigation caches start null whichever constructor is used.
        /// </summary>
        public RcnByAccountRptFilterSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// When isComposable is false, every navigation getter in this class throws
        /// NotSupportedException instead of extending the path.
        /// </summary>
        public RcnByAccountRptFilterSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Builds the wrapper from an existing single query over the same entity type, so a generic
        /// query can be re-typed and its navigation properties become available.
        /// </summary>
        public RcnByAccountRptFilterSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.Filters.RcnByAccountRptFilter> query) : 
                base(query) {
        }
        
        [global::Microsoft.OData.Client.OriginalNameAttribute("SortingCriterias")]
        public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.Filters.RcnSortingCriteria> SortingCriterias {
            get {
                // The composability check runs on every read and before the cache lookup, so a
                // non-composable wrapper never hands out a navigation query.
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._SortingCriterias == null)) {
                    // GetPath appends the segment to this wrapper's own path, so for a filter
                    // addressed at P the query targets P/SortingCriterias. CreateQuery only builds
                    // the query on the same Context and sends nothing until the query is
                    // enumerated or executed.
                    this._SortingCriterias = this.Context.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.Filters.RcnSortingCriteria>(this.GetPath("SortingCriterias"));
                }
                // Repeated reads return this one object rather than a new query, so all callers of
                // this wrapper share it.
                return this._SortingCriterias;
            }
        }
        
        [global::Microsoft.OData.Client.OriginalNameAttribute("Accounts")]
        public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec> Accounts {
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Accounts == null)) {
                    // Same lazy pattern as SortingCriterias: a filter at path P yields a query on
                    // P/Accounts over Account2Rec, created on the shared Context and cached in
                    // _Accounts.
                    this._Accounts = this.Context.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec>(this.GetPath("Accounts"));
                }
                return this._Accounts;
            }
        }
        
        [global::Microsoft.OData.Client.OriginalNameAttribute("Profile")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfileSingle Profile {
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Profile == null)) {
                    // Builds a nested single wrapper on the same Context, so entities read through
                    // it are tracked by the same context as this filter. For a filter at P it
                    // addresses P/Profile, and it is cached so later reads reuse it.
                    this._Profile = new global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfileSingle(this.Context, this.GetPath("Profile"));
                }
                return this._Profile;
            }
        }
    }
    /// <summary>
    /// There are no comments for AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.Filters.RcnByAccountRptFilter in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("RcnByAccountRptFilter")]
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    public partial class RcnByAccountRptFilter : global::Microsoft.OData.Client.BaseEntityType {
        /// <summary>
        /// Create a new resource.
        /// </summary>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.Filters.RcnByAccountRptFilter CreateRcnByAccountRptFilter(global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.Filters.RcnSubTotalFields subTotalField, bool onlyLastComment, global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Reporting.OutputFormat outputFormat, global::AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings.DefaultViewType defaultView, long layoutId, bool isDefault, int ver, long ID) {
            // Only the value-typed members and the key are assigned. ReportDateFormula, Code,
            // EntityPath, EntityPathSuffix, EntityName and Profile stay null, and SortingCriterias
            // and Accounts keep the empty collections from their field initialisers. The parameter
            // ID becomes the key property Id.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.Filters.RcnByAccountRptFilter() {
                SubTotalField = subTotalField,
                OnlyLastComment = onlyLastComment,
                OutputFormat = outputFormat,
                DefaultView = defaultView,
                LayoutId = layoutId,
                IsDefault = isDefault,
                Ver = ver,
                Id = ID,
            };
        }
        /// <summary>
        /// There are no comments for Property SubTotalField in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("SubTotalField")]
        public global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.Filters.RcnSubTotalFields SubTotalField {
            // Like every scalar property of this class, this is a bare pass-through to its backing
            // field with no validation or change notification. Any value of RcnSubTotalFields,
            // including a numeric value that is not a named member, is stored as given.
            get {
                return this._SubTotalField;
            }
            set {
                this._SubTotalField = value;
            }
        }
        /// <summary>
        /// There are no comments for Property OnlyLastComment in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("OnlyLastComment")]
        public bool OnlyLastComment {
            get {
                return this._OnlyLastComment;
            }
            set {
                this._OnlyLastComment = value;
            }
        }
        
        /// <summary>
        /// There are no comments for Property ReportDateFormula in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("ReportDateFormula")]
        public string ReportDateFormula {
            // The factory does not set this, so it is null unless it is assigned or filled from a
            // service payload.
            get {
                return this._ReportDateFormula;
            }
            set {
                this._ReportDateFormula = value;
            }
        }
        /// <summary>
        /// There are no comments for Property OutputFormat in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("OutputFormat")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Reporting.OutputFormat OutputFormat {
            get {
                return this._OutputFormat;
            }
            set {
                this._OutputFormat = value;
            }
        }
        /// <summary>
        /// There are no comments for Property DefaultView in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("DefaultView")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings.DefaultViewType DefaultView {
            get {
                return this._DefaultView;
            }
            set {
                this._DefaultView = value;
            }
        }
        /// <summary>
        /// There are no comments for Property LayoutId in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("LayoutId")]
        public long LayoutId {
            get {
                return this._LayoutId;
            }
            set {
                this._LayoutId = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Code in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Code")]
        public string Code {
            get {
                return this._Code;
            }
            set {
                this._Code = value;
            }
        }
        /// <summary>
        /// There are no comments for Property IsDefault in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsDefault")]
        public bool IsDefault {
            get {
                return this._IsDefault;
            }
            set {
                this._IsDefault = value;
            }
        }
        /// <summary>
        /// There are no comments for Property EntityPath in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("EntityPath")]
        public string EntityPath {
            get {
                return this._EntityPath;
            }
            set {
                this._EntityPath = value;
            }
        }
        /// <summary>
        /// There are no comments for Property EntityPathSuffix in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("EntityPathSuffix")]
        public string EntityPathSuffix {
            get {
                return this._EntityPathSuffix;
            }
            set {
                this._EntityPathSuffix = value;
            }
        }
        /// <summary>
        /// There are no comments for Property EntityName in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("EntityName")]
        public string EntityName {
            get {
                return this._EntityName;
            }
            set {
                this._EntityName = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Ver in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver {
            get {
                return this._Ver;
            }
            set {
                this._Ver = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public long Id {
            // Id is the member named by KeyAttribute, so its value is what identifies this entity
            // on the service. The factory assigns it from its ID parameter.
            get {
                return this._Id;
            }
            set {
                this._Id = value;
            }
        }
        /// <summary>
        /// There are no comments for Property SortingCriterias in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("SortingCriterias")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.Filters.RcnSortingCriteria> SortingCriterias {
            // An in-memory list of materialised or assigned criteria, unlike the query of the same
            // name on RcnByAccountRptFilterSingle. The setter accepts null, which replaces the
            // empty default collection.
            get {
                return this._SortingCriterias;
            }
            set {
                this._SortingCriterias = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Accounts in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Accounts")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec> Accounts {
            get {
                return this._Accounts;
            }
            set {
                this._Accounts = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Profile in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Profile")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfile Profile {
            // Holds a single related UserProfile object and is null until it is assigned or filled
            // from a payload.
            get {
                return this._Profile;
            }
            set {
                this._Profile = value;
            }
        }
        /// <summary>
        /// Backing fields. Value-typed ones start at their type's default (0, false, or the enum
        /// value 0) until the factory or a setter assigns them.
        /// </summary>
        private global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.Filters.RcnSubTotalFields _SubTotalField;
        
        private bool _OnlyLastComment;
        
        private string _ReportDateFormula;
        
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Reporting.OutputFormat _OutputFormat;
        
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings.DefaultViewType _DefaultView;
        
        private long _LayoutId;
        
        private string _Code;
        
        private bool _IsDefault;
        
        private string _EntityPath;
        
        private string _EntityPathSuffix;
        
        private string _EntityName;
        
        private int _Ver;
        
        private long _Id;
        
        /// <summary>
        /// Initialised to an empty collection so a new filter can be filled with Add right away
        /// without a null check. It becomes null only if null is assigned through the setter.
        /// </summary>
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.Filters.RcnSortingCriteria> _SortingCriterias = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.Filters.RcnSortingCriteria>();
        
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec> _Accounts = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec>();
        
        /// <summary>
        /// Unlike the collections above, this field has no initialiser, so Profile reads as null on
        /// a fresh instance.
        /// </summary>
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfile _Profile;
    }
    [global::Microsoft.OData.Client.OriginalNameAttribute("RcnByAccountEntriesSummaryRptFilterSingle")]
    public partial class RcnByAccountEntriesSummaryRptFilterSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.Filters.RcnByAccountEntriesSummaryRptFilter> {
        /// <summary>
        /// Same lazy query cache as in RcnByAccountRptFilterSingle, here for the Accounts
        /// navigation. This wrapper has no SortingCriterias navigation.
        /// </summary>
        private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec> _Accounts;
        
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfileSingle _Profile;
        
        public RcnByAccountEntriesSummaryRptFilterSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// As in the other wrappers, passing false here makes both navigation getters throw
        /// NotSupportedException.
        /// </summary>
        public RcnByAccountEntriesSummaryRptFilterSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        public RcnByAccountEntriesSummaryRptFilterSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.Filters.RcnByAccountEntriesSummaryRptFilter> query) : 
                base(query) {
        }
        
        [global::Microsoft.OData.Client.OriginalNameAttribute("Accounts")]
        public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec> Accounts {
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Accounts == null)) {
                    // For an entries-summary filter at path P, this builds a deferred query on
                    // P/Accounts and keeps it for later reads.
                    this._Accounts = this.Context.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec>(this.GetPath("Accounts"));
                }
                return this._Accounts;
            }
        }
        
        [global::Microsoft.OData.Client.OriginalNameAttribute("Profile")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfileSingle Profile {
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Profile == null)) {
                    // Nested single wrapper for P/Profile on the same Context, created once and
                    // then reused.
                    this._Profile = new global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfileSingle(this.Context, this.GetPath("Profile"));
                }
                return this._Profile;
            }
        }
    }
    /// <summary>
    /// There are no comments for AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.Filters.RcnByAccountEntriesSummaryRptFilter in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("RcnByAccountEntriesSummaryRptFilter")]
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    public partial class RcnByAccountEntriesSummaryRptFilter : global::Microsoft.OData.Client.BaseEntityType {
        /// <summary>
        /// Create a new resource.
        /// </summary>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.Filters.RcnByAccountEntriesSummaryRptFilter CreateRcnByAccountEntriesSummaryRptFilter(global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Reporting.OutputFormat outputFormat, global::AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings.DefaultViewType defaultView, long layoutId, bool isDefault, int ver, long ID) {
            // Takes fewer arguments than CreateRcnByAccountRptFilter because this entity has no
            // SubTotalField, OnlyLastComment or SortingCriterias members. Strings and Profile stay
            // null, and Accounts stays the empty default collection.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.Filters.RcnByAccountEntriesSummaryRptFilter() {
                OutputFormat = outputFormat,
                DefaultView = defaultView,
                LayoutId = layoutId,
                IsDefault = isDefault,
                Ver = ver,
                Id = ID,
            };
        }
        /// <summary>
        /// There are no comments for Property ReportDateFormula in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("ReportDateFormula")]
        public string ReportDateFormula {
            get {
                return this._ReportDateFormula;
            }
            set {
                this._ReportDateFormula = value;
            }
        }
        /// <summary>
        /// There are no comments for Property OutputFormat in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("OutputFormat")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Reporting.OutputFormat OutputFormat {
            get {
                return this._OutputFormat;
            }
            set {
                this._OutputFormat = value;
            }
        }
        /// <summary>
        /// There are no comments for Property DefaultView in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("DefaultView")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings.DefaultViewType DefaultView {
            get {
                return this._DefaultView;
            }
            set {
                this._DefaultView = value;
            }
        }
        /// <summary>
        /// There are no comments for Property LayoutId in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("LayoutId")]
        public long LayoutId {
            get {
                return this._LayoutId;
            }
            set {
                this._LayoutId = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Code in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Code")]
        public string Code {
            get {
                return this._Code;
            }
            set {
                this._Code = value;
            }
        }
        /// <summary>
        /// There are no comments for Property IsDefault in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsDefault")]
        public bool IsDefault {
            get {
                return this._IsDefault;
            }
            set {
                this._IsDefault = value;
            }
        }
        /// <summary>
        /// There are no comments for Property EntityPath in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("EntityPath")]
        public string EntityPath {
            get {
                return this._EntityPath;
            }
            set {
                this._EntityPath = value;
            }
        }
        /// <summary>
        /// There are no comments for Property EntityPathSuffix in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("EntityPathSuffix")]
        public string EntityPathSuffix {
            get {
                return this._EntityPathSuffix;
            }
            set {
                this._EntityPathSuffix = value;
            }
        }
        /// <summary>
        /// There are no comments for Property EntityName in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("EntityName")]
        public string EntityName {
            get {
                return this._EntityName;
            }
            set {
                this._EntityName = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Ver in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver {
            get {
                return this._Ver;
            }
            set {
                this._Ver = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public long Id {
            // Key member named by KeyAttribute, assigned by the factory from its ID parameter.
            get {
                return this._Id;
            }
            set {
                this._Id = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Accounts in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Accounts")]
        public global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec> Accounts {
            get {
                return this._Accounts;
            }
            set {
                this._Accounts = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Profile in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Profile")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfile Profile {
            get {
                return this._Profile;
            }
            set {
                this._Profile = value;
            }
        }
        private string _ReportDateFormula;
        
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Reporting.OutputFormat _OutputFormat;
        
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings.DefaultViewType _DefaultView;
        
        private long _LayoutId;
        
        private string _Code;
        
        private bool _IsDefault;
        
        private string _EntityPath;
        
        private string _EntityPathSuffix;
        
        private string _EntityName;
        
        private int _Ver;
        
        private long _Id;
        
        /// <summary>
        /// Empty by default so accounts can be added without a null check. The setter can still
        /// replace it with null.
        /// </summary>
        private global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec> _Accounts = new global::System.Collections.ObjectModel.Collection<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec>();
        
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfile _Profile;
    }
    [global::Microsoft.OData.Client.OriginalNameAttribute("RcnByAccountSummaryRptFilterSingle")]
    public partial class RcnByAccountSummaryRptFilterSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.Filters.RcnByAccountSummaryRptFilter> {
        /// <summary>
        /// Accounts query cache for the summary wrapper, null until the first composable read of
        /// Accounts.
        /// </summary>
        private global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec> _Accounts;
        
        private global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfileSingle _Profile;
        
        public RcnByAccountSummaryRptFilterSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        public RcnByAccountSummaryRptFilterSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        public RcnByAccountSummaryRptFilterSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.Filters.RcnByAccountSummaryRptFilter> query) : 
                base(query) {
        }
        
        [global::Microsoft.OData.Client.OriginalNameAttribute("Accounts")]
        public global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec> Accounts {
            get {
                // Same guard as the other wrappers: a non-composable instance throws before any
                // query is built or cached.
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Accounts == null)) {
                    this._Accounts = this.Context.CreateQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Setup.Account2Rec>(this.GetPath("Accounts"));
                }
                return this._Accounts;
            }
        }
        
        [global::Microsoft.OData.Client.OriginalNameAttribute("Profile")]
        public global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfileSingle Profile {
            get {
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Profile == null)) {
                    // Creates the Profile wrapper at P/Profile on the shared Context and caches
                    // it, so later reads return the same instance.
                    this._Profile = new global::AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfileSingle(this.Context, this.GetPath("Profile"));
                }
                return this._Profile;
            }
        }
    }
}

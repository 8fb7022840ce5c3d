namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings {
    /// <summary>
    /// There are no comments for MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("EntityViewParameters")]
    public class EntityViewParameters : global::Microsoft.OData.Client.BaseEntityType {
        #region Factory Method
        /// <summary>
        /// Create a new instance of "EntityViewParameters" entity.
        /// </summary>
        /// <param name="pageSize">Initial value of PageSize.</param>
        /// <param name="onlyTopRecords">Initial value of OnlyTopRecords.</param>
        /// <param name="pagingDisabled">Initial value of PagingDisabled.</param>
        /// <param name="foreverScroll">Initial value of ForeverScroll.</param>
        /// <param name="gridType">Initial value of GridType.</param>
        /// <param name="showOnlyLastGroupingResult">Initial value of ShowOnlyLastGroupingResult.</param>
        /// <param name="allowFrozenColumns">Initial value of AllowFrozenColumns.</param>
        /// <param name="columnsWidthBestFit">Initial value of ColumnsWidthBestFit.</param>
        /// <param name="rememberCollapsedGroups">Initial value of RememberCollapsedGroups.</param>
        /// <param name="serverGrouping">Initial value of ServerGrouping.</param>
        /// <param name="isDefault">Initial value of IsDefault.</param>
        /// <param name="ver">Initial value of Ver.</param>
        /// <param name="ID">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static EntityViewParameters CreateEntityViewParameters(int pageSize, bool onlyTopRecords, bool pagingDisabled, bool foreverScroll, GridControlType gridType, bool showOnlyLastGroupingResult, bool allowFrozenColumns, bool columnsWidthBestFit, bool rememberCollapsedGroups, bool serverGrouping, bool isDefault, int ver, long ID) {
            // Only the non-nullable values are set here. The strings Code, EntityPath,
            // EntityPathSuffix and EntityName, and the references DetailConfiguration, Plot and
            // Profile, stay null. The collections keep the empty instances created by their field
            // initialisers.
            return new EntityViewParameters(){PageSize = pageSize, OnlyTopRecords = onlyTopRecords, PagingDisabled = pagingDisabled, ForeverScroll = foreverScroll, GridType = gridType, ShowOnlyLastGroupingResult = showOnlyLastGroupingResult, AllowFrozenColumns = allowFrozenColumns, ColumnsWidthBestFit = columnsWidthBestFit, RememberCollapsedGroups = rememberCollapsedGroups, ServerGrouping = serverGrouping, IsDefault = isDefault, Ver = ver, Id = ID};
        }
        #endregion
        #region Properties
        /// <summary>
        /// There are no comments for PageSize in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("PageSize")]
        public int PageSize {
            // Every property here is a plain field wrapper with no validation. Limits such as a
            // positive page size are checked only by the service, if at all.
            get {
                return this._PageSize;
            }
            set {
                this._PageSize = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _PageSize;
        /// <summary>
        /// There are no comments for OnlyTopRecords in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("OnlyTopRecords")]
        public bool OnlyTopRecords {
            get {
                return this._OnlyTopRecords;
            }
            set {
                this._OnlyTopRecords = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _OnlyTopRecords;
        /// <summary>
        /// There are no comments for PagingDisabled in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("PagingDisabled")]
        public bool PagingDisabled {
            get {
                return this._PagingDisabled;
            }
            set {
                this._PagingDisabled = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _PagingDisabled;
        /// <summary>
        /// There are no comments for ForeverScroll in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ForeverScroll")]
        public bool ForeverScroll {
            get {
                return this._ForeverScroll;
            }
            set {
                this._ForeverScroll = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _ForeverScroll;
        /// <summary>
        /// There are no comments for GridType in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("GridType")]
        public GridControlType GridType {
            // The enum is sent under the name given by OriginalNameAttribute. Renaming the C#
            // property does not change the name used on the wire, but renaming the attribute value
            // does.
            get {
                return this._GridType;
            }
            set {
                this._GridType = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private GridControlType _GridType;
        /// <summary>
        /// There are no comments for ShowOnlyLastGroupingResult in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ShowOnlyLastGroupingResult")]
        public bool ShowOnlyLastGroupingResult {
            get {
                return this._ShowOnlyLastGroupingResult;
            }
            set {
                this._ShowOnlyLastGroupingResult = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _ShowOnlyLastGroupingResult;
        /// <summary>
        /// There are no comments for AllowFrozenColumns in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("AllowFrozenColumns")]
        public bool AllowFrozenColumns {
            get {
                return this._AllowFrozenColumns;
            }
            set {
                this._AllowFrozenColumns = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _AllowFrozenColumns;
        /// <summary>
        /// There are no comments for ColumnsWidthBestFit in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ColumnsWidthBestFit")]
        public bool ColumnsWidthBestFit {
            get {
                return this._ColumnsWidthBestFit;
            }
            set {
                this._ColumnsWidthBestFit = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _ColumnsWidthBestFit;
        /// <summary>
        /// There are no comments for RememberCollapsedGroups in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("RememberCollapsedGroups")]
        public bool RememberCollapsedGroups {
            get {
                return this._RememberCollapsedGroups;
            }
            set {
                this._RememberCollapsedGroups = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _RememberCollapsedGroups;
        /// <summary>
        /// There are no comments for ServerGrouping in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ServerGrouping")]
        public bool ServerGrouping {
            get {
                return this._ServerGrouping;
            }
            set {
                this._ServerGrouping = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _ServerGrouping;
        /// <summary>
        /// There are no comments for EntitySpecificParameters in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("EntitySpecificParameters")]
        public global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.System.Collections.Generic.KeyValuePair_2OfString_String> EntitySpecificParameters {
            get {
                return this._EntitySpecificParameters;
            }
            set {
                this._EntitySpecificParameters = value;
            }
        }
        /// <summary>
        /// The collection starts empty rather than null, so callers can add to it straight away.
        /// The setter still accepts null, which replaces the empty list.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.System.Collections.Generic.KeyValuePair_2OfString_String> _EntitySpecificParameters = new global::System.Collections.ObjectModel.Collection<AlreDor.BL.ODataService.System.Collections.Generic.KeyValuePair_2OfString_String>();
        /// <summary>
        /// There are no comments for Code in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Code")]
        public string Code {
            get {
                return this._Code;
            }
            set {
                this._Code = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Code;
        /// <summary>
        /// There are no comments for IsDefault in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsDefault")]
        public bool IsDefault {
            get {
                return this._IsDefault;
            }
            set {
                this._IsDefault = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsDefault;
        /// <summary>
        /// There are no comments for EntityPath in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("EntityPath")]
        public string EntityPath {
            get {
                return this._EntityPath;
            }
            set {
                this._EntityPath = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _EntityPath;
        /// <summary>
        /// There are no comments for EntityPathSuffix in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("EntityPathSuffix")]
        public string EntityPathSuffix {
            get {
                return this._EntityPathSuffix;
            }
            set {
                this._EntityPathSuffix = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _EntityPathSuffix;
        /// <summary>
        /// There are no comments for EntityName in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("EntityName")]
        public string EntityName {
            get {
                return this._EntityName;
            }
            set {
                this._EntityName = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _EntityName;
        /// <summary>
        /// There are no comments for Ver in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver {
            // Ver is a plain int with no checks in the setter. Any meaning it has, and any range
            // it must keep, is enforced only by the service.
            get {
                return this._Ver;
            }
            set {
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
        public long Id {
            // Id is the key declared by KeyAttribute on the class. The client uses it to identify
            // and track the record, so two instances with the same Id stand for the same server
            // record.
            get {
                return this._Id;
            }
            set {
                this._Id = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        /// <summary>
        /// There are no comments for Sortings in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Sortings")]
        public global::System.Collections.ObjectModel.Collection<EntityViewColumnForSortParameter> Sortings {
            // Each element carries its own Order value. The position of an element in this
            // collection is not used by these classes to decide sorting.
            get {
                return this._Sortings;
            }
            set {
                this._Sortings = value;
            }
        }
        /// <summary>
        /// The collection starts empty, not null. Adding an element does not set that element's
        /// Owner; the two sides are set independently.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<EntityViewColumnForSortParameter> _Sortings = new global::System.Collections.ObjectModel.Collection<EntityViewColumnForSortParameter>();
        /// <summary>
        /// There are no comments for Groupings in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Groupings")]
        public global::System.Collections.ObjectModel.Collection<EntityViewColumnForXGroupParameter> Groupings {
            get {
                return this._Groupings;
            }
            set {
                this._Groupings = value;
            }
        }
        /// <summary>
        /// The collection starts empty, not null. Each element has its own Order and Owner, and
        /// neither is kept in step with this list by these classes.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<EntityViewColumnForXGroupParameter> _Groupings = new global::System.Collections.ObjectModel.Collection<EntityViewColumnForXGroupParameter>();
        /// <summary>
        /// There are no comments for GroupingAggregates in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("GroupingAggregates")]
        public global::System.Collections.ObjectModel.Collection<EntityViewAggregateGroupParameter> GroupingAggregates {
            get {
                return this._GroupingAggregates;
            }
            set {
                this._GroupingAggregates = value;
            }
        }
        /// <summary>
        /// The collection starts empty, not null, like the other child collections of this entity.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<EntityViewAggregateGroupParameter> _GroupingAggregates = new global::System.Collections.ObjectModel.Collection<EntityViewAggregateGroupParameter>();
        /// <summary>
        /// There are no comments for Aggregates in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Aggregates")]
        public global::System.Collections.ObjectModel.Collection<EntityViewAggregateAllParameter> Aggregates {
            get {
                return this._Aggregates;
            }
            set {
                this._Aggregates = value;
            }
        }
        /// <summary>
        /// The collection starts empty, not null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<EntityViewAggregateAllParameter> _Aggregates = new global::System.Collections.ObjectModel.Collection<EntityViewAggregateAllParameter>();
        /// <summary>
        /// There are no comments for Details in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Details")]
        public global::System.Collections.ObjectModel.Collection<EntityViewDetailParameter> Details {
            get {
                return this._Details;
            }
            set {
                this._Details = value;
            }
        }
        /// <summary>
        /// The collection starts empty, not null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<EntityViewDetailParameter> _Details = new global::System.Collections.ObjectModel.Collection<EntityViewDetailParameter>();
        /// <summary>
        /// There are no comments for DetailConfiguration in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("DetailConfiguration")]
        public DetailConfiguration DetailConfiguration {
            // This is null until it is assigned or loaded from the service. No default instance is
            // created.
            get {
                return this._DetailConfiguration;
            }
            set {
                this._DetailConfiguration = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private DetailConfiguration _DetailConfiguration;
        /// <summary>
        /// There are no comments for Columns in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Columns")]
        public global::System.Collections.ObjectModel.Collection<EntityViewColumnParameter> Columns {
            get {
                return this._Columns;
            }
            set {
                this._Columns = value;
            }
        }
        /// <summary>
        /// The collection starts empty, not null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<EntityViewColumnParameter> _Columns = new global::System.Collections.ObjectModel.Collection<EntityViewColumnParameter>();
        /// <summary>
        /// There are no comments for Plot in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Plot")]
        public EntityViewPlot Plot {
            // This is null until it is assigned or loaded from the service.
            get {
                return this._Plot;
            }
            set {
                this._Plot = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private EntityViewPlot _Plot;
        /// <summary>
        /// There are no comments for Profile in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Profile")]
        public AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfile Profile {
            // This is null until it is assigned or loaded from the service. It refers to an entity
            // in another namespace of the same service.
            get {
                return this._Profile;
            }
            set {
                this._Profile = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfile _Profile;
        #endregion
    }
    /// <summary>
    /// There are no comments for MiroLin.Tech.BL.EntityProjectionSettings.EntityViewColumnForSortParameter in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("EntityViewColumnForSortParameterSingle")]
    public class EntityViewColumnForSortParameterSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<EntityViewColumnForSortParameter> {
        /// <summary>
        /// Initialize a new EntityViewColumnForSortParameterSingle object.
        /// </summary>
        public EntityViewColumnForSortParameterSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        /// <summary>
        /// Initialize a new EntityViewColumnForSortParameterSingle object.
        /// </summary>
        public EntityViewColumnForSortParameterSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        /// <summary>
        /// Initialize a new EntityViewColumnForSortParameterSingle object.
        /// </summary>
        public EntityViewColumnForSortParameterSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<EntityViewColumnForSortParameter> query) : 
                base(query) {
        }
        #region Navigation Properties
        /// <summary>
        /// There are no comments for Owner in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public EntityViewParametersSingle Owner {
            get {
                // Building a navigation path on top of a query that cannot be composed would
                // produce a request the service cannot resolve, so the getter throws
                // NotSupportedException before any path is built.
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // The query for the owner is created once and cached, so repeated reads return the
                // same EntityViewParametersSingle instance instead of building a new one.
                if ((this._Owner == null)) {
                    // GetPath appends the "Owner" segment to this query's path, so the result
                    // addresses the owner of the single record this query points at. No request is
                    // sent until that query is executed.
                    this._Owner = new EntityViewParametersSingle(this.Context, this.GetPath("Owner"));
                }
                return this._Owner;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private EntityViewParametersSingle _Owner;
        #endregion
    }
    /// <summary>
    /// There are no comments for MiroLin.Tech.BL.EntityProjectionSettings.EntityViewColumnForSortParameter in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("EntityViewColumnForSortParameter")]
    public class EntityViewColumnForSortParameter : global::Microsoft.OData.Client.BaseEntityType {
        #region Factory Method
        /// <summary>
        /// Create a new instance of "EntityViewColumnForSortParameter" entity.
        /// </summary>
        /// <param name="order">Initial value of Order.</param>
        /// <param name="ver">Initial value of Ver.</param>
        /// <param name="ID">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static EntityViewColumnForSortParameter CreateEntityViewColumnForSortParameter(int order, int ver, long ID) {
            // OrderDirection is nullable, so it is not a factory parameter and stays null.
            // PropertyPath and Owner also stay null.
            return new EntityViewColumnForSortParameter(){Order = order, Ver = ver, Id = ID};
        }
        #endregion
        #region Properties
        /// <summary>
        /// There are no comments for OrderDirection in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("OrderDirection")]
        public global::System.Nullable<bool> OrderDirection {
            // This has three states: true, false, or null when no direction is set. Code that
            // reads it has to handle the null case separately.
            get {
                return this._OrderDirection;
            }
            set {
                this._OrderDirection = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<bool> _OrderDirection;
        /// <summary>
        /// There are no comments for Order in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Order")]
        public int Order {
            get {
                return this._Order;
            }
            set {
                this._Order = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Order;
        /// <summary>
        /// There are no comments for PropertyPath in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("PropertyPath")]
        public string PropertyPath {
            get {
                return this._PropertyPath;
            }
            set {
                this._PropertyPath = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _PropertyPath;
        /// <summary>
        /// There are no comments for Ver in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver {
            get {
                return this._Ver;
            }
            set {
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
        public long Id {
            get {
                return this._Id;
            }
            set {
                this._Id = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        /// <summary>
        /// There are no comments for Owner in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public EntityViewParameters Owner {
            // This is a plain reference that is null until assigned or loaded. Setting it does not
            // add this object to the owner's Sortings.
            get {
                return this._Owner;
            }
            set {
                this._Owner = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private EntityViewParameters _Owner;
        #endregion
    }
    /// <summary>
    /// There are no comments for MiroLin.Tech.BL.EntityProjectionSettings.EntityViewColumnForXGroupParameter in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("EntityViewColumnForXGroupParameterSingle")]
    public class EntityViewColumnForXGroupParameterSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<EntityViewColumnForXGroupParameter> {
        /// <summary>
        /// Initialize a new EntityViewColumnForXGroupParameterSingle object.
        /// </summary>
        public EntityViewColumnForXGroupParameterSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        /// <summary>
        /// Initialize a new EntityViewColumnForXGroupParameterSingle object.
        /// </summary>
        public EntityViewColumnForXGroupParameterSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        /// <summary>
        /// Initialize a new EntityViewColumnForXGroupParameterSingle object.
        /// </summary>
        public EntityViewColumnForXGroupParameterSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<EntityViewColumnForXGroupParameter> query) : 
                base(query) {
        }
        #region Navigation Properties
        /// <summary>
        /// There are no comments for Owner in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public EntityViewParametersSingle Owner {
            get {
                // Building a navigation path on top of a query that cannot be composed would
                // produce a request the service cannot resolve, so the getter throws
                // NotSupportedException before any path is built.
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // The query for the owner is created once and cached, so repeated reads return the
                // same instance.
                if ((this._Owner == null)) {
                    // The "Owner" segment is appended to this query's path. Nothing is sent to the
                    // service here.
                    this._Owner = new EntityViewParametersSingle(this.Context, this.GetPath("Owner"));
                }
                return this._Owner;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private EntityViewParametersSingle _Owner;
        #endregion
    }
    /// <summary>
    /// There are no comments for MiroLin.Tech.BL.EntityProjectionSettings.EntityViewColumnForXGroupParameter in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("EntityViewColumnForXGroupParameter")]
    public class EntityViewColumnForXGroupParameter : global::Microsoft.OData.Client.BaseEntityType {
        #region Factory Method
        /// <summary>
        /// Create a new instance of "EntityViewColumnForXGroupParameter" entity.
        /// </summary>
        /// <param name="isCollapsed">Initial value of IsCollapsed.</param>
        /// <param name="order">Initial value of Order.</param>
        /// <param name="isExpressionArgument">Initial value of IsExpressionArgument.</param>
        /// <param name="aggregate">Initial value of Aggregate.</param>
        /// <param name="ver">Initial value of Ver.</param>
        /// <param name="ID">Initial value of Id.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static EntityViewColumnForXGroupParameter CreateEntityViewColumnForXGroupParameter(bool isCollapsed, int order, bool isExpressionArgument, AlreDor.BL.ODataService.MiroLin.BL.AggregateFunction aggregate, int ver, long ID) {
            // Caption, ColumnFunction, PropertyPath and Owner are reference values, so they are
            // not factory parameters and stay null.
            return new EntityViewColumnForXGroupParameter(){IsCollapsed = isCollapsed, Order = order, IsExpressionArgument = isExpressionArgument, Aggregate = aggregate, Ver = ver, Id = ID};
        }
        #endregion
        #region Properties
        /// <summary>
        /// There are no comments for IsCollapsed in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsCollapsed")]
        public bool IsCollapsed {
            get {
                return this._IsCollapsed;
            }
            set {
                this._IsCollapsed = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsCollapsed;
        /// <summary>
        /// There are no comments for Caption in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Caption")]
        public string Caption {
            get {
                return this._Caption;
            }
            set {
                this._Caption = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Caption;
        /// <summary>
        /// There are no comments for Order in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Order")]
        public int Order {
            get {
                return this._Order;
            }
            set {
                this._Order = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Order;
        /// <summary>
        /// There are no comments for IsExpressionArgument in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsExpressionArgument")]
        public bool IsExpressionArgument {
            get {
                return this._IsExpressionArgument;
            }
            set {
                this._IsExpressionArgument = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsExpressionArgument;
        /// <summary>
        /// There are no comments for Aggregate in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Aggregate")]
        public AlreDor.BL.ODataService.MiroLin.BL.AggregateFunction Aggregate {
            // This is an enum value. When it is not set, it keeps the enum's default value of
            // zero, whatever member that maps to.
            get {
                return this._Aggregate;
            }
            set {
                this._Aggregate = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.BL.AggregateFunction _Aggregate;
        /// <summary>
        /// There are no comments for ColumnFunction in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ColumnFunction")]
        public string ColumnFunction {
            get {
                return this._ColumnFunction;
            }
            set {
                this._ColumnFunction = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ColumnFunction;
        /// <summary>
        /// There are no comments for PropertyPath in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("PropertyPath")]
        public string PropertyPath {
            get {
                return this._PropertyPath;
            }
            set {
                this._PropertyPath = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _PropertyPath;
        /// <summary>
        /// There are no comments for Ver in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Ver")]
        public int Ver {
            get {
                return this._Ver;
            }
            set {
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
        public long Id {
            get {
                return this._Id;
            }
            set {
                this._Id = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        /// <summary>
        /// There are no comments for Owner in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public EntityViewParameters Owner {
            // This is a plain reference that is null until assigned or loaded. Setting it does not
            // add this object to the owner's Groupings.
            get {
                return this._Owner;
            }
            set {
                this._Owner = value;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private EntityViewParameters _Owner;
        #endregion
    }
    /// <summary>
    /// There are no comments for MiroLin.Tech.BL.EntityProjectionSettings.EntityViewAggregateGroupParameter in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("EntityViewAggregateGroupParameterSingle")]
    public class EntityViewAggregateGroupParameterSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<EntityViewAggregateGroupParameter> {
        /// <summary>
        /// Initialize a new EntityViewAggregateGroupParameterSingle object.
        /// </summary>
        public EntityViewAggregateGroupParameterSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        /// <summary>
        /// Initialize a new EntityViewAggregateGroupParameterSingle object.
        /// </summary>
        public EntityViewAggregateGroupParameterSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        /// <summary>
        /// Initialize a new EntityViewAggregateGroupParameterSingle object.
        /// </summary>
        public EntityViewAggregateGroupParameterSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<EntityViewAggregateGroupParameter> query) : 
                base(query) {
        }
        #region Navigation Properties
        /// <summary>
        /// There are no comments for Owner in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public EntityViewParametersSingle Owner {
            get {
                // Building a navigation path on top of a query that cannot be composed would
                // produce a request the service cannot resolve, so the getter throws
                // NotSupportedException before any path is built.
                if ((this.IsComposable == false)) {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // The query for the owner is created once and cached, so repeated reads return the
                // same instance.
                if ((this._Owner == null)) {
                    // The "Owner" segment is appended to this query's path. Nothing is sent to the
                    // service here.
                    this._Owner = new EntityViewParametersSingle(this.Context, this.GetPath("Owner"));
                }
                return this._Owner;
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private EntityViewParametersSingle _Owner;
        #endregion
    }
}

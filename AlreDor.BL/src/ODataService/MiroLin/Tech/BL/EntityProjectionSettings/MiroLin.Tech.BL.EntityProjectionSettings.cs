/*
 * Defines the client-side OData types for the column settings and chart settings of an entity
 * view. The entity classes derive from BaseEntityType and are keyed by Id. They are plain property
 * holders that the OData client fills from responses and writes back on save, and each property
 * maps to the service name given by its OriginalNameAttribute. The classes ending in Single wrap
 * DataServiceQuerySingle so callers can build request paths by navigation, going from a plot to
 * its charts and from a chart back to its plot. Their navigation getters refuse to run on a
 * non-composable query, build the child query on first read and cache it. Collection-valued entity
 * properties start as empty collections, not null.
 */
namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings
{
    #region Entities
    /// <summary>
    /// Holds the settings of one view column: visibility and layout flags, caption, display order,
    /// the property path it reads, an aggregate function, fixed-value options, aggregate filters
    /// and a link to its owning EntityViewParameters. KeyAttribute("Id") makes the client use Id to
    /// build this entity's address and to match it to instances the context already tracks.
    /// </summary>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("EntityViewColumnParameter")]
    public class EntityViewColumnParameter : global::Microsoft.OData.Client.BaseEntityType
    {
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _RefObjectControllerName;
        
        /// <summary>
        /// IsAggregate and Aggregate are stored independently, so nothing here keeps the flag and
        /// the chosen function consistent with each other.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsAggregate;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsFrozenColumn;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsMappedColumn;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsForCalculation;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsForFilter;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _ColumnWidthBestFit;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private ViewColumnModifier _Modifier;
        
        /// <summary>
        /// Nullable, so a column can carry no single filter id, unlike the non-nullable flags,
        /// which always hold true or false.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Nullable<long> _AggregateFilterId;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsFixed;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _FixedValue;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _ExcludeFromExport;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Caption;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Order;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsExpressionArgument;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.BL.AggregateFunction _Aggregate;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ColumnFunction;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _PropertyPath;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;
        
        /// <summary>
        /// The key value named by the class's KeyAttribute; two instances with the same Id refer to
        /// the same entity from the client's point of view.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        
        /// <summary>
        /// Reference to the owning parameters entity; it stays null until assigned or until the
        /// service supplies it in an expanded response.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private EntityViewParameters _Owner;
        
        /// <summary>
        /// Factory that takes exactly the non-nullable value-type properties, so every property the
        /// service requires to be non-null is set in one call. The strings, AggregateFilterId and
        /// Owner stay null, and AggregateFilters keeps its empty collection from the field
        /// initializer. For example, passing order 3 and ID 42 gives Order == 3 and Id == 42, while
        /// Caption, PropertyPath and FixedValue are still null. The ID parameter is written in
        /// capitals but sets the Id property.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static EntityViewColumnParameter CreateEntityViewColumnParameter(bool isAggregate, bool isFrozenColumn, bool isMappedColumn, bool isForCalculation, bool isForFilter, bool columnWidthBestFit, ViewColumnModifier modifier, bool isFixed, bool excludeFromExport, int order, bool isExpressionArgument, AlreDor.BL.ODataService.MiroLin.BL.AggregateFunction aggregate, int ver, long ID)
        {
            return new EntityViewColumnParameter
            {
                IsAggregate = isAggregate,
                IsFrozenColumn = isFrozenColumn,
                IsMappedColumn = isMappedColumn,
                IsForCalculation = isForCalculation,
                IsForFilter = isForFilter,
                ColumnWidthBestFit = columnWidthBestFit,
                Modifier = modifier,
                IsFixed = isFixed,
                ExcludeFromExport = excludeFromExport,
                Order = order,
                IsExpressionArgument = isExpressionArgument,
                Aggregate = aggregate,
                Ver = ver,
                Id = ID
            };
        }
        
        /// <summary>
        /// Plain pass-through with no validation, so null, empty and any other string are all kept
        /// as given.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("RefObjectControllerName")]
        public string RefObjectControllerName
        {
            get
            {
                return this._RefObjectControllerName;
            }
            // The setter only stores the value and raises no change notification, so the
            // DataServiceContext does not notice an edit to a tracked instance until the entity is
            // marked as updated through the context before saving. The same holds for every setter
            // in these entity classes.
            set
            {
                this._RefObjectControllerName = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsAggregate")]
        public bool IsAggregate
        {
            get
            {
                return this._IsAggregate;
            }
            set
            {
                this._IsAggregate = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsFrozenColumn")]
        public bool IsFrozenColumn
        {
            get
            {
                return this._IsFrozenColumn;
            }
            set
            {
                this._IsFrozenColumn = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsMappedColumn")]
        public bool IsMappedColumn
        {
            get
            {
                return this._IsMappedColumn;
            }
            set
            {
                this._IsMappedColumn = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsForCalculation")]
        public bool IsForCalculation
        {
            get
            {
                return this._IsForCalculation;
            }
            set
            {
                this._IsForCalculation = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsForFilter")]
        public bool IsForFilter
        {
            get
            {
                return this._IsForFilter;
            }
            set
            {
                this._IsForFilter = value;
            }
        }
        
        /// <summary>
        /// A stored flag only; nothing in this class computes or checks column widths.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ColumnWidthBestFit")]
        public bool ColumnWidthBestFit
        {
            get
            {
                return this._ColumnWidthBestFit;
            }
            set
            {
                this._ColumnWidthBestFit = value;
            }
        }
        
        /// <summary>
        /// Enum value defined elsewhere in the namespace; when the factory is not used, it starts
        /// at the enum's default of zero.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Modifier")]
        public ViewColumnModifier Modifier
        {
            get
            {
                return this._Modifier;
            }
            set
            {
                this._Modifier = value;
            }
        }
        
        /// <summary>
        /// The single filter id sits next to the AggregateFilters collection, and this class does
        /// nothing to keep the two in step.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("AggregateFilterId")]
        public global::System.Nullable<long> AggregateFilterId
        {
            get
            {
                return this._AggregateFilterId;
            }
            set
            {
                this._AggregateFilterId = value;
            }
        }
        
        /// <summary>
        /// IsFixed and FixedValue are independent: setting IsFixed does not clear or require
        /// FixedValue, and a FixedValue can be set while IsFixed is false.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsFixed")]
        public bool IsFixed
        {
            get
            {
                return this._IsFixed;
            }
            set
            {
                this._IsFixed = value;
            }
        }
        
        /// <summary>
        /// Free text with no parsing here, so whatever format the service expects is not checked on
        /// the client.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("FixedValue")]
        public string FixedValue
        {
            get
            {
                return this._FixedValue;
            }
            set
            {
                this._FixedValue = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ExcludeFromExport")]
        public bool ExcludeFromExport
        {
            get
            {
                return this._ExcludeFromExport;
            }
            set
            {
                this._ExcludeFromExport = value;
            }
        }
        
        /// <summary>
        /// May be null when built through the factory, since Caption is not one of its parameters.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Caption")]
        public string Caption
        {
            get
            {
                return this._Caption;
            }
            set
            {
                this._Caption = value;
            }
        }
        
        /// <summary>
        /// Any int is accepted, including negative and duplicate values; sorting columns by Order,
        /// and breaking ties, is left to the code that reads these entities.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Order")]
        public int Order
        {
            get
            {
                return this._Order;
            }
            set
            {
                this._Order = value;
            }
        }
        
        /// <summary>
        /// Another independent flag; it has no effect on PropertyPath or ColumnFunction within this
        /// class.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsExpressionArgument")]
        public bool IsExpressionArgument
        {
            get
            {
                return this._IsExpressionArgument;
            }
            set
            {
                this._IsExpressionArgument = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Aggregate")]
        public AlreDor.BL.ODataService.MiroLin.BL.AggregateFunction Aggregate
        {
            get
            {
                return this._Aggregate;
            }
            set
            {
                this._Aggregate = value;
            }
        }
        
        /// <summary>
        /// Stored as a raw string next to PropertyPath; neither is checked against the other or
        /// against the entity's real properties.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ColumnFunction")]
        public string ColumnFunction
        {
            get
            {
                return this._ColumnFunction;
            }
            set
            {
                this._ColumnFunction = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("PropertyPath")]
        public string PropertyPath
        {
            get
            {
                return this._PropertyPath;
            }
            set
            {
                this._PropertyPath = value;
            }
        }
        
        /// <summary>
        /// Carried as ordinary data: no attribute here marks it as a concurrency token, so the
        /// client sends it like any other property and does not compare it itself.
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
        
        /// <summary>
        /// Long key for this entity, matching KeyAttribute("Id") on the class.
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
        
        /// <summary>
        /// Starts as an empty collection so that reading AggregateFilters on a new instance gives
        /// zero items instead of null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<EntityFilterParameter> _AggregateFilters = new global::System.Collections.ObjectModel.Collection<EntityFilterParameter>();
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("AggregateFilters")]
        public global::System.Collections.ObjectModel.Collection<EntityFilterParameter> AggregateFilters
        {
            get
            {
                return this._AggregateFilters;
            }
            // Replaces the whole collection, and null is accepted, so after such an assignment
            // readers can get null despite the initializer.
            set
            {
                this._AggregateFilters = value;
            }
        }
        
        /// <summary>
        /// Only the reference is stored; assigning Owner does not add this column to anything on
        /// the owner's side.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public EntityViewParameters Owner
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
    }
    #endregion

    #region Entity Classes
    
    /// <summary>
    /// Addresses one EntityViewPlot by request path without fetching it; running the query is what
    /// retrieves the plot, while the Charts property extends the path to the plot's charts.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("EntityViewPlotSingle")]
    public class EntityViewPlotSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<EntityViewPlot>
    {
        /// <summary>
        /// Cache for the Charts query, filled on the first read of Charts and returned unchanged
        /// after that.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::Microsoft.OData.Client.DataServiceQuery<EntityViewChartParameters> _Charts;
        /// <summary>
        /// Takes the shared context and the request path of the plot; the composability flag is not
        /// passed, so it keeps the base class default.
        /// </summary>
        public EntityViewPlotSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        { }
        /// <summary>
        /// Passing false for isComposable makes Charts throw, because no further segments may be
        /// appended to such a path.
        /// </summary>
        public EntityViewPlotSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        { }
        /// <summary>
        /// Wraps an existing single-entity query, reusing its context and path, so a general
        /// DataServiceQuerySingle&lt;EntityViewPlot&gt; can be given the Charts navigation.
        /// </summary>
        public EntityViewPlotSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<EntityViewPlot> query) : 
                base(query)
        { }
        
        /// <summary>
        /// Gives a collection query for the charts of this plot, built relative to this query's
        /// path so that no request is sent until the returned query is executed or enumerated.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Charts")]
        public global::Microsoft.OData.Client.DataServiceQuery<EntityViewChartParameters> Charts
        {
            get
            {
                // A non-composable query, such as a function result marked that way, cannot take
                // another path segment, so this getter throws before building anything.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // First read only: GetPath appends the navigation segment, so a plot query at
                // Plots(5) yields a charts query at Plots(5)/Charts, created from the same context
                // so it shares that context's settings and tracking.
                if ((this._Charts == null))
                {
                    this._Charts = this.Context.CreateQuery<EntityViewChartParameters>(this.GetPath("Charts"));
                }
                // Later reads return the cached instance, so every caller of this Charts property
                // works from one and the same query object.
                return this._Charts;
            }
        }
    }
    
    /// <summary>
    /// One chart definition of a view: the category and series axes as property paths with
    /// companion info objects, the chart kind and display kind, a version number and the list of
    /// per-value chart settings in Charts.
    /// </summary>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("EntityViewPlot")]
    public class EntityViewPlot : global::Microsoft.OData.Client.BaseEntityType
    {
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _CategoryAxis;
        
        /// <summary>
        /// Info companion of CategoryAxis; it is a separate stored value, not computed from the
        /// CategoryAxis string.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.BL.PropertyPathInfo _CategoryAxis_Info;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _SeriesAxis;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private ChartType _ChartType;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.BL.PropertyPathInfo _SeriesAxis_Info;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private ChartDisplayType _ChartDisplayType;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        
        /// <summary>
        /// Sets the two enums, Ver and Id, the non-nullable properties, so a call with ID 7 gives
        /// Id == 7 with both axis strings and both info objects null and Charts empty.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static EntityViewPlot CreateEntityViewPlot(ChartType chartType, ChartDisplayType chartDisplayType, int ver, long ID)
        {
            return new EntityViewPlot
            {
                ChartType = chartType,
                ChartDisplayType = chartDisplayType,
                Ver = ver,
                Id = ID
            };
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CategoryAxis")]
        public string CategoryAxis
        {
            get
            {
                return this._CategoryAxis;
            }
            set
            {
                this._CategoryAxis = value;
            }
        }
        
        /// <summary>
        /// Changing CategoryAxis does not refresh this value, so the two can disagree if only one
        /// of them is assigned.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("CategoryAxis_Info")]
        public AlreDor.BL.ODataService.MiroLin.BL.PropertyPathInfo CategoryAxis_Info
        {
            get
            {
                return this._CategoryAxis_Info;
            }
            set
            {
                this._CategoryAxis_Info = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("SeriesAxis")]
        public string SeriesAxis
        {
            get
            {
                return this._SeriesAxis;
            }
            set
            {
                this._SeriesAxis = value;
            }
        }
        
        /// <summary>
        /// Enum value; an instance built without the factory starts at the enum's default of zero.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ChartType")]
        public ChartType ChartType
        {
            get
            {
                return this._ChartType;
            }
            set
            {
                this._ChartType = value;
            }
        }
        
        /// <summary>
        /// Like CategoryAxis_Info, it is stored apart from SeriesAxis and not derived from it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("SeriesAxis_Info")]
        public AlreDor.BL.ODataService.MiroLin.BL.PropertyPathInfo SeriesAxis_Info
        {
            get
            {
                return this._SeriesAxis_Info;
            }
            set
            {
                this._SeriesAxis_Info = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ChartDisplayType")]
        public ChartDisplayType ChartDisplayType
        {
            get
            {
                return this._ChartDisplayType;
            }
            set
            {
                this._ChartDisplayType = value;
            }
        }
        
        /// <summary>
        /// Plain int passed through unchanged; no concurrency handling is attached to it here.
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
        
        /// <summary>
        /// Long key of the plot; note that the chart settings entity below uses an int key instead.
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
        
        /// <summary>
        /// Starts empty, so a new plot reports zero charts rather than null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private global::System.Collections.ObjectModel.Collection<EntityViewChartParameters> _Charts = new global::System.Collections.ObjectModel.Collection<EntityViewChartParameters>();
        
        /// <summary>
        /// The setter swaps in a whole collection, possibly null; items added to the collection are
        /// not linked back to this plot through their Owner property.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Charts")]
        public global::System.Collections.ObjectModel.Collection<EntityViewChartParameters> Charts
        {
            get
            {
                return this._Charts;
            }
            set
            {
                this._Charts = value;
            }
        }
    }
    
    /// <summary>
    /// Addresses one EntityViewChartParameters by path and adds the Owner navigation back to its
    /// plot, so paths can be chained through both wrapper classes.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("EntityViewChartParametersSingle")]
    public class EntityViewChartParametersSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<EntityViewChartParameters>
    {
        /// <summary>
        /// Cache for the Owner query, created on the first read of Owner.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private EntityViewPlotSingle _Owner;
        /// <summary>
        /// Context plus path, with the base class default for composability.
        /// </summary>
        public EntityViewChartParametersSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        { }
        /// <summary>
        /// With isComposable false, the Owner getter throws instead of extending the path.
        /// </summary>
        public EntityViewChartParametersSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        { }
        /// <summary>
        /// Wraps an existing chart-parameters query with the same context and path.
        /// </summary>
        public EntityViewChartParametersSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<EntityViewChartParameters> query) : 
                base(query)
        { }
        
        /// <summary>
        /// Gives a single-entity query for the plot that owns this chart, built by adding the Owner
        /// segment to this query's path.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public EntityViewPlotSingle Owner
        {
            get
            {
                // Same guard as in EntityViewPlotSingle.Charts: no navigation from a
                // non-composable query.
                if ((this.IsComposable == false))
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                // For a chart query at Plots(5)/Charts(3), this builds a plot query at
                // Plots(5)/Charts(3)/Owner. The new query is made through the two-argument
                // constructor, so its own Charts can be navigated again, for example to
                // Plots(5)/Charts(3)/Owner/Charts.
                if ((this._Owner == null))
                {
                    this._Owner = new EntityViewPlotSingle(this.Context, this.GetPath("Owner"));
                }
                // The same EntityViewPlotSingle instance is returned on every later read.
                return this._Owner;
            }
        }
    }
    
    /// <summary>
    /// Settings for one series of a chart: the value axis as a property path plus its info object,
    /// the line and series kinds, an aggregate function, a color and a link to the owning plot.
    /// </summary>
    [global::Microsoft.OData.Client.KeyAttribute("Id")]
    [global::Microsoft.OData.Client.OriginalNameAttribute("EntityViewChartParameters")]
    public class EntityViewChartParameters : global::Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// The value axis string and the info object below are stored separately, with no code here
        /// keeping them in sync.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _ValueAxis;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.BL.PropertyPathInfo _ValueAxis_Info;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private ChartLineType _ChartLineType;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private SeriaType _SeriaType;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.BL.AggregateFunction _Aggregate;
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _Color;
        
        /// <summary>
        /// Unlike the other entities in this namespace, the key here is an int, so callers must not
        /// assume a long Id when handling chart parameters.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Id;
        
        /// <summary>
        /// Takes the three enum values and the int key, the non-nullable properties; ValueAxis,
        /// ValueAxis_Info, Color and Owner stay null. For example, ID 2 gives Id == 2 and Color ==
        /// null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static EntityViewChartParameters CreateEntityViewChartParameters(ChartLineType chartLineType, SeriaType seriaType, AlreDor.BL.ODataService.MiroLin.BL.AggregateFunction aggregate, int ID)
        {
            return new EntityViewChartParameters
            {
                ChartLineType = chartLineType,
                SeriaType = seriaType,
                Aggregate = aggregate,
                Id = ID
            };
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ValueAxis")]
        public string ValueAxis
        {
            get
            {
                return this._ValueAxis;
            }
            set
            {
                this._ValueAxis = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ValueAxis_Info")]
        public AlreDor.BL.ODataService.MiroLin.BL.PropertyPathInfo ValueAxis_Info
        {
            get
            {
                return this._ValueAxis_Info;
            }
            set
            {
                this._ValueAxis_Info = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("ChartLineType")]
        public ChartLineType ChartLineType
        {
            get
            {
                return this._ChartLineType;
            }
            set
            {
                this._ChartLineType = value;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("SeriaType")]
        public SeriaType SeriaType
        {
            get
            {
                return this._SeriaType;
            }
            set
            {
                this._SeriaType = value;
            }
        }
        
        /// <summary>
        /// Chosen separately from any aggregate on the column parameters; this class does not check
        /// the two against each other.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Aggregate")]
        public AlreDor.BL.ODataService.MiroLin.BL.AggregateFunction Aggregate
        {
            get
            {
                return this._Aggregate;
            }
            set
            {
                this._Aggregate = value;
            }
        }
        
        /// <summary>
        /// Any string is accepted as given, with no color format checks.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Color")]
        public string Color
        {
            get
            {
                return this._Color;
            }
            set
            {
                this._Color = value;
            }
        }
        
        /// <summary>
        /// Int key that matches KeyAttribute("Id") on this class.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Id")]
        public int Id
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
        
        /// <summary>
        /// Back reference to the plot, declared after the scalar properties; the position of the
        /// field has no effect on how the entity is serialized.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private EntityViewPlot _Owner;
        
        /// <summary>
        /// Stores only this side of the link; assigning Owner does not add this instance to the
        /// plot's Charts collection.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [global::Microsoft.OData.Client.OriginalNameAttribute("Owner")]
        public EntityViewPlot Owner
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
    }
    
    /// <summary>
    /// Addresses one EntityUnboundStructureField by path; apart from its three constructors it adds
    /// nothing, so it gives no navigation properties to extend the path further.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("EntityUnboundStructureFieldSingle")]
    public class EntityUnboundStructureFieldSingle : global::Microsoft.OData.Client.DataServiceQuerySingle<EntityUnboundStructureField>
    {
        /// <summary>
        /// Context and path of the single entity, with the default composability.
        /// </summary>
        public EntityUnboundStructureFieldSingle(global::Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        { }
        /// <summary>
        /// Takes an explicit composability flag; with no navigation getters in this class, the flag
        /// matters only to whatever base-class code reads IsComposable.
        /// </summary>
        public EntityUnboundStructureFieldSingle(global::Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        { }
        /// <summary>
        /// Wraps an existing single-entity query of the same element type.
        /// </summary>
        public EntityUnboundStructureFieldSingle(global::Microsoft.OData.Client.DataServiceQuerySingle<EntityUnboundStructureField> query) : 
                base(query)
        { }
    }
    #endregion
}

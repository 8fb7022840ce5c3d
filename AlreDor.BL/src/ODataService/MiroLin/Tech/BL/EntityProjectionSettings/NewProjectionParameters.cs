using System;
using System.CodeDom.Compiler;
using Microsoft.OData.Client;
using AlreDor.BL.ODataService.MiroLin.BL;

namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings
{
    [Key("Id")]
    [OriginalName("EntityFilterParameter")]
    public class EntityFilterParameter : BaseEntityType
    {
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private FilterOperator _Operator;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsNot;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _FilterPropertyValue;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _FilterColumnAliasForValue;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _PropertyType;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _InFilteringRow;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.System.Func_2OfObject_String _FilterPropertySetter;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsSetInMenu;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _FunctionalPredefined;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsInOrGroup;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _OrGroupNumber;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private bool _IsRequired;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _FieldExpressionName;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.System.Type _KendoFilterPropertyType;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private string _PropertyPath;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private int _Ver;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private long _Id;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private EntityFilterParameters _Owner;

        public EntityFilterParameter()
        {
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        public static EntityFilterParameter CreateEntityFilterParameter(FilterOperator @operator, bool isNot, bool inFilteringRow, bool isSetInMenu, bool functionalPredefined, bool isInOrGroup, int orGroupNumber, bool isRequired, int ver, long ID)
        {
            return new EntityFilterParameter
            {
                Operator = @operator,
                IsNot = isNot,
                InFilteringRow = inFilteringRow,
                IsSetInMenu = isSetInMenu,
                FunctionalPredefined = functionalPredefined,
                IsInOrGroup = isInOrGroup,
                OrGroupNumber = orGroupNumber,
                IsRequired = isRequired,
                Ver = ver,
                Id = ID,
            };
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [OriginalName("Operator")]
        public FilterOperator Operator
        {
            get { return _Operator; }
            set { _Operator = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [OriginalName("IsNot")]
        public bool IsNot
        {
            get { return _IsNot; }
            set { _IsNot = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [OriginalName("FilterPropertyValue")]
        public string FilterPropertyValue
        {
            get { return _FilterPropertyValue; }
            set { _FilterPropertyValue = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [OriginalName("FilterColumnAliasForValue")]
        public string FilterColumnAliasForValue
        {
            get { return _FilterColumnAliasForValue; }
            set { _FilterColumnAliasForValue = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [OriginalName("PropertyType")]
        public string PropertyType
        {
            get { return _PropertyType; }
            set { _PropertyType = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [OriginalName("InFilteringRow")]
        public bool InFilteringRow
        {
            get { return _InFilteringRow; }
            set { _InFilteringRow = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [OriginalName("FilterPropertySetter")]
        public AlreDor.BL.ODataService.System.Func_2OfObject_String FilterPropertySetter
        {
            get { return _FilterPropertySetter; }
            set { _FilterPropertySetter = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [OriginalName("IsSetInMenu")]
        public bool IsSetInMenu
        {
            get { return _IsSetInMenu; }
            set { _IsSetInMenu = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [OriginalName("FunctionalPredefined")]
        public bool FunctionalPredefined
        {
            get { return _FunctionalPredefined; }
            set { _FunctionalPredefined = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [OriginalName("IsInOrGroup")]
        public bool IsInOrGroup
        {
            get { return _IsInOrGroup; }
            set { _IsInOrGroup = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [OriginalName("OrGroupNumber")]
        public int OrGroupNumber
        {
            get { return _OrGroupNumber; }
            set { _OrGroupNumber = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [OriginalName("IsRequired")]
        public bool IsRequired
        {
            get { return _IsRequired; }
            set { _IsRequired = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [OriginalName("FieldExpressionName")]
        public string FieldExpressionName
        {
            get { return _FieldExpressionName; }
            set { _FieldExpressionName = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [OriginalName("KendoFilterPropertyType")]
        public AlreDor.BL.ODataService.System.Type KendoFilterPropertyType
        {
            get { return _KendoFilterPropertyType; }
            set { _KendoFilterPropertyType = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [OriginalName("PropertyPath")]
        public string PropertyPath
        {
            get { return _PropertyPath; }
            set { _PropertyPath = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [OriginalName("Ver")]
        public int Ver
        {
            get { return _Ver; }
            set { _Ver = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [OriginalName("Id")]
        public long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [OriginalName("Owner")]
        public EntityFilterParameters Owner
        {
            get { return _Owner; }
            set { _Owner = value; }
        }
    }


    [OriginalName("EntityViewParametersSingle")]
    public class EntityViewParametersSingle : DataServiceQuerySingle<EntityViewParameters>
    {
        private const string NotComposableMessage = "The previous function is not composable.";

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private DataServiceQuery<EntityViewColumnForSortParameter> _Sortings;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private DataServiceQuery<EntityViewColumnForXGroupParameter> _Groupings;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private DataServiceQuery<EntityViewAggregateGroupParameter> _GroupingAggregates;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private DataServiceQuery<EntityViewAggregateAllParameter> _Aggregates;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private DataServiceQuery<EntityViewDetailParameter> _Details;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private DetailConfigurationSingle _DetailConfiguration;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private DataServiceQuery<EntityViewColumnParameter> _Columns;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private EntityViewPlotSingle _Plot;
        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        private AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfileSingle _Profile;

        public EntityViewParametersSingle(DataServiceContext context, string path)
            : base(context, path)
        {
        }

        public EntityViewParametersSingle(DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }

        public EntityViewParametersSingle(DataServiceQuerySingle<EntityViewParameters> query)
            : base(query)
        {
        }

        private void EnsureComposable()
        {
            if (!IsComposable)
            {
                throw new NotSupportedException(NotComposableMessage);
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [OriginalName("Sortings")]
        public DataServiceQuery<EntityViewColumnForSortParameter> Sortings
        {
            get
            {
                EnsureComposable();
                return _Sortings ?? (_Sortings = Context.CreateQuery<EntityViewColumnForSortParameter>(GetPath("Sortings")));
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [OriginalName("Groupings")]
        public DataServiceQuery<EntityViewColumnForXGroupParameter> Groupings
        {
            get
            {
                EnsureComposable();
                return _Groupings ?? (_Groupings = Context.CreateQuery<EntityViewColumnForXGroupParameter>(GetPath("Groupings")));
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [OriginalName("GroupingAggregates")]
        public DataServiceQuery<EntityViewAggregateGroupParameter> GroupingAggregates
        {
            get
            {
                EnsureComposable();
                return _GroupingAggregates ?? (_GroupingAggregates = Context.CreateQuery<EntityViewAggregateGroupParameter>(GetPath("GroupingAggregates")));
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [OriginalName("Aggregates")]
        public DataServiceQuery<EntityViewAggregateAllParameter> Aggregates
        {
            get
            {
                EnsureComposable();
                return _Aggregates ?? (_Aggregates = Context.CreateQuery<EntityViewAggregateAllParameter>(GetPath("Aggregates")));
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [OriginalName("Details")]
        public DataServiceQuery<EntityViewDetailParameter> Details
        {
            get
            {
                EnsureComposable();
                return _Details ?? (_Details = Context.CreateQuery<EntityViewDetailParameter>(GetPath("Details")));
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [OriginalName("DetailConfiguration")]
        public DetailConfigurationSingle DetailConfiguration
        {
            get
            {
                EnsureComposable();
                return _DetailConfiguration ?? (_DetailConfiguration = new DetailConfigurationSingle(Context, GetPath("DetailConfiguration")));
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [OriginalName("Columns")]
        public DataServiceQuery<EntityViewColumnParameter> Columns
        {
            get
            {
                EnsureComposable();
                return _Columns ?? (_Columns = Context.CreateQuery<EntityViewColumnParameter>(GetPath("Columns")));
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [OriginalName("Plot")]
        public EntityViewPlotSingle Plot
        {
            get
            {
                EnsureComposable();
                return _Plot ?? (_Plot = new EntityViewPlotSingle(Context, GetPath("Plot")));
            }
        }

        [GeneratedCode("Microsoft.OData.Client.Design.T4", "7.5.0")]
        [OriginalName("Profile")]
        public AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfileSingle Profile
        {
            get
            {
                EnsureComposable();
                return _Profile ?? (_Profile = new AlreDor.BL.ODataService.MiroLin.Tech.BL.Users.UserProfileSingle(Context, GetPath("Profile")));
            }
        }
    }
}

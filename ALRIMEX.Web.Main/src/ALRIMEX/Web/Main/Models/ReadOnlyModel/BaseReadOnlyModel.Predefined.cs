using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModels;

namespace ALRIMEX.Web.Main.Models.ReadOnlyModel
{
    // часть, отвечающая за предопределённые виды и фильтры
    public partial class BaseReadOnlyModel<TEntity, TId>
    {
        /// <summary>Series types drawn on x/y value axes rather than on a category axis.</summary>
        private static readonly HashSet<SeriaType> _xyCharts = new HashSet<SeriaType>
        {
            SeriaType.Scatter, SeriaType.ScatterLine, SeriaType.PolarLine, SeriaType.PolarArea, SeriaType.PolarScatter
        };

        /// <summary>Display settings that apply to every column of a property type; a model adds its own per column.</summary>
        private static readonly Dictionary<Type, EntityViewColumnCustomDisplaySettings> _predefinedDisplaySettingsbyType =
            new Dictionary<Type, EntityViewColumnCustomDisplaySettings>();

        /// <summary>Show modes whose grid columns offer filters.</summary>
        private static readonly HashSet<GridShowMode> _filterableShowModes = new HashSet<GridShowMode>
        {
            GridShowMode.Grid, GridShowMode.Select, GridShowMode.MultiSelect
        };

        /// <summary>The configuration was passed with the request (grid key) and is not a saved one.</summary>
        public bool IsTempConfiguration { get; set; }

        /// <summary>Rows of a server-bound chart.</summary>
        public IEnumerable<dynamic> ChartData { get; set; } = Enumerable.Empty<dynamic>();

        /// <summary>A grouping the view shows no column for: the grid adds one for it.</summary>
        private bool IsEntityViewColumnForXGroupParameter(EntityViewColumnForXGroupParameter grouping) =>
            TaskConfigurationView.Columns.All(c => c.GetColumnName() != grouping.GetColumnName());

        /// <summary>The values as data attributes of a cell's link: data-name="value".</summary>
        protected static string GetParamsAsDataAttributes(object parameters) =>
            string.Join(" ", System.Web.Mvc.HtmlHelper.AnonymousObjectToHtmlAttributes(parameters)
                .Select(p => "data-" + p.Key + "=\"" + System.Web.HttpUtility.HtmlAttributeEncode(Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture)) + "\""));

        /// <summary>Calculated fields of the entity; none unless the model names its configuration.</summary>
        protected virtual ICalcFieldsConfig GetCalcFieldsConfigFactory() => null;

        /// <summary>The model's calculated fields (GetCalcFieldsConfigFactory), as the grid's other entities' columns look them up.</summary>
        public override ICalcFieldsConfig CalcFieldsCfgFactory => CalcFieldsConfig;

        /// <summary>Columns, sortings and groupings of the default view.</summary>
        protected virtual void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
        }

        protected virtual void FillPredefinedSettingsViewLookup(EntityViewParameters parametersView) => FillPredefinedSettingsView(parametersView);

        protected virtual void FillPredefinedSettingsViewPropertyGrid(EntityViewParameters parametersView) => FillPredefinedSettingsView(parametersView);

        protected virtual void FillPredefinedSettingsViewDetailGrid(EntityViewParameters parametersView) => FillPredefinedSettingsView(parametersView);

        /// <summary>Conditions of the default filter.</summary>
        protected virtual void FillPredefinedSettingsFilter(EntityFilterParameters parameters, EntityViewParameters viewParameters)
        {
        }

        protected virtual void FillPredefinedSettingsFilterLookup(EntityFilterParameters parameters, EntityViewParameters viewParameters) => FillPredefinedSettingsFilter(parameters, viewParameters);

        protected virtual void FillPredefinedSettingsFilterPropertyGrid(EntityFilterParameters parameters, EntityViewParameters viewParameters) => FillPredefinedSettingsFilter(parameters, viewParameters);

        /// <summary>Adds to the filter the conditions the request's additional rules (drill-down, search options) ask for.</summary>
        public virtual void FillAdditionalFiltersByExistingOne(EntityViewParameters guiParamsView, EntityFilterParameters filterParameters, string requestParams = null)
        {
        }

        /// <summary>
        /// The views defined in code for the entity, each a copy under its predefined id: callers add and
        /// remove columns on what they get.
        /// </summary>
        public virtual IEnumerable<EntityViewParameters> GetPredefinedViewsList()
        {
            var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;
            return EntityProjectionSettingsHelper.GetPredefinedViews(typeof(TEntity).GetBusinessModelType(), typeof(EntityViewParameters), EntityPathSuffix)
                .Select(v =>
                {
                    var view = mapper.Map<EntityViewParameters, EntityViewParameters>((EntityViewParameters)v.Structure);
                    view.Id = v.Id;
                    return view;
                })
                .ToList();
        }

        /// <summary>The filters defined in code for the entity that apply to this model, as copies.</summary>
        public virtual IEnumerable<EntityFilterParameters> GetPredefinedFiltersList()
        {
            var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;
            return EntityProjectionSettingsHelper.GetPredefinedFilters(typeof(TEntity).GetBusinessModelType(), typeof(EntityFilterParameters), EntityPathSuffix, GetType().Name)
                .Select(f => mapper.Map<EntityFilterParameters, EntityFilterParameters>((EntityFilterParameters)f))
                .ToList();
        }

        public virtual Dictionary<long, string> GetPredefinedViews() => GetPredefinedViewsList().ToDictionary(v => v.Id, v => v.Code);

        public Dictionary<long, string> GetPredefinedFilters() => GetPredefinedFiltersList().ToDictionary(f => f.Id, f => f.Code);
    }
}

/*
 * Holds what an entity's grid page needs: the grid model, its saved filters and layouts, related
 * links, user actions and the route values of each controller action the page calls. The
 * constructor reads the area and controller of the current request once and builds every route
 * from them. All routes therefore point to the controller that served the page and differ only in
 * the action name. The grid, the lists and the configuration parts are assigned after construction
 * by whoever builds the page, and IsFilterRequired reads GridModel, so it reports false until that
 * is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.TaskModel;

namespace ALRIMEX.Web.Main.Models.FilterGridModel
{
    /// <summary>
    /// The grid page of an entity: the grid, its saved filters and layouts, and the addresses of the
    /// controller actions the page calls to reload and configure it.
    /// </summary>
    public class FilterGridTaskModel
    {
        public FilterGridTaskModel(ControllerContext context, Type entityType, string gridInfoViewName)
        {
            // Both the area and the controller are read from this context, so it cannot be null.
            if (context == null) throw new ArgumentNullException(nameof(context));
            EntityType = entityType;
            GridInfoViewName = gridInfoViewName;
            // MVC keeps the area in DataTokens but the controller in route Values. For a
            // controller outside any area the area is null, and the routes carry that null.
            var area = context.RouteData.DataTokens["area"];
            var controller = context.RouteData.Values["controller"];
            // Each call creates a new dictionary, so no two routes share an instance, and changing
            // one leaves the others unchanged.
            RouteValueDictionary Route(string action) => new RouteValueDictionary { { "area", area }, { "controller", controller }, { "action", action } };

            // The first load and a plain reload both target _List. Every other route names its own
            // action.
            GridRoute = Route("_List");
            GridReloadRoute = Route("_List");
            GridReloadByFilterRoute = Route("ReloadGridByFilter");
            GridReloadByLayoutRoute = Route("ReloadGridByLayout");
            GridReloadByXEyeRoute = Route("ReloadGridByXEye");
            GridActionsReloadRoute = Route("ReloadGridActions");
            ReloadFiltersRoute = Route("UpdateFiltersList");
            ReloadLayoutsRoute = Route("UpdateLayoutsList");
            FilterConfigurationRoute = Route("FilterConfigurationTab");
            LayoutConfigurationRoute = Route("LayoutConfigurationTab");
            QuickFilterConfigurationRoute = Route("QuickFilterConfigurationTab");
            FilterExpressionRoute = Route("FilterExpressionString");
            ShadowCopiesRoute = Route("GetShadowCopies");
            // Despite the Path suffix, these two are route values built the same way as the
            // others.
            GetLookupValuesPath = Route("GetFilterLookupValuesList");
            GetDropDownTreeValuesPath = Route("GetFilterDropDownTreeValues");
        }

        public Type EntityType { get; }
        /// <summary>The partial that shows the information panel above the grid.</summary>
        public string GridInfoViewName { get; }

        /// <summary>
        /// While this is null, or its filter has no condition marked required, IsFilterRequired
        /// returns false.
        /// </summary>
        public BaseGridModel GridModel { get; set; }
        /// <summary>Set on the configuration page only: the filter and layout being edited.</summary>
        public GridConfigurationModel ConfigurationModel { get; set; }
        public GridFilterModel QFModel { get; set; }
        public IEnumerable<TaskConfigurationItem> FiltersList { get; set; }
        public IList<TaskConfigurationItem> LayoutsList { get; set; }
        public IEnumerable<LedgerRelatedLink> RelatedLinks { get; set; }
        public UserActionsModel UserActionsModel { get; set; }
        public string FilterExpressionString { get; set; }
        public string LayoutName { get; set; }
        public bool ShowGridInLayoutConfiguration { get; set; }

        public RouteValueDictionary GridRoute { get; }
        public RouteValueDictionary GridReloadRoute { get; }
        public RouteValueDictionary GridReloadByFilterRoute { get; }
        public RouteValueDictionary GridReloadByLayoutRoute { get; }
        public RouteValueDictionary GridReloadByXEyeRoute { get; }
        public RouteValueDictionary GridActionsReloadRoute { get; }
        public RouteValueDictionary ReloadFiltersRoute { get; }
        public RouteValueDictionary ReloadLayoutsRoute { get; }
        public RouteValueDictionary FilterConfigurationRoute { get; }
        public RouteValueDictionary LayoutConfigurationRoute { get; }
        public RouteValueDictionary QuickFilterConfigurationRoute { get; }
        public RouteValueDictionary FilterExpressionRoute { get; }
        public RouteValueDictionary ShadowCopiesRoute { get; }
        public RouteValueDictionary GetLookupValuesPath { get; }
        public RouteValueDictionary GetDropDownTreeValuesPath { get; }

        /// <summary>The grid shows nothing until the user fills the filter's required conditions.</summary>
        public bool IsFilterRequired() => GridModel?.GetParametersFilter()?.Filters.Any(f => f.IsRequired) == true;
    }
}

/*
 * Maps each URL that the base simple-grid ledger model asks for onto an action of one of three
 * controllers: the portlet controller for quick-filter, filter-list, reload, items and
 * filter-description requests, the structure controller for editing and creating structures, and
 * the filter controller for editing and creating filters. Every override builds its link the same
 * way, by passing ControllerTools.GetControllerActionLink a lambda that calls the target action.
 */
using BRADEREX.Reconciliation.BL.Data.Portlets;
using BRADEREX.Reconciliation.Web.Controllers.SimpleGridWidgets;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Models.SimpleGrid;
using System.Linq.Expressions;

namespace BRADEREX.Reconciliation.Web.Models.RecSummaryPortlet
{
    /// <summary>
    /// Holds no state, so each getter builds its link again on every call.
    /// </summary>
    public class RecSummaryPortletLedgerModel : BaseSimpleGridLedgerModel
    {
        public override string GetReloadQFUrl()
        {
            return ControllerTools.GetControllerActionLink<RecSummaryPortletController>(c => c._ReloadQF(default, default));
        }
        public override string GetReloadFiltersUrl()
        {
            return ControllerTools.GetControllerActionLink<RecSummaryPortletController>(c => c.UpdateFiltersList(default));
        }
        public override string GetReloadUrl()
        {
            // The reload and items lambdas pass five arguments each to match those action
            // signatures.
            return ControllerTools.GetControllerActionLink<RecSummaryPortletController>(c => c._Reload(default, default, default, default, default));
        }
        public override string GetItemsUrl()
        {
            return ControllerTools.GetControllerActionLink<RecSummaryPortletController>(c => c._Items(default, default, default, default, default));
        }
        public override string GetFilterDescriptionUrl()
        {
            return ControllerTools.GetControllerActionLink<RecSummaryPortletController>(c => c.GetFilterDescription(default, default));
        }
        public override string GetEditStructureUrl()
        {
            // The structure and filter links share one shape: Edit takes two arguments and Create
            // takes one.
            return ControllerTools.GetControllerActionLink<RecSummaryPortletStructureController>(c => c.Edit(0, null));
        }
        public override string GetCreateStructureUrl()
        {
            return ControllerTools.GetControllerActionLink<RecSummaryPortletStructureController>(c => c.Create(null));
        }
        public override string GetEditFilterUrl()
        {
            return ControllerTools.GetControllerActionLink<RecSummaryPortletFilterController>(c => c.Edit(0, null));
        }
        public override string GetCreateFilterUrl()
        {
            return ControllerTools.GetControllerActionLink<RecSummaryPortletFilterController>(c => c.Create(null));
        }
    }
}

/*
 * Supplies the URLs that the stats-by-date grid ledger uses to reload its quick filter, filter
 * list, data and items, and to fetch filter descriptions. Each link points to an action on
 * RcnStatsByDateController. Structure edit and create links go to
 * RcnStatsByDateStructureController.
 */
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Models.SimpleGrid;
using BRADEREX.Reconciliation.Web.Controllers;

namespace BRADEREX.Reconciliation.Web.Models.RcnStatsByDatePortlet
{
    public class RcnStatsByDateLedgerModel : BaseSimpleGridLedgerModel
    {
        /// <summary>
        /// Each lambda names the target action. The null and zero arguments are there only to match
        /// the action's signature.
        /// </summary>
        public override string GetReloadQFUrl() => ControllerTools.GetControllerActionLink<RcnStatsByDateController>(c => c._ReloadQF(null, null));
        public override string GetReloadFiltersUrl() => ControllerTools.GetControllerActionLink<RcnStatsByDateController>(c => c.UpdateFiltersList(0));
        public override string GetReloadUrl() => ControllerTools.GetControllerActionLink<RcnStatsByDateController>(c => c._Reload(null, null, null, 0, 0));
        public override string GetItemsUrl() => ControllerTools.GetControllerActionLink<RcnStatsByDateController>(c => c._Items(null, null, null, 0, 0));

        public override string GetFilterDescriptionUrl() => ControllerTools.GetControllerActionLink<RcnStatsByDateController>(c => c.GetFilterDescription(null, null));

        public override string GetEditStructureUrl()
             => ControllerTools.GetControllerActionLink<RcnStatsByDateStructureController>(c => c.Edit(0, null));

        public override string GetCreateStructureUrl()
             => ControllerTools.GetControllerActionLink<RcnStatsByDateStructureController>(c => c.Create(null));

        public override string GetEditFilterUrl()
        {
            // The filter edit and create links are task links keyed by the full type name of
            // RcnStatsByDateFilter, with "/" as the second argument.
            var type = typeof(global::BRADEREX.Reconciliation.BL.Data.Portlets.RcnStatsByDateFilter);
            return ControllerTools.GetEditTaskLink(type.FullName, "/");
        }

        public override string GetCreateFilterUrl()
        {
            var type = typeof(global::BRADEREX.Reconciliation.BL.Data.Portlets.RcnStatsByDateFilter);
            return ControllerTools.GetCreateTaskLink(type.FullName, "/");
        }
    }
}

/*
 * Supplies the simple-grid ledger for the import-status portlet with the URLs its client-side grid
 * calls. Each override builds a link from a controller action expression. Reload, item,
 * quick-filter, filter-list and filter-description links point to ImportStatusController, and
 * structure edit and create links point to ImportStatusPortletStructureController. Filter edit and
 * create links are instead generic task links keyed by the ImportStatusPortletFilter type's full
 * name.
 */
using BRADEREX.Administration.Web.Controllers;
using MiroLin.Tech.BL.Dashboards.ImportStatusPortlet;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Models.SimpleGrid;

namespace BRADEREX.Administration.Web.Models.ImportStatusPortlet
{
    public class ImportStatusPortletLedgerModel : BaseSimpleGridLedgerModel
    {
        public override string GetReloadQFUrl()
        {
            // The arguments inside the lambda only satisfy the action's signature so the
            // expression can name the action; the last argument passed to the link builder is
            // null.
            return ControllerTools.GetControllerActionLink<ImportStatusController>(c => c._ReloadQF(null, null), null);
        }

        public override string GetReloadFiltersUrl()
        {
            return ControllerTools.GetControllerActionLink<ImportStatusController>(c => c.UpdateFiltersList(0L), null);
        }

        public override string GetReloadUrl()
        {
            return ControllerTools.GetControllerActionLink<ImportStatusController>(c => c._Reload(null, null, null, 0, 0), null);
        }

        public override string GetItemsUrl()
        {
            return ControllerTools.GetControllerActionLink<ImportStatusController>(c => c._Items(null, null, null, 0, 0), null);
        }

        public override string GetFilterDescriptionUrl()
        {
            return ControllerTools.GetControllerActionLink<ImportStatusController>(c => c.GetFilterDescription(null, null), null);
        }

        public override string GetEditStructureUrl()
        {
            // Structure editing and creation use a separate controller from the grid data actions
            // above.
            return ControllerTools.GetControllerActionLink<ImportStatusPortletStructureController>(c => c.Edit(0L, null), null);
        }

        public override string GetCreateStructureUrl()
        {
            return ControllerTools.GetControllerActionLink<ImportStatusPortletStructureController>(c => c.Create(null), null);
        }

        public override string GetEditFilterUrl()
        {
            // Filter editing goes through a generic task link resolved from the entity type's full
            // name rather than a controller action, with "/" passed as the second argument.
            return ControllerTools.GetEditTaskLink(typeof(ImportStatusPortletFilter).FullName, "/", null);
        }

        public override string GetCreateFilterUrl()
        {
            return ControllerTools.GetCreateTaskLink(typeof(ImportStatusPortletFilter).FullName, "/", null);
        }
    }
}

/*
 * Supplies the URLs the heavy job portlet grid uses for reloading, fetching items, refreshing
 * filter lists and describing filters. Most are built from HeavyJobPortletController action
 * expressions through ControllerTools.GetControllerActionLink. Structure editing and creation link
 * to HeavyJobStructureController. The filter edit and create links are keyed by the
 * HeavyJobPortletFilter type name.
 */
namespace BRADEREX.Administration.Web.Models.HeavyJobPortlet
{
    using BRADEREX.Administration.Web.Controllers;
    using MiroLin.BL;
    using MiroLin.Tech.BL.BatchTasks;
    using MiroLin.Tech.BL.Dashboards.HeavyJobPortlet;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Web.Controllers.Tools;
    using ALRIMEX.Web.Main.Models.SimpleGrid;

    public class HeavyJobPortletLedgerModel : BaseSimpleGridLedgerModel
    {
        /// <summary>
        /// The link is derived from the lambda's target action, so renaming that controller action
        /// changes or breaks the URL.
        /// </summary>
        public override string GetReloadQFUrl() => ControllerTools.GetControllerActionLink<HeavyJobPortletController>(c => c._ReloadQF(null, null));

        public override string GetReloadFiltersUrl() => ControllerTools.GetControllerActionLink<HeavyJobPortletController>(c =>
            c.UpdateFiltersList(0L));

        public override string GetReloadUrl() => ControllerTools.GetControllerActionLink<HeavyJobPortletController>(c =>
            c._Reload(null, null, null, 0, 0));

        public override string GetItemsUrl() => ControllerTools.GetControllerActionLink<HeavyJobPortletController>(c =>
            c._Items(null, null, null, 0, 0));

        public override string GetFilterDescriptionUrl() => ControllerTools.GetControllerActionLink<HeavyJobPortletController>(c =>
            c.GetFilterDescription(null, null));

        public override string GetEditStructureUrl() => ControllerTools.GetControllerActionLink<HeavyJobStructureController>(c =>
            c.Edit(0L, null));

        public override string GetCreateStructureUrl() => ControllerTools.GetControllerActionLink<HeavyJobStructureController>(c =>
            c.Create(null));

        /// <summary>
        /// Keyed by the filter type's full name, so renaming or moving HeavyJobPortletFilter
        /// changes this link and the create link below.
        /// </summary>
        public override string GetEditFilterUrl() => ControllerTools.GetEditTaskLink(typeof(HeavyJobPortletFilter).FullName, "/", null);

        public override string GetCreateFilterUrl() => ControllerTools.GetCreateTaskLink(typeof(HeavyJobPortletFilter).FullName, "/", null);
    }
}

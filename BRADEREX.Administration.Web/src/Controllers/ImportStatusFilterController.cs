/*
 * Lets users edit the filter entity of the import-status portlet, using the generic edit
 * controller base with its index model, configured card model and rights type. For the edit card
 * it adds the base portlet filter script and an inline script that stores a link to the layout
 * list action in window.layoutListUrl. The entity loaded for editing is evicted through the
 * session helper before it is returned.
 */
using Castle.Core.Internal;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Dashboards.ImportStatusPortlet;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using System;
using System.Linq;
using System.Web.Mvc;
using MiroLin.BL.Localization;
using System.Text;
using BRADEREX.Administration.Web.Models.ImportStatusPortlet;
using MiroLin.Web;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.Widgets;

namespace BRADEREX.Administration.Web.Controllers
{
    /// <summary>
    /// Контроллер фильтра портлета мониторинга импорта
    /// </summary>
    [DisplayEntityName("EntityName_ImportStatusPortletFilter", typeof(SR))]
    public class ImportStatusFilterController : BaseEditController<ImportStatusPortletFilter, ImportStatusPortletFilter, Int64,
        ImportStatusPortletFilterIndexModel, ConfiguredCardModel<RcnResultStatsFilterVmConfigurator>, ImportStatusPortletRights>
    {
        public ImportStatusFilterController(Lazy<IBaseEditControllerHelper<ImportStatusPortletFilter, ImportStatusPortletFilter, Int64>> filterControllerHelper)
            : base(filterControllerHelper) { }

        protected override void InitializeScriptsForEdit()
        {
            // Base scripts are registered first, so the portlet-specific card script is added to
            // what the base put in ViewData.
            base.InitializeScriptsForEdit();
            JavascriptHelper.AddCardScript(ViewData, "basePortletFilterCard");

            StringBuilder sb = new StringBuilder();

            // The expression only names the target action for link generation. TrimEnd strips
            // every trailing slash, so a link ending in "/" is stored without it.
            var controllerActionLink = ControllerTools.GetControllerActionLink<ImportStatusController>(t => t.LayoutConfigurationList(0)).TrimEnd('/');
            // Builds the single statement window.layoutListUrl = '<link>', which the card script
            // reads.
            sb.Append("window.layoutListUrl = '").Append(controllerActionLink).Append('\'');

            JavascriptHelper.AddCustomCardScript(ViewData, "customFilterCardScripts", sb.ToString());
        }

        protected override object GetEntityForEdit(Int64 id)
        {
            // The cast expects the base to return an EntityWithExtenders; any other object throws
            // InvalidCastException. The wrapper itself, not its inner entity, is passed to Evict.
            var res = (EntityWithExtenders<ImportStatusPortletFilter, Int64>)base.GetEntityForEdit(id);
            (IocContainer.Get<ISessionHelper>()).Evict(res);
            return res;
        }
    }
}

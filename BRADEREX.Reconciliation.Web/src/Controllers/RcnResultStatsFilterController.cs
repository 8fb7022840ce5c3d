/*
 * Edits the saved statistics filter. For the edit card it adds the shared portlet filter script
 * and a custom script that sets window.layoutListUrl to the portlet controller's
 * LayoutConfigurationList action link. The entity loaded for editing is evicted from the session,
 * both as the wrapper and as the filter it carries.
 */
using System;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using BRADEREX.Reconciliation.Web.Models.RcnResultStatsPortlet;
using ALRIMEX.Web.Main.Controllers.EditController;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using MiroLin.Web;
using ALRIMEX.Web.Main.Controllers.Widgets;
using MiroLin.BL.Localization;

namespace BRADEREX.Reconciliation.Web.Controllers
{
    [DisplayEntityName("RcnResStatsFilter", typeof(BRADEREX.Reconciliation.BL.SR))]
    public class RcnResultStatsFilterController : BaseEditController<RcnResultStatsFilter, RcnResultStatsFilter, long, RcnResultStatsFilterIndexModel, ConfiguredCardModel<RcnResultStatsFilterVmConfigurator>, RcnResultStatsRights>
    {
        public RcnResultStatsFilterController(Lazy<IBaseEditControllerHelper<RcnResultStatsFilter,RcnResultStatsFilter, long>> filterControllerHelper)
            : base(filterControllerHelper)
        {
        }


        protected override void InitializeScriptsForEdit()
        {
            base.InitializeScriptsForEdit();

            JavascriptHelper.AddCardScript(ViewData, "basePortletFilterCard");
            var initScript = new StringBuilder();

            // The expression only picks the action to link to. Trailing "/" characters are trimmed
            // before the link is placed in the script.
            var link = ControllerTools.GetControllerActionLink<RcnResultStatsController>(t => t.LayoutConfigurationList(0)).TrimEnd("/");

            initScript.Append("window.layoutListUrl = '")
                    .Append(link)
                    .Append('\'');

            JavascriptHelper.AddCustomCardScript(ViewData, "rcnResStatsFilterCardScripts", initScript.ToString());
        }

        /// <summary>
        /// The cast needs the base result to be an EntityWithExtenders for this filter type, or it
        /// throws. Unlike the structure controllers, no collections are initialized before
        /// eviction.
        /// </summary>
        protected override object GetEntityForEdit(long id)
        {
            var result = (EntityWithExtenders<RcnResultStatsFilter, long>)base.GetEntityForEdit(id);
            IocContainer.Get<ISessionHelper>().Evict(result);
            IocContainer.Get<ISessionHelper>().Evict(result.Entity);
            return result;
        }
    }
}

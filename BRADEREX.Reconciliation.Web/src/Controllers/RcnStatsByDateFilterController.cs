/*
 * Edit controller for the date-based reconciliation statistics filter card. When edit scripts are
 * set up, it adds the shared portlet filter card script. It also adds a custom script that sets
 * window.layoutListUrl to the layout configuration list action of RcnStatsByDateController. When
 * loading an entity for edit, it takes the base result as an EntityWithExtenders wrapper and
 * evicts both the wrapper and its inner entity through the session helper before returning it.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Text;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.Web.Models;
using BRADEREX.Reconciliation.BL.Data.Portlets;
using ALRIMEX.Web.Main.Controllers.Widgets;

using System.Web.Mvc;
using BRADEREX.Reconciliation.Web.Controllers.ManualRcn;
using MiroLin.Web;
using ALRIMEX.Web.Main.Controllers.EditController;
using BRADEREX.Reconciliation.Web.Models.RcnStatsByDatePortlet;
using MiroLin.Web.Models.CardModel;

namespace BRADEREX.Reconciliation.Web.Controllers
{
    /// <summary>
    /// Display name comes from the "RcnStatsByDateFilter" resource key in the reconciliation BL SR
    /// class.
    /// </summary>
    [MiroLin.BL.Localization.DisplayEntityName("RcnStatsByDateFilter", typeof(BRADEREX.Reconciliation.BL.SR))]
    public class RcnStatsByDateFilterController :
        BaseEditController<RcnStatsByDateFilter, RcnStatsByDateFilter, long,
        RcnStatsByDateFilterIndexModel, ConfiguredCardModel<RcnStatsByDateFilterVmConfigurator>, RcnStatsByDateRights>
    {
        public RcnStatsByDateFilterController(Lazy<IBaseEditControllerHelper<RcnStatsByDateFilter, RcnStatsByDateFilter, long>> filterControllerHelper)
            : base(filterControllerHelper)
        {
        }

        protected override void InitializeScriptsForEdit()
        {
            // Base scripts are registered first; the card scripts below are added after them.
            base.InitializeScriptsForEdit();
            JavascriptHelper.AddCardScript(ViewData, "basePortletFilterCard");
            var scriptBuilder = new StringBuilder();

            // The action link is built with a placeholder id of 0, and a trailing slash is trimmed
            // from the resulting path.
            var layoutButtonCotrollerPath = ControllerTools.GetControllerActionLink<RcnStatsByDateController>(c => c.LayoutConfigurationList(0)).TrimEnd("/");
            scriptBuilder
                .Append("window.layoutListUrl = '")
                //  загрузка списка
                .Append(layoutButtonCotrollerPath)
                .Append('\'');
            // Registered under the name rcnResStatsFilterCardScripts, so the resulting script text
            // is exactly: window.layoutListUrl = '<path>'
            JavascriptHelper.AddCustomCardScript(ViewData, "rcnResStatsFilterCardScripts", scriptBuilder.ToString());
        }

        /// <summary>
        /// The base result must be an EntityWithExtenders of RcnStatsByDateFilter; any other type
        /// makes the cast throw InvalidCastException before anything is evicted.
        /// </summary>
        protected override object GetEntityForEdit(long id)
        {
            var res = (EntityWithExtenders<RcnStatsByDateFilter, long>)base.GetEntityForEdit(id);
            // The wrapper and then its Entity are each evicted, with a new ISessionHelper lookup
            // for each call.
            IocContainer.Get<ISessionHelper>().Evict(res);
            IocContainer.Get<ISessionHelper>().Evict(res.Entity);
            return res;
        }

       
    }
}

/*
 * Drives the edit card for the statistics-by-date portlet filter. On edit it registers the shared
 * portlet filter card script and a custom script that stores, in window.layoutListUrl, the link to
 * the portlet controller's LayoutConfigurationList action. GetEntityForEdit loads the filter
 * through the base class, then evicts both the returned wrapper and its inner entity from the
 * session before returning it.
 */
using System;
using System.Text;
using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;
using BRADEREX.Cash.Web.Models.CashRcnStatsByDatePortlet;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Controllers.EditController;
using SR = BRADEREX.Cash.BL.SR;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// Контроллер, создающий фильтр статистики распределения по <see cref="CashRcnStatsByDateFilter"/>
    /// </summary>
    [DisplayEntityName(nameof(BRADEREX.Cash.BL.SR.CashRcnStatsByDateFilter), typeof(BRADEREX.Cash.BL.SR))]
    public class CashRcnStatsByDateFilterController : BaseEditController
        <
            CashRcnStatsByDateFilter,
            CashRcnStatsByDateFilter, long,
            CashRcnStatsByDateFilterIndexModel,
            MiroLin.Web.Models.CardModel.ConfiguredCardModel<CashRcnStatsByDateFilterVmConfigurator>,
            CashRcnStatsByDatePortletRights
        >
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="CashRcnStatsByDateFilterController"/>
        /// </summary>
        /// <param name="filterControllerHelper">
        /// Помощник контроллера фильтра
        /// </param>
        public CashRcnStatsByDateFilterController(
            Lazy<IBaseEditControllerHelper<CashRcnStatsByDateFilter, CashRcnStatsByDateFilter, long>> filterControllerHelper)
            : base(filterControllerHelper)
        {
        }

        /// <inheritdoc />
        protected override void InitializeScriptsForEdit()
        {
            // The base edit scripts go in first; the filter card script and the custom init script
            // are added after them.
            base.InitializeScriptsForEdit();
            JavascriptHelper.AddCardScript(ViewData, "basePortletFilterCard");

            // The builder comes from a pool with an initial capacity of 512. GetStringAndRelease
            // returns it to the pool, so it must not be used after the AddCustomCardScript call.
            StringBuilder sbInitScriptListForLayout = PooledStringBuilder.Get(512);
            
            // The lambda only locates the LayoutConfigurationList action to build its link; it is
            // not invoked. A trailing '/' is trimmed from the result.
            var listUrl = ControllerTools.GetControllerActionLink<CashRcnStatsByDateController>(t => t.LayoutConfigurationList(0)).TrimEnd("/");
            // This produces the script text window.layoutListUrl = '<link>', setting a global the
            // card's client code can read.
            sbInitScriptListForLayout
                .Append("window.layoutListUrl = '")
                .Append(listUrl)
                .Append('\'');
            JavascriptHelper.AddCustomCardScript(
                ViewData,
                "cashRecResStatsFilterCardScripts",
                sbInitScriptListForLayout.GetStringAndRelease());
        }

        /// <inheritdoc />
        protected override object GetEntityForEdit(long id)
        {
            // Чтобы получить фоксированные настройки портлета фильтра необходимо сбросить сессию
            var result = (EntityWithExtenders<CashRcnStatsByDateFilter, long>)base.GetEntityForEdit(id);

            // The result wraps the entity, so the wrapper and its Entity are evicted separately.
            // After this the card works with objects the session no longer holds.
            ISessionHelper sessionHelper = IocContainer.Get<ISessionHelper>();
            sessionHelper.Evict(result);
            sessionHelper.Evict(result.Entity);

            return result;
        }
    }
}

/*
 * Edit controller for cash grid filter records. It adds the card scripts, stamps both new and
 * loaded records with the CashFlow path and the CASH_GRID suffix before they reach the card, and
 * clears the current user's menu cache and the task item cache after each create or edit. The
 * create and edit hooks load through the base controller and then pass the result through
 * FillEntityProjectionSettingsDefaults.
 */
using System;
using System.Linq;

using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models.Setup;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Controllers.Widgets;
using ALRIMEX.Web.Main.Localization;
using ALRIMEX.Web.Main.Models.TaskModel;
using System.Web.Mvc;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// Filter of the cash grid
    /// </summary>
    [DisplayEntityNameAttribute("CashGridFilter", typeof(BRADEREX.Cash.BL.SR))]
    [ControllerTaskCategoryAttribute(typeof(OtherSetupCategory), EntityUsage.None, false, null, "CASH_GRID", 41 )]
    [AuthorizeAttribute]
    public class CashGridFilterController : BaseEditController<CashGridFilter, CashGridFilter, long, CashGridFilterIndexModel, ConfiguredCardModel<CashGridFilterViewModelConfigurator>, BRADEREX.Cash.BL.Data.CashGridRights> 
    {
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="controllerHelper"></param>
        public CashGridFilterController(Lazy<IBaseEditControllerHelper<CashGridFilter, CashGridFilter,long>> controllerHelper) : base(controllerHelper) { }

        /// <summary>
        /// Besides the shared card script, this emits an inline script that sets
        /// window.layoutListUrl to the link of CashGridController.LayoutConfigurationList with
        /// argument 0, with the trailing "/" trimmed, for the client card code to read.
        /// </summary>
        protected override void InitializeScriptsForEdit() {
            base.InitializeScriptsForEdit();
            JavascriptHelper.AddCardScript(ViewData, "cashFilterCard");
            // The builder comes from a pool and is handed back by GetStringAndRelease, so it must
            // not be used after that call.
            var stringBuilder = PooledStringBuilder.Get();
            var listTaskLink = ControllerTools.GetControllerActionLink<CashGridController>(c => c.LayoutConfigurationList(0)).TrimEnd("/");
            stringBuilder.Append("window.layoutListUrl = '").Append(listTaskLink).Append('\'');
            JavascriptHelper.AddCustomCardScript(ViewData, "cashFilterCardScripts", stringBuilder.GetStringAndRelease());
        }

        /// <summary>
        /// Used by both create and edit, so a record gets the same path and suffix whichever way
        /// the card opens.
        /// </summary>
        private static EntityWithExtenders<CashGridFilter, long> FillEntityProjectionSettingsDefaults(EntityWithExtenders<CashGridFilter, long> entity) {
            return entity.SetPathAndSuffix(typeof(CashFlow), "CASH_GRID");
        }
       
        protected override object GetEntityForCreate() {
            return FillEntityProjectionSettingsDefaults((EntityWithExtenders<CashGridFilter, long>)base.GetEntityForCreate());
        }

        /// <summary>
        /// The wrapper and the wrapped entity are both evicted before the defaults are set on them.
        /// </summary>
        protected override object GetEntityForEdit(long id) {
            var entity = (EntityWithExtenders<CashGridFilter, long>)base.GetEntityForEdit(id);
            IocContainer.Get<ISessionHelper>().Evict(entity);
            IocContainer.Get<ISessionHelper>().Evict(entity.Entity);
            return FillEntityProjectionSettingsDefaults(entity);
        }

        /// <summary>
        /// The caches are cleared only after the base create returns, so a save that throws leaves
        /// them as they were.
        /// </summary>
        protected override void CreateEntity(EntityWithExtenders<CashGridFilter, long> entity) {
            base.CreateEntity(entity);
            MenuModel.ClearUserMenusCache(HttpContext.User.Identity.Name);
            CacheOfTaskItems.ClearUserTasks();
        }

        /// <summary>
        /// The caches are cleared the same way as in CreateEntity, after the base edit has run in
        /// its transaction.
        /// </summary>
        protected override void EditEntityInTransaction(long id, EntityWithExtenders<CashGridFilter, long> entityWithExtenders) { 
            base.EditEntityInTransaction(id, entityWithExtenders);
            MenuModel.ClearUserMenusCache(HttpContext.User.Identity.Name);
            CacheOfTaskItems.ClearUserTasks();
        }
    }
}

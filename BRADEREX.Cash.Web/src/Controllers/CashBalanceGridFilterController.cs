/*
 * Edit controller for balance grid filters. Create and edit both pass the entity through
 * FillEntityProjectionSettingsDefaults, which sets the view type to Balance and applies the
 * CashFlow path with the CASH_BALANCE_GRID suffix. For edit, the loaded wrapper and its inner
 * entity are evicted through the session helper before those defaults are written. The edit card
 * also receives the layout configuration list URL of CashBalanceGridController.
 */
using System;
using System.Linq;
using System.Text;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Helpers;
using BRADEREX.Cash.Web.Models.Balances;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.Cash.Web.Controllers
{
    [DisplayEntityName("BalanceAnalysisGridFilter", typeof (SR))]
    [ControllerTaskCategory(typeof (SetupAnalysisCategoryCash), EntityUsage.None)]
    public class CashBalanceGridFilterController :
        BaseEditController<CashGridFilter, CashGridFilter, long, CashBalanceGridFilterIndexModel,
            ConfiguredCardModel<CashBalanceGridFilterViewModelConfigurator>, CashGridRights>
    {
        public CashBalanceGridFilterController(
            Lazy<IBaseEditControllerHelper<CashGridFilter, CashGridFilter, long>> controllerHelper) : base(controllerHelper)
        {
        }

        protected override void InitializeScriptsForEdit()
        {
            base.InitializeScriptsForEdit();
            JavascriptHelper.AddCardScript(ViewData, "cashFilterCard");

            var layoutJs = new StringBuilder();
            // Built from an expression over LayoutConfigurationList. Any trailing slash is trimmed
            // before the URL is written into the script.
            var url = ControllerTools.GetControllerActionLink<CashBalanceGridController>(kr => kr.LayoutConfigurationList(0), null)
                                     .TrimEnd('/');

            // Yields window.layoutListUrl = '<url>' with no closing semicolon.
            layoutJs.Append("window.layoutListUrl = '").Append(url).Append('\'');

            JavascriptHelper.AddCustomCardScript(ViewData, "cashFilterCardScripts", layoutJs.ToString());
        }

        /// <summary>
        /// ViewType is overwritten on every call, so an edited filter is always returned with
        /// Balance, whatever value it was loaded with.
        /// </summary>
        private static EntityWithExtenders<CashGridFilter, long> FillEntityProjectionSettingsDefaults(
            EntityWithExtenders<CashGridFilter, long> entity)
        {
            entity.Entity.ViewType = CashViewType.Balance; //default filter type
            return entity.SetPathAndSuffix(typeof (CashFlow), "CASH_BALANCE_GRID");
        }

        protected override object GetEntityForCreate()
        {
            // The cast assumes the base returns EntityWithExtenders<CashGridFilter, long>; any
            // other type raises InvalidCastException.
            return FillEntityProjectionSettingsDefaults((EntityWithExtenders<CashGridFilter, long>) base.GetEntityForCreate());
        }

        protected override object GetEntityForEdit(long id)
        {
            var entity = (EntityWithExtenders<CashGridFilter, long>) base.GetEntityForEdit(id);
            // Both the wrapper and the inner entity go to Evict, and this happens before
            // FillEntityProjectionSettingsDefaults changes ViewType.
            IocContainer.Get<ISessionHelper>()
                .Evict(entity);
            IocContainer.Get<ISessionHelper>()
                .Evict(entity.Entity);
            return FillEntityProjectionSettingsDefaults(entity);
        }
    }
}

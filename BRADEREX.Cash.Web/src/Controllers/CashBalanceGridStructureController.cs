/*
 * Edit controller for balance grid structures, sharing CashGridRights and the CashFlow path with
 * the CASH_BALANCE_GRID suffix with the filter controller. Create and edit both apply that path
 * through FillEntityProjectionSettingsDefaults. Edit evicts the loaded wrapper first. Unlike the
 * filter controller, no view type is set.
 */
using System;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models;
using BRADEREX.Cash.Web.Models.Balances;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.Cash.Web.Controllers
{
    [DisplayEntityName("BalanceAnalysisGridStructure", typeof (SR))]
    [ControllerTaskCategory(typeof (SetupAnalysisCategoryCash), EntityUsage.None, order: 2)]
    public class CashBalanceGridStructureController :
        BaseEditController<CashGridStructure, CashGridStructureVM, long, CashBalanceGridStructureIndexModel,
            ConfiguredCardModel<CashBalanceGridStructureViewModelConfigurator>, CashGridRights>
    {
        public CashBalanceGridStructureController(
            Lazy<IBaseEditControllerHelper<CashGridStructure, CashGridStructureVM, long>> controllerHelper) :
            base(controllerHelper)
        {
        }

        protected override void InitializeScriptsForEdit()
        {
            base.InitializeScriptsForEdit();
            // Only the cashStructCard script is added, with no extra inline script.
            JavascriptHelper.AddCardScript(ViewData, "cashStructCard");
        }

        private static EntityWithExtenders<CashGridStructureVM, long> FillEntityProjectionSettingsDefaults(
            EntityWithExtenders<CashGridStructureVM, long> entity)
        {
            // The path type and suffix match the ones used by CashBalanceGridFilterController.
            return entity.SetPathAndSuffix(typeof (CashFlow), "CASH_BALANCE_GRID");
        }

        protected override object GetEntityForCreate()
        {
            return FillEntityProjectionSettingsDefaults ((EntityWithExtenders<CashGridStructureVM, long>) base.GetEntityForCreate());
        }

        protected override object GetEntityForEdit(long id)
        {
            // The cast assumes the base returns EntityWithExtenders<CashGridStructureVM, long>;
            // any other type raises InvalidCastException.
            var entity = (EntityWithExtenders<CashGridStructureVM, long>) base.GetEntityForEdit(id);
            // Only the wrapper is passed to Evict here, whereas the filter controller also evicts
            // the inner entity.
            IocContainer.Get<ISessionHelper>()
                .Evict(entity);
            return FillEntityProjectionSettingsDefaults(entity);
        }
    }
}

/*
 * Abstract base for the cash flow grids of the manual reconciliation screens. Both entity types
 * are fixed to CashFlow, and subclasses supply the index model and the statement type. It mirrors
 * the bank transaction base, except that the posted filter model goes to ReConfigureGridBFilter of
 * the shared statement helper for TBnkFlowBaseStatement before the base reload runs.
 */
using System;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.Web.Helpers;
using BRADEREX.Cash.Web.Models;
using BRADEREX.Cash.Web.Models.CashFlowModels;
using BRADEREX.Cash.Web.Models.ManualReconciliation;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Logging;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.ManualReconciliation;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using ALRIMEX.Web.Main.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.RecEngine.Helpers;

namespace BRADEREX.Cash.Web.Controllers.ManualRcn
{
    public abstract class BaseRcnCashFlowStatementController<TIndexModel, TBnkFlowBaseStatement> : BaseCashFlowController<CashFlow, CashFlow, TIndexModel>
          where TIndexModel : CashFlowIndexModel<CashFlow>
          where TBnkFlowBaseStatement : BnkFlowBaseStatement

    {
        protected BaseRcnCashFlowStatementController(Lazy<IBaseEditControllerHelper<CashFlow, CashFlow, long>> controllerHelper)
            : base(controllerHelper)
        {
        }

        /// <summary>
        /// Always true for every derived cash flow grid, matching the bank transaction side.
        /// </summary>
        protected override bool StartTaskInFilterMode()
        {
            return true;
        }

        [HttpPost]
        [ActionTypeActivityLog(ActionType.Read)]
        public override ActionResult ReloadGridByFilter(GridFilterModel filterModel, string viewId, string filterId)
        {
            // The edits reach the reload only because this same filterModel instance is passed on
            // to base. Calling base first would reload with the unadjusted filters.
            IocContainer.Get<IReconciliationSharedStatementHelper<TBnkFlowBaseStatement, long>>().ReConfigureGridBFilter(filterModel);
            return base.ReloadGridByFilter(filterModel, viewId, filterId);
        }
    }
}

/*
 * Base for the bank statement grid inside a reconciliation screen: the grid opens in filter mode,
 * and each filtered reload first lets the shared statement helper for the paired statement type
 * reconfigure the grid A filter.
 */
using System.Web.Mvc;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Helpers;
using BRADEREX.Reconciliation.Web.Models;
using MiroLin.BL;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.RecEngine.Helpers;
using MiroLin.Web.Logging;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;

namespace BRADEREX.Reconciliation.Web.Controllers.ManualRcn
{
    public abstract class
        BaseRcnBnkStatementController<TIndexModel, TBnkGLBaseStatement> : BaseBnkStatementController<BnkStatement, BnkStatement, TIndexModel> where TIndexModel:BnkStatementIndexModelBase<BnkStatement> where TBnkGLBaseStatement:BnkGLBaseStatement
    {
        protected BaseRcnBnkStatementController(System.Lazy<IBaseEditControllerHelper<BnkStatement, BnkStatement, long>> controllerHelper) : base(controllerHelper)
        {
        }

        protected override bool StartTaskInFilterMode()
        {
            return true;
        }

        [HttpPost, ActionTypeActivityLog(ActionType.GridFiltering)]
        public override ActionResult ReloadGridByFilter(GridFilterModel filterModel, string viewId, string filterId)
        {
            // The helper is resolved for TBnkGLBaseStatement, the only use of that type parameter;
            // nothing is taken from the call, so the base reload works on whatever it changed on
            // filterModel.
            IocContainer.Get<IReconciliationSharedStatementHelper<TBnkGLBaseStatement, long>>().ReConfigureGridAFilter(filterModel);
            return base.ReloadGridByFilter(filterModel, viewId, filterId);
        }
    }
}

/*
 * Abstract base for the bank transaction grids inside the manual reconciliation screens. Both
 * entity types are fixed to BankTransaction, and subclasses supply the index model and the
 * statement type. On each filter reload, the posted filter model first goes to the shared
 * statement helper registered for TBnkFlowBaseStatement, which edits it through
 * ReConfigureGridAFilter. Only then does the base reload run, using that edited model.
 */
using System;
using System.Web.Mvc;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.Web.Helpers;
using BRADEREX.Cash.Web.Models;
using BRADEREX.Cash.Web.Models.ManualReconciliation;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Logging;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using ALRIMEX.Web.Main.Models.ManualReconciliation;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using ALRIMEX.Web.Main.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.RecEngine.Helpers;

namespace BRADEREX.Cash.Web.Controllers.ManualRcn
{
    public abstract class BaseRcnBankTransactionController<TIndexModel, TBnkFlowBaseStatement> : BaseBankTransactionController<BankTransaction, BankTransaction, TIndexModel>
        where TIndexModel : BankTransactionIndexModelBase<BankTransaction>
        where TBnkFlowBaseStatement : BnkFlowBaseStatement
    {
        protected BaseRcnBankTransactionController(Lazy<IBaseEditControllerHelper<BankTransaction, BankTransaction, long>> controllerHelper) : base(controllerHelper)
        {
        }

        /// <summary>
        /// Always returns true, so every derived bank transaction grid starts in the base class's
        /// filter mode whatever its statement type.
        /// </summary>
        protected override bool StartTaskInFilterMode()
        {
            return true;
        }

        [HttpPost]
        [ActionTypeActivityLog(ActionType.Read)]
        public override ActionResult ReloadGridByFilter(GridFilterModel filterModel, string viewId, string filterId)
        {
            // The helper is resolved from the container by statement type and changes filterModel
            // in place. It must run before the base call, which reads the same object; reversed,
            // the grid would reload with unedited filters.
            IocContainer.Get<IReconciliationSharedStatementHelper<TBnkFlowBaseStatement, long>>().ReConfigureGridAFilter(filterModel);
            return base.ReloadGridByFilter(filterModel, viewId, filterId);
        }
    }
}

/*
 * Top-level controller for the ManualRcn task. It wires the Mnl bank transaction and cash flow
 * controllers, ManualRcnBnkFlowResultController and CashManualRcnInfoModel into the generic manual
 * reconciliation base. On top of the base it adds the sharedStorage grid script, a three-part
 * header description, and a grid filter rule that removes items using the Null operator.
 * IndexByFilters appends an optional account filter to the posted filter model and then calls
 * Index with it.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.Web.Helpers;
using BRADEREX.Cash.Web.Models;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Logging;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using ALRIMEX.Web.Main.Models.ManualReconciliation;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.Cash.Web.Models.ManualReconciliation;
using System.Linq;
using ALRIMEX.Web.Main.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.RecEngine.Helpers;
using BRADEREX.Cash.BL.Setup.CopySchemeConfig;

namespace BRADEREX.Cash.Web.Controllers.ManualRcn
{
    [ControllerTaskCategory(typeof(ManagementCategoryCash), EntityUsage.None, order: 20)]
    [Authorize]
    [DisplayEntityName("ManualRcn", typeof(SR))]
    public class ManualRcnController : BaseManualRcnController<ManualRcnBnkFlowStatement, ManualRcnBnkFlowStatementIndexModel, MnlRcnBankTransactionController,
        MnlRcnBankTransactionIndexModel, MnlRcnCashFlowController, MnlRcnCashFlowIndexModel, ManualRcnBnkFlowResultController, CashManualRcnInfoModel>
    {
        /// <summary>
        /// The parameters arrive in a different order from the base constructor and are reordered
        /// in the base call. A new dependency must be placed correctly in both lists.
        /// </summary>
        public ManualRcnController(Lazy<IBaseGridControllerHelper<ManualRcnBnkFlowStatement, long>> gridControllerHelper, ICashRcnResultBaseRepository rcnResultRepo,
            Lazy<ICopySchemeRepository> copySchemeRepo, Lazy<CashReconciliationApprovalMessageSettings> reconciliationApprovalMessage, Lazy<CashChangePreRecApprovalMessageSettings> changePreRecApprovalMessageSettings,
            ICommentRepository commentRepo, IReconciliationSharedStatementHelper<ManualRcnBnkFlowStatement, long> sharedStatementHelper)
            : base(gridControllerHelper, rcnResultRepo, commentRepo, sharedStatementHelper, reconciliationApprovalMessage, changePreRecApprovalMessageSettings, copySchemeRepo)
        {
        }

        protected override void InitializeScriptsForIndex()
        {
            // Base scripts are registered first, and the sharedStorage grid script is added after
            // them.
            base.InitializeScriptsForIndex();
            JavascriptHelper.AddGridScript(ViewData, "sharedStorage");
        }

        protected override string GetDescription(CashManualRcnInfoModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            // Each part is "label: value", joined with " | ". For example, account code ACC1,
            // create date string D and first limit 100 give "<Account>: ACC1 | <RcnCreDate>: D |
            // <DiscrepancyLimit>: 100". Only the first Discrepancy entry is shown, and an empty
            // collection leaves that part as the label and colon alone.
            var description = new List<string>
            {
                $"{BRADEREX.Cash.BL.SR.Account}: {model.AccountCode}",
                $"{SR.RcnCreDate}: {model.CreateDateTimeStr}",
                $"{BRADEREX.Cash.BL.SR.DiscrepancyLimit}: {model.Discrepancy.FirstOrDefault()?.DiscrLimitStr}",

            };

            return String.Join(" | ", description);
        }

        protected override string GetGridInfoViewName()
        {
            return "_ManualRcnGridInfo";
        }

        protected override IList<ConfigurationFilterItem> GetFiltersForGrid(IList<ConfigurationFilterItem> filterList)
        {
            // A null list yields null rather than an empty list.
            if (filterList == null)
            {
                return null;
            }
            // An item is kept only if none of its inner conditions uses FilterOperator.Null. An
            // item with an empty FilterList survives, since All is true on an empty sequence. For
            // example, conditions [Equal, Null] drop the item, while [Equal] keeps it.
            return filterList.Where(f => f.FilterList.All(fl => fl.Operator != FilterOperator.Null)).ToList();
        }

        [ActionTypeActivityLog(ActionType.Read)]
        public ActionResult IndexByFilters(string accountId, GridFilterModel filterModel = null)
        {
            // Although the signature defaults filterModel to null, a null value throws here, so
            // every caller must post one.
            if (filterModel == null)
            {
                throw new ArgumentNullException("filterModel");
            }

            // Property path to the statement's Account.Id, used as the target of the account
            // filter.
            PropertyPathInfo accId = PropertyPathInfo.New<ManualRcnBnkFlowStatement>(prop => prop.Account.Id);
            // Filters may arrive null; creating the list keeps the Add below from throwing.
            if (filterModel.Filters == null)
            {
                filterModel.Filters = new List<ConfigurationFilterItem>();
            }

            // A null or empty accountId adds nothing, and the posted filters are used unchanged.
            // Otherwise an Equal filter on Account.Id is appended beside any existing ones; for
            // example, accountId "42" adds Account.Id equal to 42.
            if (!string.IsNullOrEmpty(accountId))
            {
                var fil = GridControllerHelper.GetIndexFilterParameter(accountId, accId, FilterOperator.Equal.ToStringEnum());
                filterModel.Filters.Add(fil);
            }

            // The first two Index arguments are passed as null; the edited filterModel carries any
            // account filter into Index.
            return Index(null, null, filterModel: filterModel);
        }
    }
}

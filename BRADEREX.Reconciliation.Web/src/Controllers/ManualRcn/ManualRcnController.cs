/*
 * Main manual reconciliation page over ManualRcnBnkGlStatement. It combines the manual bank and GL
 * statement sub-controllers with the result controller. It describes the current selection as
 * account, GL accounts, reconciliation date and discrepancy limit, drops grid filter items that
 * contain a NotNull condition, and adds the sharedStorage script to the index page. IndexByFilters
 * turns an account id and a date from the request into grid filters and then renders Index with
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Helpers;
using BRADEREX.Reconciliation.Web.Models;
using BRADEREX.Reconciliation.Web.Models.ManualReconciliation;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.RecEngine.Helpers;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Logging;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Reconciliation.Web.Controllers.ManualRcn
{
    [ControllerTaskCategory(typeof(ManagementCategoryRec), EntityUsage.None, true, null, "*", 20)]
    [System.Web.Mvc.Authorize]
    [DisplayEntityName("ManualRcn", typeof(SR))]
    [PrincipalEntityController]
    public sealed class ManualRcnController : BaseManualRcnController<
            ManualRcnBnkGlStatement,
            BnkGLBaseStatementIndexModel,
            MnlRcnBnkStatementController,
            MnlRcnBnkStatementIndexModel,
            MnlRcnGlStatementController,
            MnlRcnGlStatementIndexModel,
            RcnBnkGlResultController,
            ManualRcnInfoModel
        >
    {
        #region Constructors

        public ManualRcnController(
            Lazy<IBaseGridControllerHelper<ManualRcnBnkGlStatement, long>> gridControllerHelper,
            IRcnRcnResultBaseRepository rcnResultRepo,
            ICommentRepository commentRepo,
            IReconciliationSharedStatementHelper<ManualRcnBnkGlStatement, long> sharedStatementHelper,
            ReconciliationApprovalMessageSettings reconciliationApprovalMessage,
            ChangePreRecApprovalMessageSettings changePreRecApprovalMessageSettings)
            : base(gridControllerHelper, rcnResultRepo, commentRepo, sharedStatementHelper, reconciliationApprovalMessage, changePreRecApprovalMessageSettings)
        {

        }
        #endregion

        protected override string GetGridInfoViewName()
        {
            return "_ManualRcnGridInfo";
        }

        /// <summary>
        /// Returns false here, while EntrySearchController returns true for the same setting.
        /// </summary>
        protected override bool ShowPopupWithRcnDate => false;

        /// <summary>
        /// A null model throws. The four parts are each written as label, ": " and value, then
        /// joined with " | ".
        /// </summary>
        protected override string GetDescription(ManualRcnInfoModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }
            // Example: account code A1, GL codes G1,G2, a date string D and a limit string L give
            // "Account: A1 | GlAccounts: G1,G2 | RcnDate: D | DiscrepancyLimitShort: L", with
            // localized labels. Account and DiscrepancyLimitShort are taken from the BL resource
            // class by full name.
            var list = new List<string>
            {
                BRADEREX.Reconciliation.BL.SR.Account + ": " + model.AccountCode,
                SR.GlAccounts + ": " + model.GlAccountCodes,
                SR.RcnDate + ": " + model.ReconciliationDateStr,
                BRADEREX.Reconciliation.BL.SR.DiscrepancyLimitShort + ": " + model.Discrepancy.FirstOrDefault()?.DiscrLimitStr
            };
            return string.Join(" | ", list);
        }
        /// <summary>
        /// A null list returns null rather than an empty list.
        /// </summary>
        protected override IList<ConfigurationFilterItem> GetFiltersForGrid(IList<ConfigurationFilterItem> filterList)
        {
            if (filterList == null)
            {
                return null;
            }
            // An item is kept only when none of its conditions uses NotNull. An item with an empty
            // FilterList is kept, because All is true for an empty sequence. A NotNull completion
            // condition like the one IndexByFilters builds would also be removed if that list
            // reached this method.
            return filterList.Where(f => f.FilterList.All(fl => fl.Operator != FilterOperator.NotNull)).ToList();
        }

        protected override void InitializeScriptsForIndex()
        {
            base.InitializeScriptsForIndex();
            // Runs after the base scripts, adding the sharedStorage grid script to the current
            // ViewData.
            JavascriptHelper.AddGridScript(ViewData, "sharedStorage");
        }

        /// <summary>
        /// Logged as a Search activity and run in a read-only context.
        /// </summary>
        [ActionTypeActivityLog(MiroLin.Tech.BL.Logging.UserActivity.ActionType.Search)]
        [ReadOnlyContext]
        public ActionResult IndexByFilters(string accountId, string recDateTime, GridFilterModel filterModel = null)
        {
            // The parameter defaults to null, but a null filter model throws, so callers must
            // always supply one.
            if (filterModel == null)
            {
                throw new ArgumentNullException(nameof(filterModel));
            }
            // The three field paths are built from property expressions, so they follow renames of
            // Account.Id, TrnDate and Results.Result.ReconciliationDate.
            var accountFieldName = PropertyPathInfo.New<ManualRcnBnkGlStatement>(prop => prop.Account.Id);
            var rcnDateFieldName = PropertyPathInfo.New<ManualRcnBnkGlStatement>(prop => prop.TrnDate);
            var rcnCompletionFieldName = PropertyPathInfo.New<ManualRcnBnkGlStatement>(t => t.Results.Result.ReconciliationDate);
            // New conditions are appended to any filters already posted. A missing list is created
            // first so the Add calls below cannot fail.
            if (filterModel.Filters == null)
            {
                filterModel.Filters = new List<ConfigurationFilterItem>();
            }
            // The account condition is an Equal match and is added only for a non-empty accountId.
            if (!string.IsNullOrEmpty(accountId))
            {
                var accountParam = GridControllerHelper.GetIndexFilterParameter(accountId, accountFieldName, FilterOperator.Equal.ToStringEnum());
                filterModel.Filters.Add(accountParam);
            }

            DateTime resultDateTime;
            // When recDateTime is missing or cannot be parsed, Index is shown with only the posted
            // filters and the optional account condition. TryParse reads the string in the current
            // culture.
            if (!DateTime.TryParse(recDateTime, out resultDateTime))
            {
                return Index(null, null, filterModel: filterModel);
            }
            // The parsed date is rewritten with the shared C# date format, and that string becomes
            // the value of both date conditions.
            var date = resultDateTime.ToString(BaseLocalizationHelper.CSharpDateFormat);
            var dateParam = GridControllerHelper.GetIndexFilterParameter(date, rcnDateFieldName, FilterOperator.GreaterThanOrEqual.ToStringEnum());
            // Example: accountId "5" plus a parseable recDateTime gives three added conditions:
            // Account.Id Equal 5, TrnDate GreaterThanOrEqual the formatted date, and
            // Results.Result.ReconciliationDate NotNull. The last one also carries the date string
            // as its value.
            var completionParam = GridControllerHelper.GetIndexFilterParameter(date, rcnCompletionFieldName, FilterOperator.NotNull.ToStringEnum());
            filterModel.Filters.Add(dateParam);
            filterModel.Filters.Add(completionParam);
            return Index(null, null, filterModel: filterModel);
        }
    }
}

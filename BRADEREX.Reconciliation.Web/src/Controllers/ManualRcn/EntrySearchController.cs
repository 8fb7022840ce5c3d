/*
 * Entry search page of manual reconciliation. It combines the ESBnkGlStatement grid with the
 * entry-search bank and GL statement sub-controllers and a result controller. On top of the shared
 * base it adds an unreconcile action, offered as a toolbar button, that undoes reconciliation for
 * the selected bank-side and GL-side entries and answers with a JSON status. The grid description
 * shows only the reconciliation date, and grid filters pass through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Helpers;
using BRADEREX.Reconciliation.Web.Models;
using BRADEREX.Reconciliation.Web.Models.ManualReconciliation;
using Newtonsoft.Json.Converters;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.RecEngine.Helpers;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;

namespace BRADEREX.Reconciliation.Web.Controllers.ManualRcn
{
    [ControllerTaskCategory(typeof(ManagementCategoryRec), EntityUsage.None, true, null, "*", 21)]
    [System.Web.Mvc.Authorize]
    [DisplayEntityName("EntrySearch", typeof(SR))]
    public class EntrySearchController : BaseManualRcnController<
        ESBnkGlStatement,
        BnkGLBaseStatement4EntrySearchIndexModel,
        EsBnkStatementController,
        EsBnkStatementIndexModel,
        EsGlStatementController,
        EsGlStatementIndexModel,
        EsRcnBnkGlResultController,
        EsInfoModel
    >
    {
        #region Constructors

        public EntrySearchController(
            Lazy<IBaseGridControllerHelper<ESBnkGlStatement, long>> gridControllerHelper,
            IRcnRcnResultBaseRepository rcnResultRepo,
            ICommentRepository commentRepo,
            IReconciliationSharedStatementHelper<ESBnkGlStatement, long> sharedStatementHelper,
            ReconciliationApprovalMessageSettings reconciliationApprovalMessage,
            ChangePreRecApprovalMessageSettings changePreRecApprovalMessageSettings)
            : base(gridControllerHelper, rcnResultRepo, commentRepo, sharedStatementHelper, reconciliationApprovalMessage, changePreRecApprovalMessageSettings)
        {

        }
        #endregion
        protected override string GetGridInfoViewName()
        {
            return "_EsGridInfo";
        }
        /// <summary>
        /// Returns true here, while ManualRcnController returns false for the same setting.
        /// </summary>
        protected override bool ShowPopupWithRcnDate => true;

        /// <summary>
        /// A null model throws. The list holds one element, so the result is just the localized
        /// date label, ": " and the date string, with no " | " separator; the list form keeps the
        /// same shape as ManualRcnController's longer description.
        /// </summary>
        protected  override string GetDescription(EsInfoModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }
            var list = new List<string>
            {
                SR.RcnDate + ": " + model.ReconciliationDateStr
            };
            return string.Join(" | ", list);
        }

        [HttpPost, DisplayEntityName("UnreconcileStatements", typeof(SR))]
        public ActionResult UnreconcileStatements(IdVerPair<long>[] aStatements, IdVerPair<long>[] bStatements)
        {
            // The lambda's JSON string is passed through DoActionWithJsonStatus, and whatever it
            // returns is sent as the response body.
            string result = DoActionWithJsonStatus(() =>
            {
                string resMsg;
                bool bResult;
                // The unreconcile call runs inside the UnRec operation context, which the using
                // block disposes even when the call throws.
                using (IocContainer.Get<IOprnContext>().AddContext(ReconciliationContext.UnRec))
                {
                    // A null array on either side becomes an empty array, so a request that sends
                    // entries for only one side still reaches the repository.
                    bResult = RcnResultRepo.UnreconcileByEntries(aStatements ?? Array.Empty<IdVerPair<long>>(), bStatements ?? Array.Empty<IdVerPair<long>>(), out resMsg);
                }

                // On failure the repository's message is used if present, otherwise the localized
                // error text. StringEnumConverter writes any enum values as names.
                if (!bResult)
                {
                    return JSON.SerializeObject(new { result = "failed", message = resMsg ?? SR.ManualUnRcnErrMsg }, new StringEnumConverter());
                }

                return JSON.SerializeObject(new { result = "succeed", message = resMsg ?? SR.ManualUnRcnResMsg }, new StringEnumConverter());
            });
            return Content(result, "application/json");
        }

        protected override void FillActions(UserActionsModel model)
        {
            // The button is given this action, a supplier for the dialog text and the client-side
            // handler path. It is added before the base actions, so it comes ahead of them in the
            // model.
            AddReconciliationButton(
                model,
                () => UnreconcileStatements(null, null),
                () => SR.ManualUnRcnDialog,
                "braderex.moduleData[\"braderex.manualRcn\"].unreconcileEntities"
            );
            base.FillActions(model);
        }

        /// <summary>
        /// Returns the list as it is, null included, unlike ManualRcnController, which drops
        /// NotNull conditions.
        /// </summary>
        protected override IList<ConfigurationFilterItem> GetFiltersForGrid(IList<ConfigurationFilterItem> filterList)
        {
            return filterList;
        }
    }
}

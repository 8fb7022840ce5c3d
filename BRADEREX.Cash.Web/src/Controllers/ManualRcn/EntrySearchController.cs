/*
 * Top-level controller for the EntrySearch task. It plugs the Es bank transaction and cash flow
 * controllers, EsBnkFlowResultController and CashEsRcnInfoModel into the generic manual
 * reconciliation base. It adds an unreconcile action: FillActions registers a multi-select toolbar
 * button tied to UnreconcileStatements and to a named client function. UnreconcileStatements runs
 * the repository's UnreconcileByEntries under the UnRec reconciliation context and answers with a
 * JSON status. Grid filters pass through unchanged, and the header description holds only the
 * reconciliation date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.Web.Helpers;
using BRADEREX.Cash.Web.Models;
using BRADEREX.Cash.Web.Models.ManualReconciliation;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using NHibernate.Linq;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models;
using ALRIMEX.Web.Main.Models.ManualReconciliation;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using ALRIMEX.Web.Main.Localization;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.RecEngine.Helpers;
using BRADEREX.Cash.BL.Setup.CopySchemeConfig;

namespace BRADEREX.Cash.Web.Controllers.ManualRcn
{
    [ControllerTaskCategory(typeof(ManagementCategoryCash), EntityUsage.None, order: 21)]
    [Authorize]
    [DisplayEntityName("EntrySearch", typeof(SR))]
    public class EntrySearchController : BaseManualRcnController<EntrySearchRcnBnkFlowStatement, EntrySearchRcnBnkFlowStatementIndexModel, EsRcnBankTransactionController, EsRcnBankTransactionIndexModel
        , EsRcnCashFlowController, EsRcnCashFlowIndexModel, EsBnkFlowResultController, CashEsRcnInfoModel>
    {
        /// <summary>
        /// Forwards every dependency to the base in the same order it receives them; nothing is
        /// kept in this class.
        /// </summary>
        public EntrySearchController(Lazy<IBaseGridControllerHelper<EntrySearchRcnBnkFlowStatement, long>> gridControllerHelper, ICashRcnResultBaseRepository rcnResultRepo,
            ICommentRepository commentRepo, IReconciliationSharedStatementHelper<EntrySearchRcnBnkFlowStatement, long> sharedStatementHelper, Lazy<CashReconciliationApprovalMessageSettings> reconciliationApprovalMessage,
            Lazy<CashChangePreRecApprovalMessageSettings> changePreRecApprovalMessageSettings, Lazy<ICopySchemeRepository> copySchemeRepo)
            : base(gridControllerHelper, rcnResultRepo, commentRepo, sharedStatementHelper, reconciliationApprovalMessage, changePreRecApprovalMessageSettings, copySchemeRepo)
        {
        }

        /// <summary>
        /// With one element the " | " join adds no separator, giving just the RcnDate label, a
        /// colon and ReconciliationDateStr. A null model throws before any text is built.
        /// </summary>
        protected override string GetDescription(CashEsRcnInfoModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            var description = new List<string>
            {
                $"{SR.RcnDate}: {model.ReconciliationDateStr}",
            };

            return string.Join(" | ", description);
        }

        /// <summary>
        /// Returns the list exactly as given, null included, whereas the ManualRcn controller drops
        /// items that use the Null operator.
        /// </summary>
        protected override IList<ConfigurationFilterItem> GetFiltersForGrid(IList<ConfigurationFilterItem> filterList)
        {
            return filterList;
        }

        /// <summary>
        /// Name of the partial view the base renders for the grid info area of this screen.
        /// </summary>
        protected override string GetGridInfoViewName()
        {
            return "_EsGridInfo";
        }

        [HttpPost]
        [DisplayEntityName("UnreconcileStatements", typeof(SR))]
        public ActionResult UnreconcileStatements(IdVerPair<long>[] aStatements, IdVerPair<long>[] bStatements)
        {
            var result = DoActionWithJsonStatus(() =>
            {
                string operationResultDescription;
                var succeed = false;
                // The unreconcile context is active only for the repository call and is
                // disposed before the result JSON is built.
                using (IocContainer.Get<IOprnContext>().AddContext(ReconciliationContext.UnRec))
                {
                    // The out parameter guarantees operationResultDescription is assigned once the
                    // call returns. That is why it can be read after the using block whether
                    // succeed is true or false.
                    succeed = RcnResultRepo.UnreconcileByEntries(aStatements ?? Array.Empty<IdVerPair<long>>(), bStatements ?? Array.Empty<IdVerPair<long>>(), out operationResultDescription);
                }

                // On failure the JSON has a single failed property. The repository's description
                // is used when present, and the localized default error only when it is null.
                if (!succeed)
                {
                    return JSON.SerializeObject(new { failed = operationResultDescription ?? SR.ManualUnRcnErrMsg }, new StringEnumConverter());
                }

                // Success goes under a succeed property with the same fallback rule.
                // StringEnumConverter writes any enum value by name rather than as a number.
                return JSON.SerializeObject(new { succeed = operationResultDescription ?? SR.ManualUnRcnResMsg }, new StringEnumConverter());
            });
            // Whatever string DoActionWithJsonStatus produces is returned with the
            // application/json content type.
            return Content(result, "application/json");
        }

        protected override void FillActions(UserActionsModel model)
        {
            // Throws on a null model before the base adds its actions, so neither the base nor the
            // code below sees null.
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            base.FillActions(model);
            // The lambda is only handed to AddToolBarAction, not run here, so its null arguments
            // unreconcile nothing. The action allows multiple selected rows, sits in the toolbar
            // under the Manage subgroup, shows the ManualUnRcnDialog text and cannot be disabled.
            model.AddToolBarAction(() => UnreconcileStatements(null, null), ActionSelectionType.Multiple, controllerNamespace: ControllerNamespace, controllerName: ControllerName)
                .SetSubGroupName(() => MiroLin.Web.SR.Manage).SetPlacement(ActionPlacement.InToolbar).SetClientFunction("braderex.moduleData[\"braderex.manualRcn\"].unreconcileEntities")
              .SetDialogText(() => SR.ManualUnRcnDialog).SetCanBeDisabled(false);
        }
    }
}

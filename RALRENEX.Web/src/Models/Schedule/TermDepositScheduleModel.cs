/*
 * Builds the term-deposit schedule view by overriding the hooks of ShortTermScheduleModel. The
 * financing flag is read from the deposit business-layer service resolved through IocContainer.
 * Validation, recalculation and export URLs are links to TermDepositController or
 * TermDepositScheduleController actions. Edit mode offers recalculate plus export, and view-only
 * mode offers only export. The mapper binds the generic short-term mapper to the deposit schedule
 * and transaction types.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport.Excel;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;
using RALRENEX.BL.Schedule.ShortTerm;
using RALRENEX.Web.Controllers;
using RALRENEX.Web.Models.Schedule.Payments;
using RALRENEX.Web.Models.Transactions.ShortTerm;
using ALRIMEX.Web.Main.Controllers.ExtentionController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace RALRENEX.Web.Models.Schedule
{
    public class TermDepositScheduleModel : ShortTermScheduleModel
    {
        /// <summary>
        /// Unlike the long-term borrowing model, this constructor takes no transaction amount, only
        /// the interest and end-date values that it forwards to the base.
        /// </summary>
        public TermDepositScheduleModel(bool prepaidInterests, DateTime endDate)
            : base(prepaidInterests, endDate)
        {
        }

        /// <summary>
        /// Resolves the service for TermDeposit and TermDepositSchedule on every call, so the
        /// result follows whatever that service reports.
        /// </summary>
        protected override bool IsFinancing()
        {
            return IocContainer
                .Get<IDITransactionBaseBL<TermDeposit, TermDepositSchedule>>()
                .IsFinancing();
        }

        public override string GetValidateUrl()
        {
            return MiroLin.Web.Controllers.Tools.ControllerTools
                .GetControllerActionLink<TermDepositController>(b => b.Validate(null));
        }

        /// <summary>
        /// Targets RecalculateScheduleAll, whereas the edit-mode recalculate action below targets
        /// the single-schedule RecalculateSchedule.
        /// </summary>
        public override string GetRecalculateAllUrl()
        {
            return MiroLin.Web.Controllers.Tools.ControllerTools
                .GetControllerActionLink<TermDepositController>(b => b.RecalculateScheduleAll(null));
        }

        /// <summary>
        /// Returns a fresh two-element array on each call. Handler values share the
        /// GetEventsHandlerBase prefix, so the client event names end in "recalculate" and
        /// "scheduleExport".
        /// </summary>
        protected override IReadOnlyList<PaymentScheduleAction> FillActionsForEdit()
        {
            return new PaymentScheduleAction[]
            {
                new PaymentScheduleAction
                {
                    // The lambda is only used to pick the action for the link, and its null
                    // argument carries no value into the URL choice.
                    Name = SR.Recalculate,
                    Url = MiroLin.Web.Controllers.Tools.ControllerTools
                        .GetControllerActionLink<TermDepositController>(b => b.RecalculateSchedule(null)),
                    Handler = $"{GetEventsHandlerBase()}recalculate"
                },
                new PaymentScheduleAction
                {
                    Name = SR.ExportSchedule,
                    Url = MiroLin.Web.Controllers.Tools.ControllerTools
                        .GetControllerActionLinkOnExtensionAction<
                            TermDepositScheduleController,
                            IUserExportController<long>
                        >(
                            b => b.GetExcel(null, null)
                        ),
                    Handler = $"{GetEventsHandlerBase()}scheduleExport"
                }
            };
        }

        /// <summary>
        /// Keeps the export entry identical to the edit-mode one, so both modes point to the same
        /// GetExcel link and handler.
        /// </summary>
        protected override IReadOnlyList<PaymentScheduleAction> FillActionsForViewOnly()
        {
            return new PaymentScheduleAction[]
            {
                new PaymentScheduleAction
                {
                    // GetExcel comes from IUserExportController<long> and is routed under
                    // TermDepositScheduleController.
                    Name = SR.ExportSchedule,
                    Url = MiroLin.Web.Controllers.Tools.ControllerTools
                        .GetControllerActionLinkOnExtensionAction<
                            TermDepositScheduleController, 
                            IUserExportController<long>
                        >(
                            b => b.GetExcel(null,null)
                        ),
                    Handler = $"{GetEventsHandlerBase()}scheduleExport"
                },
            };
        }

        /// <summary>
        /// Builds the export-settings modal link with the first argument set to true.
        /// </summary>
        public override string GetScheduleExortModalUrl()
        {
            return MiroLin.Web.Controllers.Tools.ControllerTools
                     .GetControllerActionLink<TermDepositScheduleController>(b => b.GetExcelSettingsModal(true, null));
        }
    }

    /// <summary>
    /// Supplies only the deposit schedule and transaction types to ShortTermScheduleMapper, and its
    /// empty constructor adds no configuration.
    /// </summary>
    public class TermDepositScheduleMapper :
        ShortTermScheduleMapper<TermDepositSchedule, TermDeposit>
    {
        public TermDepositScheduleMapper()
        {
        }
    }
}

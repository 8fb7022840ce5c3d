/*
 * Builds the term-borrowing schedule view by overriding the hooks of LongTermScheduleModel. The
 * financing flag comes from a business-layer service resolved through IocContainer. Each URL is a
 * link to a TermBorrowingController or TermBorrowingScheduleController action, built from a lambda
 * that names the action. Edit mode gets a recalculate action and an export action, while view-only
 * mode gets export alone. The mapper at the end only binds the generic term mapper to the
 * borrowing types.
 */
using MiroLin.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.Term.Financing;
using RALRENEX.BL.Schedule.Term;
using RALRENEX.Web.Controllers;
using RALRENEX.Web.Models.Schedule.Payments;
using RALRENEX.Web.Models.Transactions.Term;
using ALRIMEX.Web.Main.Controllers.ExtentionController;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace RALRENEX.Web.Models.Schedule
{
    public class TermBorrowingScheduleModel : LongTermScheduleModel
    {
        /// <summary>
        /// Passes all three values unchanged to LongTermScheduleModel, so the borrowing model adds
        /// no state of its own.
        /// </summary>
        public TermBorrowingScheduleModel(decimal trnAmount, bool prepaidInterests, DateTime endDate)
            : base(trnAmount, prepaidInterests, endDate)
        {
        }

        /// <summary>
        /// Resolves the borrowing business-layer service from IocContainer on each call and asks it
        /// whether financing applies.
        /// </summary>
        protected override bool IsFinancing()
        {
            return IocContainer
                .Get<IDITransactionBaseBL<TermBorrowing, TermBorrowingSchedule>>()
                .IsFinancing();
        }

        /// <summary>
        /// The lambda only names the Validate action for the link, and its null argument just fills
        /// the parameter list.
        /// </summary>
        public override string GetValidateUrl()
        {
            return MiroLin.Web.Controllers.Tools.ControllerTools
                .GetControllerActionLink<TermBorrowingController>(b => b.Validate(null));
        }

        public override string GetRecalculateAllUrl()
        {
            return MiroLin.Web.Controllers.Tools.ControllerTools
                .GetControllerActionLink<TermBorrowingController>(b => b.RecalculateScheduleAll(null));
        }

        /// <summary>
        /// The actions appear in this order, recalculate then export. Each Handler joins the base
        /// prefix to a fixed suffix, so a prefix of "grid." gives "grid.recalculate".
        /// </summary>
        protected override IReadOnlyList<PaymentScheduleAction> FillActionsForEdit()
        {
            return new PaymentScheduleAction[]
            {
                new PaymentScheduleAction
                {
                    // Recalculate links to RecalculateSchedule, the single-schedule action, while
                    // GetRecalculateAllUrl links to RecalculateScheduleAll.
                    Name = SR.Recalculate,
                    Url = MiroLin.Web.Controllers.Tools.ControllerTools
                        .GetControllerActionLink<TermBorrowingController>(b => b.RecalculateSchedule(null)),
                    Handler = $"{GetEventsHandlerBase()}recalculate"
                },
                new PaymentScheduleAction
                {
                    Name = SR.ExportSchedule,
                    Url = MiroLin.Web.Controllers.Tools.ControllerTools
                        .GetControllerActionLinkOnExtensionAction<
                            TermBorrowingScheduleController,
                            IUserExportController<long>
                        >(
                            b => b.GetExcel(null, null)
                        ),
                    Handler = $"{GetEventsHandlerBase()}scheduleExport"
                }
            };
        }

        /// <summary>
        /// GetExcel is declared on IUserExportController&lt;long&gt;, so the link is built through
        /// that interface but addressed to TermBorrowingScheduleController.
        /// </summary>
        protected override IReadOnlyList<PaymentScheduleAction> FillActionsForViewOnly()
        {
            return new PaymentScheduleAction[]
            {
                new PaymentScheduleAction
                {
                    Name = SR.ExportSchedule,
                    Url = MiroLin.Web.Controllers.Tools.ControllerTools
                        .GetControllerActionLinkOnExtensionAction<
                            TermBorrowingScheduleController, 
                            IUserExportController<long>
                        >(
                            b => b.GetExcel(null,null)
                        ),
                    Handler = $"{GetEventsHandlerBase()}scheduleExport"
                },
            };
        }

        /// <summary>
        /// Links to the export-settings modal with its first argument fixed to true.
        /// </summary>
        public override string GetScheduleExortModalUrl()
        {
            return MiroLin.Web.Controllers.Tools.ControllerTools
                     .GetControllerActionLink<TermBorrowingScheduleController>(b => b.GetExcelSettingsModal(true, null));
        }
    }

    /// <summary>
    /// Fixes TermTrnScheduleMapper to the borrowing schedule, transaction, setup and payment types,
    /// and all mapping logic comes from that base.
    /// </summary>
    public class TermBorrowingScheduleMapper :
    TermTrnScheduleMapper<TermBorrowingSchedule, TermBorrowing, TermBorrowingSetup, TermBorrowingPayment>
    {
        public TermBorrowingScheduleMapper()
        {
        }
    }
}

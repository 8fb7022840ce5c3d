/*
 * Supplies the term loan specifics for the long-term schedule model. It reports whether the loan
 * is financing and builds links to term loan controller actions for validation, full and single
 * recalculation, Excel export and the export settings modal. Constructor arguments pass straight
 * to the base. Edit mode offers recalculate and export actions, while view-only mode offers export
 * alone. Each action's client handler name is the base events-handler prefix plus a fixed suffix.
 */
using MiroLin.BL;
using MiroLin.Web.Controllers.Tools;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.Term;
using RALRENEX.BL.Data.Transactions.Term.Investment;
using RALRENEX.BL.Schedule.Term;
using RALRENEX.Web.Controllers;
using RALRENEX.Web.Models.Schedule.Payments;
using RALRENEX.Web.Models.Transactions.Term;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using System;
using System.Collections.Generic;

namespace RALRENEX.Web.Models.Schedule
{
    public class TermLoanScheduleModel : LongTermScheduleModel
    {
        public TermLoanScheduleModel(decimal trnAmount, bool prepaidInterests, DateTime endDate) : base(trnAmount, prepaidInterests, endDate) { }

        /// <summary>
        /// Looks up the term loan transaction BL from the IoC container on each call, with nothing
        /// cached, and returns its IsFinancing answer.
        /// </summary>
        protected override bool IsFinancing()
        {
            return IocContainer.
                Get<IDITransactionBaseBL<TermLoan, TermLoanSchedule>>().IsFinancing();
        }

        public override string GetValidateUrl()
        {
            // The lambda only names the Validate action to link to, and its null argument just
            // fills the parameter list.
            return ControllerTools.GetControllerActionLink
                    <TermLoanController>(a => a.Validate(null));
        }

        /// <summary>
        /// This targets RecalculateScheduleAll, while the edit-mode recalculate action uses
        /// RecalculateSchedule.
        /// </summary>
        public override string GetRecalculateAllUrl()
        {
            return ControllerTools.GetControllerActionLink<TermLoanController>(a => a.RecalculateScheduleAll(null));
        }

        protected override IReadOnlyList<PaymentScheduleAction> FillActionsForEdit()
        {
            return new PaymentScheduleAction[]
            {
                new PaymentScheduleAction()
                {
                    // Order here is recalculate first, then export. The export link is built on
                    // the schedule controller's GetExcel through its IUserExportController<long>
                    // extension, not on the loan controller.
                    Name = SR.Recalculate,
                    Url = ControllerTools.GetControllerActionLink<TermLoanController >(a => a.RecalculateSchedule(null)),
                    Handler = $"{GetEventsHandlerBase()}recalculate"
                },

                new PaymentScheduleAction()
                {
                    Name = SR.ExportSchedule,
                    Url = ControllerTools.GetControllerActionLinkOnExtensionAction<TermLoanScheduleController, ALRIMEX.Web.Main.Controllers.ExtentionController.IUserExportController<long>>
                        (a => a.GetExcel(null, null)),
                    Handler= $"{GetEventsHandlerBase()}scheduleExport"
                }
            };
        }

        /// <summary>
        /// Only the export action is kept, matching the edit-mode one, so no recalculation is
        /// offered here.
        /// </summary>
        protected override IReadOnlyList<PaymentScheduleAction> FillActionsForViewOnly()
        {
            return new PaymentScheduleAction[]
            {
                new PaymentScheduleAction()
                {
                    Name = SR.ExportSchedule,
                    Url = ControllerTools.GetControllerActionLinkOnExtensionAction<TermLoanScheduleController, ALRIMEX.Web.Main.Controllers.ExtentionController.IUserExportController<long>>
                        (a => a.GetExcel(null, null)),
                    Handler= $"{GetEventsHandlerBase()}scheduleExport"
                }
            };
        }
        /// <summary>
        /// Links to the schedule controller's export settings modal, passing true as the first
        /// argument.
        /// </summary>
        public override string GetScheduleExortModalUrl()
        {
            return ControllerTools.GetControllerActionLink<TermLoanScheduleController>(e => e.GetExcelSettingsModal(true, null));
        }
    }
}

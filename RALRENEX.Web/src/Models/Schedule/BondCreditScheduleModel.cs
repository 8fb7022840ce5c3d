/*
 * Fills in the bond-credit details that the abstract short-term schedule model leaves open. It
 * reports whether the deal is financing by asking the bond credit business service resolved from
 * the IoC container. The base model uses that answer to choose the sign of fees and taxes in its
 * maturity formula. It also builds controller links for validation, full recalculation, single
 * recalculation, Excel export and the export settings dialog.
 */
using MiroLin.BL;
using MiroLin.Web.Controllers.Tools;
using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Schedule.ShortTerm;
using RALRENEX.Web.Controllers;
using ALRIMEX.Web.Main.Controllers.ExtentionController;
using System;
using System.Collections.Generic;

namespace RALRENEX.Web.Models.Schedule
{
    public class BondCreditScheduleModel : ShortTermScheduleModel
    {
        public BondCreditScheduleModel(bool prepaidInterests, DateTime endDate)
            : base(prepaidInterests, endDate)
        {
        }

        protected override bool IsFinancing()
        {
            // The container is queried on every call, with no cached result, and the base calls
            // this each time it builds the maturity formula sign.
            return IocContainer.Get<IDITransactionBaseBL<BondCredit, BondCreditSchedule>>().IsFinancing();
        }

        public override string GetValidateUrl()
        {
            return ControllerTools.GetControllerActionLink<BondCreditController>(a => a.Validate(null));
        }

        public override string GetRecalculateAllUrl()
        {
            return ControllerTools.GetControllerActionLink<BondCreditController>(a => a.RecalculateScheduleAll(null));
        }

        protected override IReadOnlyList<PaymentScheduleAction> FillActionsForEdit()
        {
            return new[] {
                new PaymentScheduleAction
                {
                    // Each handler is the shared client prefix plus a method name, so
                    // "recalculate" and "scheduleExport" must exist on the client module instance
                    // that prefix points to.
                    Name = SR.Recalculate,
                    Url = ControllerTools.GetControllerActionLink<BondCreditController>(a => a.RecalculateSchedule(null)),
                    Handler = GetEventsHandlerBase() + "recalculate"
                },
                new PaymentScheduleAction
                {
                    Name = SR.ExportSchedule,
                    Url = ControllerTools.GetControllerActionLinkOnExtensionAction<BondCreditScheduleController, IUserExportController<long>>(a => a.GetExcel(null, null)),
                    Handler = GetEventsHandlerBase() + "scheduleExport"
                }
            };
        }

        /// <summary>
        /// View-only mode returns just the export action, so recalculation is not offered on a
        /// read-only schedule.
        /// </summary>
        protected override IReadOnlyList<PaymentScheduleAction> FillActionsForViewOnly()
        {
            return new[] {
                new PaymentScheduleAction
                {
                    Name = SR.ExportSchedule,
                    Url = ControllerTools.GetControllerActionLinkOnExtensionAction<BondCreditScheduleController, IUserExportController<long>>(a => a.GetExcel(null, null)),
                    Handler = GetEventsHandlerBase() + "scheduleExport"
                }
            };
        }

        public override string GetScheduleExortModalUrl()
        {
            // The settings dialog is served by the schedule controller, while validation and
            // recalculation links target the bond credit controller.
            return ControllerTools.GetControllerActionLink<BondCreditScheduleController>(a => a.GetExcelSettingsModal(true, null));
        }
    }
}

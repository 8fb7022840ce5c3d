/*
 * Fills in the discount-specific details for the abstract short-term schedule model. The financing
 * flag comes from the discount business service resolved through the IoC container. The base model
 * uses that flag to set the sign of fees and taxes in its maturity amount formula. Validation and
 * recalculation links point at the discount controller, while export and export settings use the
 * discount schedule controller.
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
    public class DiscountScheduleModel : ShortTermScheduleModel
    {
        public DiscountScheduleModel(bool prepaidInterests, DateTime endDate)
            : base(prepaidInterests, endDate)
        {
        }

        protected override bool IsFinancing()
        {
            // The container is queried again on each call; the answer decides whether the base
            // model adds or subtracts fees and taxes at maturity.
            return IocContainer.Get<IDITransactionBaseBL<Discount, DiscountSchedule>>().IsFinancing();
        }

        public override string GetValidateUrl()
        {
            return ControllerTools.GetControllerActionLink<DiscountController>(a => a.Validate(null));
        }

        public override string GetRecalculateAllUrl()
        {
            return ControllerTools.GetControllerActionLink<DiscountController>(a => a.RecalculateScheduleAll(null));
        }

        /// <summary>
        /// Edit mode offers recalculate and export, each with a client handler built on the shared
        /// events prefix.
        /// </summary>
        protected override IReadOnlyList<PaymentScheduleAction> FillActionsForEdit()
        {
            return new[] {
                new PaymentScheduleAction
                {
                    Name = SR.Recalculate,
                    Url = ControllerTools.GetControllerActionLink<DiscountController>(a => a.RecalculateSchedule(null)),
                    Handler = GetEventsHandlerBase() + "recalculate"
                },
                new PaymentScheduleAction
                {
                    Name = SR.ExportSchedule,
                    Url = ControllerTools.GetControllerActionLinkOnExtensionAction<DiscountScheduleController, IUserExportController<long>>(a => a.GetExcel(null, null)),
                    Handler = GetEventsHandlerBase() + "scheduleExport" }
            };
        }

        /// <summary>
        /// Only the export action is listed in view-only mode, so recalculation is not exposed
        /// there.
        /// </summary>
        protected override IReadOnlyList<PaymentScheduleAction> FillActionsForViewOnly()
        {
            return new[] {
                new PaymentScheduleAction { Name = SR.ExportSchedule,
                    Url = ControllerTools.GetControllerActionLinkOnExtensionAction<DiscountScheduleController, IUserExportController<long>>(a => a.GetExcel(null, null)),
                    Handler = GetEventsHandlerBase() + "scheduleExport" }
            };
        }

        public override string GetScheduleExortModalUrl()
        {
            // The modal link is built against the schedule controller, not the transaction
            // controller used for validation.
            return ControllerTools.GetControllerActionLink<DiscountScheduleController>(a => a.GetExcelSettingsModal(true, null));
        }
    }
}

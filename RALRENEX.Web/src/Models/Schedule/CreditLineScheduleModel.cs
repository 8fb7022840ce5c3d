/*
 * Supplies the URLs and toolbar actions for a credit-line payment schedule by overriding hooks of
 * FinLineScheduleModel. Each link is built from a lambda that names a controller action and passes
 * null for its arguments. Validation and recalculation resolve to CreditLineController, while
 * export and its settings modal resolve to CreditLineScheduleController. Action lists are fixed
 * arrays returned as IReadOnlyList.
 */
using RALRENEX.BL.Setup;
using RALRENEX.Web.Controllers;
using RALRENEX.Web.Models.CreditLines;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Controllers.ExtentionController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using System.Collections.Generic;
using static MiroLin.Web.Controllers.Tools.ControllerTools;

namespace RALRENEX.Web.Models.Schedule
{

/// <summary>
/// Links for a credit-line schedule point at CreditLineController for validation and recalculation,
/// and at CreditLineScheduleController for export.
/// </summary>
public class CreditLineScheduleModel : FinLineScheduleModel
    {
        public override string GetValidateUrl()
        {
            return GetControllerActionLink<CreditLineController>(a => a.Validate(null));
        }

        public override string GetRecalculateAllUrl()
        {
            // Recalculates the whole schedule through RecalculateScheduleAll, unlike the edit-mode
            // Recalculate action, which links to RecalculateSchedule.
            return GetControllerActionLink<CreditLineController>(a => a.RecalculateScheduleAll(null));
        }


        /// <summary>
        /// Edit mode offers recalculate and export, in that order. The view-only list below offers
        /// export alone.
        /// </summary>
        protected override IReadOnlyList<PaymentScheduleAction> FillActionsForEdit()
        {
            var actions = new PaymentScheduleAction[]
            {
                new PaymentScheduleAction
                {
                    // The handler name is GetEventsHandlerBase() with "recalculate" appended, so
                    // every action shares one prefix and differs only by suffix.
                    Name = SR.Recalculate,
                    Url = GetControllerActionLink<CreditLineController>(a => a.RecalculateSchedule(null)),
                    Handler = $"{GetEventsHandlerBase()}recalculate"
                },
                new PaymentScheduleAction
                {
                    Name = SR.ExportSchedule,
                    Url = GetControllerActionLinkOnExtensionAction<RALRENEX.Web.Controllers.CreditLineScheduleController, IUserExportController<long>>(d=>d.GetExcel(null, null)),
                    Handler = $"{GetEventsHandlerBase()}scheduleExport"
                }
            };

            return actions;
        }
        protected override IReadOnlyList<PaymentScheduleAction> FillActionsForViewOnly()
        {
            var actions = new PaymentScheduleAction[]
            {
                new PaymentScheduleAction
                {
                    // View-only export goes through
                    // ITechExportController.ExportEntitiesToExcelByIds, whereas edit-mode export
                    // uses IUserExportController.GetExcel. Both use the same scheduleExport
                    // handler, so only the endpoint differs between the modes.
                    Name = SR.ExportSchedule,
                    Url = GetControllerActionLinkOnExtensionAction<RALRENEX.Web.Controllers.CreditLineScheduleController , ITechExportController<long>>(d=>d.ExportEntitiesToExcelByIds(null, null)),
                    Handler = $"{GetEventsHandlerBase()}scheduleExport"
                }
            };

            return actions;
        }

        /// <summary>
        /// Unlike validation and recalculation, this link resolves to CreditLineScheduleController.
        /// </summary>
        public override string GetScheduleExortModalUrl()
        {
            // Passes true as the first argument of the Excel settings modal action.
            return GetControllerActionLink<CreditLineScheduleController>(a => a.GetExcelSettingsModal(true, null));
        }
    }
}

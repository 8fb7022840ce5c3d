/*
 * Supplies the authorization-line schedule grid with links and toolbar actions that point at
 * authorization-line controller actions: validation, full recalculation, row recalculation, Excel
 * export and the export settings modal. Edit mode gets a recalculate action plus an export, while
 * view-only mode gets only an export. Each action's Handler is GetEventsHandlerBase() with a
 * suffix appended, so client script must define handlers with matching names.
 */
using RALRENEX.BL.Data.FinLines.Schedule;
using RALRENEX.Web.Controllers;
using RALRENEX.Web.Models.CreditLines;
using RALRENEX.BL.Data;
using MiroLin.Web.Controllers.Tools;
using System.Collections.Generic;
using RALRENEX.BL.Setup;
using RALRENEX.BL.Setup.Transaction;
using ALRIMEX.Web.Main.Controllers.ExtentionController;


namespace RALRENEX.Web.Models.Schedule
{
	public class AuthorizationLineScheduleModel : FinLineScheduleModel
	{
		public override string GetValidateUrl()
		{
			return ControllerTools.GetControllerActionLink<AuthorizationLineController>(c => c.Validate(null));
		}

		public override string GetRecalculateAllUrl()
		{
			return ControllerTools.GetControllerActionLink<AuthorizationLineController>(c => c.RecalculateScheduleAll(null));
		}

		/// <summary>
		/// Edit mode exports through the user export extension's GetExcel, unlike the view-only
		/// list below.
		/// </summary>
		protected override IReadOnlyList<PaymentScheduleAction> FillActionsForEdit()
		{
			return new[]
			{
				new PaymentScheduleAction()
				{
					Name = SR.Recalculate,
					Url = ControllerTools.GetControllerActionLink<AuthorizationLineController>(a => a.RecalculateSchedule(null)),
					Handler = GetEventsHandlerBase()+ "recalculate"
				},
				new PaymentScheduleAction()
				{
					Name = SR.ExportSchedule,
					Url = ControllerTools.GetControllerActionLinkOnExtensionAction<AuthorizationLineScheduleController, IUserExportController<long>>(
						a => a.GetExcel(null, null)),
					Handler = GetEventsHandlerBase() + "scheduleExport"
				}
			}; 
		}

		/// <summary>
		/// View-only mode drops recalculation and exports by entity ids through the tech export
		/// extension; both exports share the scheduleExport handler suffix and differ only by Url.
		/// </summary>
		protected override IReadOnlyList<PaymentScheduleAction> FillActionsForViewOnly()
		{
			return new[]
			{
				new PaymentScheduleAction()
				{
					Name = SR.ExportSchedule,
					Url = ControllerTools.GetControllerActionLinkOnExtensionAction<AuthorizationLineScheduleController, ITechExportController<long>>(
						a => a.ExportEntitiesToExcelByIds(null, null)),
					Handler = GetEventsHandlerBase() + "scheduleExport"
				}
			};
		}

		/// <summary>
		/// The export settings modal is served by the schedule controller, not the line controller.
		/// </summary>
		public override string GetScheduleExortModalUrl()
		{
			return ControllerTools.GetControllerActionLink<AuthorizationLineScheduleController>(a => a.GetExcelSettingsModal());
		}
	}
}

/*
 * Edits breakdown rules and loads the date scripts on both edit and details cards. It also answers
 * card requests for a value date. GetValueDate parses the transaction date and, when no formulas
 * are sent, takes the formulas and the branch and bank from the availability condition of the flow
 * code and account. It then asks the branch calendar repository for a calendar and rolls the date
 * through the formulas. Both repositories are resolved lazily, on first use.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models;
using BRADEREX.GeneralSetup.BL.Modularity;
using MiroLin.Tech.BL.Localization;
using MiroLin.Web;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.Cash.Web.Controllers
{
	public class BreakdownRuleController(
			Lazy<IBaseEditControllerHelper<BreakdownRule, BreakdownRuleVM, int>> controllerHelper,
			Lazy<IAvailabilityConditionRepository> avlblCondRepo,
			Lazy<IBranchCalendarRepository> brCalendarRepo) :
		BaseEditController<BreakdownRule, BreakdownRuleVM, int, BreakdownRuleIndexModel, 
		ConfiguredCardModel<BreakdownRuleVmConfigurator>, BreakdownRuleRights>(controllerHelper)
	{
		private readonly Lazy<IAvailabilityConditionRepository> _avlblCondRepo = avlblCondRepo;
		private readonly Lazy<IBranchCalendarRepository> _brCalendarRepo = brCalendarRepo;

		private IAvailabilityConditionRepository AvlblConditionRepo => _avlblCondRepo.Value;
		private IBranchCalendarRepository BranchCalendarRepo => _brCalendarRepo.Value;

		/// <summary>
		/// Edit and details cards share one script set so that the rolling-date fields work in both
		/// modes.
		/// </summary>
		protected override void InitializeScriptsForEdit()
		{
			base.InitializeScriptsForEdit();
			InitializeScriptsForComponent();
		}

		protected override void InitializeScriptsForDetails()
		{
			base.InitializeScriptsForDetails();
			InitializeScriptsForComponent();
		}

		private void InitializeScriptsForComponent()
		{
			ViewData.AddCardScript("slidingDate");
			ViewData.AddCardScript("paramValue");
			ViewData.AddCardScript("rollingDate");
			// The inline script registers the fields marked with the ".rollingdate-field" class
			// with the rolling-date module instance. It is added after the rollingDate script it
			// calls.
			ViewData.AddCustomCardScript("initParamsScript", "window.braderex.moduleData['braderex.rollingdate'].instance.registerRollingdateContainer('.rollingdate-field');");
			ViewData.AddCardScript("breakdownRuleCard");
		}

		[HttpPost]
		public JsonResult GetValueDate(string transactionDate, int? flowCodeId, long? accountId, int? branchId, int? bankId, int? a, string[] formulas)
		{
			// ParseExact uses the user's short date format and the current culture, so a date
			// string in another format makes the call throw.
			DateTime valueDate = DateTime.ParseExact(transactionDate, UserCultureLocalizationHelper.ShortDateFormat, null);

			// for availability condition
			if (formulas == null)
			{
				// When a condition is found, its branch and bank replace the ones passed in, even
				// when the condition leaves them null. Its steps, ordered by Id, supply the
				// formulas. When no condition is found, the request values are used and formulas
				// stay null.
				var avlblCondition = AvlblConditionRepo.GetAvailabilityConditionByAccountFlowCode(flowCodeId, accountId);
				if (avlblCondition != null)
				{
					branchId = avlblCondition.BankBranch?.Id;
					bankId = avlblCondition.Bank?.Id;
					formulas = avlblCondition.RlSteps?.OrderBy(x => x.Id).Select(x => x.Formula).ToArray();
				}
			}

			// The calendar may be null. The formulas are applied with it either way.
			var branchCalendar = BranchCalendarRepo.GetMappedCalendarForRollingDate(branchId, bankId);
			valueDate = AvlblConditionRepo.GetValueDateForAvlblCondition(branchCalendar, valueDate, formulas);
			// "-" is sent as the calendar code when no calendar is mapped.
			var calendarCode = branchCalendar == null ? "-" : branchCalendar.Code;
			// The result uses the same short date format as the input, so the card can send it
			// back to this method unchanged.
			return Json(new { ValueDate = valueDate.ToString(UserCultureLocalizationHelper.ShortDateFormat), CalendarCode = calendarCode}, JsonRequestBehavior.AllowGet);
		}
	}
}

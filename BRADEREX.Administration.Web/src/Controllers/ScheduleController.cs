/*
 * Edit controller for schedules that also serves a JSON endpoint listing the dates a sliding-date
 * formula yields between a start and an end date. The edit card loads the sliding-date,
 * parameter-value and schedule scripts. It also receives window.getExceptionDateUrl, which points
 * at that endpoint and is built from the action expression.
 */
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.DateAndTime;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Controllers.EditController;
using BRADEREX.Administration.Web.Models.Scheduler;
using System;
using System.Linq;
using System.Web.Mvc;
using MiroLin.BL.SlidingDate;

namespace BRADEREX.Administration.Web.Controllers
{
	/// <summary>
	/// Контроллер для работы с картой "Расписание".
	/// </summary>
	[ControllerTaskCategory(typeof(CoTCategory), EntityUsage.None, usageExceptMode: false, description: null, savedConfigSuffix: "*", order: 20)]
	public class ScheduleController
		: BaseEditController<Schedule, ScheduleVM, int, ScheduleModel, ConfiguredCardModel<ScheduleVmConfigurator>, ScheduleRights>
	{
		#region CTOR
		/// <summary>
		/// конструктор.
		/// </summary>
		/// <param name="controllerHelper">Хелпер котроллера.</param>
		public ScheduleController(Lazy<IBaseEditControllerHelper<Schedule, ScheduleVM, int>> controllerHelper) : base(controllerHelper) { }
		#endregion

		/// <summary>
		/// Получает перечень дат срабатывания расписания по формуле.
		/// </summary>
		/// <param name="formula">Формула.</param>
		/// <param name="startDate">Начальная дата.</param>
		/// <param name="endDate">Конечная дата.</param>
		/// <returns>Перечень дат срабатывания.</returns>
		public JsonResult GetExceptionDateByFormula(string formula, DateTime startDate, DateTime endDate)
		{
			// Only the start date's time of day is kept. Each computed date keeps its own year,
			// month and day but takes that hour, minute and second as UTC, so milliseconds are
			// dropped. For example, a start at 08:30:15.500 turns a computed day at 00:00 into
			// that day at 08:30:15 UTC.
			var timeOfDay = startDate.TimeOfDay;
			return Json((from DateTime d in SlidingDateCalculator.GetExceptionDates(formula, startDate, endDate)
						 select new DateTime(d.Year, d.Month, d.Day, timeOfDay.Hours, timeOfDay.Minutes, timeOfDay.Seconds, DateTimeKind.Utc)));
		}


		/// <seealso cref="BaseController.BaseDetailsController{TModel,TId,TIndexModel,TCardModel}.InitializeScriptsForEdit" />
		protected override void InitializeScriptsForEdit()
		{
			base.InitializeScriptsForEdit();
			JavascriptHelper.AddCardScript(ViewData, "slidingDate");
			JavascriptHelper.AddCardScript(ViewData, "paramValue");
			JavascriptHelper.AddCardScript(ViewData, "schedule");
			// The action link is built with placeholder arguments, prefixed with "/" and then
			// lowercased in full before it is assigned to window.getExceptionDateUrl.
			JavascriptHelper.AddCustomCardScript(ViewData, "scheduleUrl", "window.getExceptionDateUrl = '/" + ControllerTools.GetActionLink<ScheduleController>(a => a.GetExceptionDateByFormula(null, default(DateTime), default(DateTime))).ToLowerInvariant() + "'");
		}
	}
}

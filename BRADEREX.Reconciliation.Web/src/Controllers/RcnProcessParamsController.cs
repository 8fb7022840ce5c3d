/*
 * Serves the edit, details and index pages for RcnProcessParams entities and the JSON endpoints
 * they call. The script overrides register client scripts. For cards, InitializeScripts also emits
 * an inline script that writes the window.rcnDate settings: the target field path and the URL of
 * the reconciliation-dates list. In edit mode only, it also sets window.editableMode. The POST
 * actions turn parameter view items for a process, a set of process-to-rule links or a rule into
 * JSON, and ConfigSecurity ties their access to reading all RcnProcess records.
 */
using System;
using System.Web.Mvc;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Controllers.Widgets;
using BRADEREX.Reconciliation.Web.Helpers;
using BRADEREX.Reconciliation.Web.Models;
using FluentSecurity;
using FluentSecurity.Configuration;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.Reconciliation.Web.Controllers
{
	public class RcnProcessParamsController : BaseEditController<RcnProcessParams, RcnProcessParamsVM, long, RcnProcessParamsIndexModel, ConfiguredCardModel<RcnProcessParamsViewModelConfigurator>, RcnProcessParamsRights>
	{
		public RcnProcessParamsController(Lazy<IBaseEditControllerHelper<RcnProcessParams, RcnProcessParamsVM, long>> controllerHelper) : base(controllerHelper) {}

		#region overrides
		protected override void InitializeScriptsForDetails()
		{
			base.InitializeScriptsForDetails();
			InitializeScripts(false);
		}

		protected override void InitializeScriptsForEdit()
		{
			base.InitializeScriptsForEdit();
			InitializeScripts(true);
		}

		/// <summary>
		/// The index grid gets only the rcnDateControl script, without the inline window.rcnDate
		/// settings that cards receive.
		/// </summary>
		protected override void InitializeScriptsForIndex()
		{
			base.InitializeScriptsForIndex();
			ViewData.AddGridScript("rcnDateControl");
		}

		/// <summary>
		/// Builds the card script in a pooled builder; GetStringAndRelease hands the builder back
		/// to the pool, so it must not be used after the script string is taken.
		/// </summary>
		private void InitializeScripts(bool isEditable)
		{
			var scriptBuilder = PooledStringBuilder.Get(512);

			#region args
			// Details cards leave editableMode unset, which is the only difference between the two
			// card modes here.
			if (isEditable)
				scriptBuilder.Append("window.editableMode = 1;");

			// Keeps any rcnDate object already on the page and only adds properties to it.
			scriptBuilder.Append("window.rcnDate = window.rcnDate || {};");
			// The path is the Account2Rec full type name with dots turned into underscores,
			// followed by "_Id"; a type named A.B.Account2Rec yields "A_B_Account2Rec_Id".
			scriptBuilder.Append("window.rcnDate.targetPropertyPath = \"")
				.Append(typeof (Account2Rec).FullName.Replace('.', '_'))
				.Append('_').Append(nameof(Account2Rec.Id))
				.Append("\";");
			// The lambda only names the GetRcnDatesList action for link building; its null and
			// default arguments are never passed.
			scriptBuilder.Append("window.rcnDate.datesUrl = \"")
				.Append(ControllerTools.GetControllerActionLink<RcnBnkGlResultController>(c => c.GetRcnDatesList(null, null, null, null, default)))
				.Append("\";");
			#endregion args

			ViewData.AddCustomCardScript("rcnDateScript", scriptBuilder.GetStringAndRelease());
			ViewData.AddCardScript("rcnProcessParamsCard");
			ViewData.AddCardScript("slidingDate");
			ViewData.AddCardScript("rcnDateControl");
		}
		#endregion overrides

		#region actions
		/// <summary>
		/// Writes the already serialised JSON string through Content, so the string is sent as it
		/// is rather than encoded again as a JSON string value.
		/// </summary>
		[HttpPost]
		public ActionResult GetParamsByProcess(long? id)
		{
			var result = ParamViewItemHelper.GetParamItemsJson(ParametersHelper.GetParamViewItemsForProcess(id is null ? null : (long?)id), ControllerContext);
			return Content(result, "application/json");
		}

		[HttpPost]
		public ActionResult GetParamsByProc2Rules(long[] id)
		{
			var result = ParamViewItemHelper.GetParamItemsJson(ParametersHelper.GetParamViewItemsForProc2Rules(id), ControllerContext);
			return Content(result, "application/json");
		}

		[HttpPost]
		public ActionResult GetParamsByRule(long? id)
		{
			var result = ParamViewItemHelper.GetParamItemsJson(ParametersHelper.GetParamViewItemsForRule(id), ControllerContext);
			return Content(result, "application/json");
		}


		/// <summary>
		/// Returns the date formula of the RcnProcessParams with the given id as {rcnDate: ...},
		/// loading it directly from the repository resolved from the container.
		/// </summary>
		[AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
		public virtual JsonResult GetGeneralRecDate(long id)
		{
			return Json(new {rcnDate = IocContainer.Get<IRepository<RcnProcessParams, long>>().Get(id).ReconciliationDateFormula});
		}
		#endregion actions

		/// <summary>
		/// Runs after the base configuration and gives each of the three parameter actions the same
		/// access rule as GetAll on the RcnProcess repository; the default arguments in the lambdas
		/// only pick the method.
		/// </summary>
		public override void ConfigSecurity(ConfigurationExpression configurator)
		{
			if (configurator == null)
				throw new ArgumentNullException("configurator");

			base.ConfigSecurity(configurator);

			configurator.For<RcnProcessParamsController>(x => x.GetParamsByProcess(default(long?)))
				.TheSameAsRepositoryMethod<IRepository<RcnProcess, long>>(x => x.GetAll());
			configurator.For<RcnProcessParamsController>(x => x.GetParamsByProc2Rules(default(long[])))
				.TheSameAsRepositoryMethod<IRepository<RcnProcess, long>>(x => x.GetAll());
			configurator.For<RcnProcessParamsController>(x => x.GetParamsByRule(default(long?)))
				.TheSameAsRepositoryMethod<IRepository<RcnProcess, long>>(x => x.GetAll());
		}
	}
}

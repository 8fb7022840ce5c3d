/*
 * MVC controller for intercompany payments, built on the generic edit controller. Edit and details
 * views receive a script that lists form element ids and action URLs. Client script uses these to
 * call GetChartModel, GetBudgetCodesByTransaction and RecalculateFlows. CreateNewPayment and
 * GetChartModel run their work through CustomTaskController.DoActionWithJsonStatus and return the
 * resulting string as JSON content. Create pre-fills the route from the query string before the
 * repository initializes the payment. The edit action is restricted once a cash flow is confirmed,
 * and Clone is dropped from the action list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Web;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using BRADEREX.Cash.Web.Models.CashGrid;
using BRADEREX.Cash.Web.Models.Intercompany;
using BRADEREX.Cash.Web.Models.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using FluentSecurity;
using Newtonsoft.Json.Converters;
using NHibernate.Linq;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.Security;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Controllers;
using MiroLin.Web.Controllers.BaseController;
using ALRIMEX.Web.Main.Controllers.EditController;
using CashFlowModel = BRADEREX.Cash.Web.Models.CashGrid.CashFlowModel;

namespace BRADEREX.Cash.Web.Controllers
{
	public class IntercoPaymentController : BaseEditController<IntercoPayment, IntercoPaymentVM, long, IntercoPaymentIndexModel, IntercoPaymentCardModel, IntercoPaymentRights>
	{
		public IntercoPaymentController(Lazy<IBaseEditControllerHelper<IntercoPayment, IntercoPaymentVM, long>> controllerHelper)
			: base(controllerHelper)
		{
		}
		
		protected override void InitializeScriptsForEdit()
		{
			base.InitializeScriptsForEdit();
			// Edit and details add the same payment script after the base registration, so both
			// views get the same client configuration.
			InitializeScripts();
		}
		
		protected override void InitializeScriptsForDetails()
		{
			base.InitializeScriptsForDetails();
			InitializeScripts();
		}
		
		protected virtual void InitializeScripts()
		{
			// The pooled builder goes back to the pool in GetStringAndRelease further down, so it
			// must not be touched after that call.
			StringBuilder s = PooledStringBuilder.Get(512);
			// Every property is followed by a comma except the last, which closes the object with
			// "};". The ccyId and transactionId values are built from property paths plus
			// "_SSL_Id", so they follow the model's property names.
			s.Append("window.intercoPayment = {")
				.AddJsProperty("getModelUrl", ControllerTools.GetControllerActionLink<IntercoPaymentController>(a => a.GetChartModel(null, null))).Append(',')
				.AddJsProperty("fromId", "Entity_Participants_From_SSL_Id")
					.Append(',')
				.AddJsProperty("toId", "Entity_Participants_To_SSL_Id")
					.Append(',')
				.AddJsProperty("chartModelId", "Entity_ChartModel")
					.Append(',')
				.AddJsProperty("chartId", "Entity_ChartId")
					.Append(',')
				.AddJsProperty("virtualRoteId", "Entity_Properties_VirtualRoute")
					.Append(',')
				.AddJsProperty("virtualAccsName", "Entity.VirtualAccs")
					.Append(',')
				.AddJsProperty("accFromId", "Entity_Participants_AcFrom_SSL_Id")
					.Append(',')
				.AddJsProperty("accToId", "Entity_Participants_AcTo_SSL_Id")
					.Append(',')
				.AddJsProperty("trnCcyId", "Entity_Properties_TrnCcy_SSL_Id")
					.Append(',')
				.AddJsProperty("trnAmountId", "Entity_Properties_TrnAmount")
					.Append(',')
				.AddJsProperty("ccyId", HtmlHelper.GenerateIdFromName(BasePropertyHelper.GetPropertyPath((MiroLin.BL.EntityWithExtenders<Models.Intercompany.IntercoPaymentVM,long> ent) => ent.Entity.Participants.AcFrom.Master.Currency)) + "_SSL_Id").Append(',')
				.AddJsProperty("transactionId", HtmlHelper.GenerateIdFromName(BasePropertyHelper.GetPropertyPath((MiroLin.BL.EntityWithExtenders<Models.Intercompany.IntercoPaymentVM,long> ent) => ent.Entity.GeneralInfo.Type)) + "_SSL_Id").Append(',')
				.AddJsProperty("getBudgetCodeByTransactionUrl", ControllerTools.GetControllerActionLink<IntercoPaymentController>(c => nameof(c.GetBudgetCodesByTransaction), true)).Append("};");

			//for cash flows generation
			s.Append("window.flowsGrid = window.flowsGrid || {};");
			s.Append("window.flowsGrid.recalcUrl = '").Append(ControllerTools.GetControllerActionLink<IntercoPaymentController>(a => a.RecalculateFlows(null))).Append("';");
			s.Append("window.flowsGrid.contSelector = '").Append(ControllerHelper.HtmlIdSelector(e => e.CashFlowsModel)).Append("';");
			s.Append("window.flowsGrid.syncFlagId = '").Append(ControllerHelper.HtmlIdSelector(e => e.SyncCashFlows)).Append("';");
			// Lists the selectors of every property used in flow generation, so the client can
			// tell which fields affect the flows.
			s.Append("window.flowsGrid.usedProps = [");
			foreach (Expression<Func<IntercoPaymentVM, object>> exp in GetPropertiesUsedInGeneration())
			{
				string id = ControllerHelper.HtmlIdSelector(exp);
				s.Append('\"').Append(id).Append("\",");
				// A selector ending in "_SSL_Id" also gets a companion entry with "_SelectedCode"
				// appended. For example, "..._TrnCcy_SSL_Id" adds
				// "..._TrnCcy_SSL_Id_SelectedCode", so both the id and the code field are watched.
				if (id.EndsWith("_SSL_Id", StringComparison.InvariantCulture))
					s.Append('\"').Append(ControllerHelper.HtmlIdSelector(exp)).Append("_SelectedCode").Append("\",");
			}
			// The array keeps a trailing comma before "]", which JavaScript array literals accept.
			s.Append("];");

			ViewData.AddCustomCardScript("intercoPaymentCardScript", s.GetStringAndRelease());
			ViewData.AddCardScript("intercoPaymentCard");
		}

		protected virtual IEnumerable<Expression<Func<IntercoPaymentVM, object>>> GetPropertiesUsedInGeneration()
		{
			// If the configuration is not a cash flows generator configuration, or it returns
			// null, an empty set is used and the client receives "usedProps = []".
			return
				(EntityConfigurationHelper.GetConfiguration(typeof(IntercoPaymentVM)) as
					ICashFlowsGeneratorConfiguration<IntercoPaymentVM>)?.GetPropsUsedInGeneration() ??
				Array.Empty<Expression<Func<IntercoPaymentVM, object>>>();
		}

		/// <summary>
		/// Create new payment
		/// </summary>
		/// <param name="route">Route (direct/vitrual/reverse)</param>
		/// <param name="paymentCode">Interco payment type</param>
		/// <param name="currencyId">Currency</param>
		/// <param name="amount"></param>
		/// <param name="virtualAccs">Virtual accounts ID's</param>
		/// <returns>JSON string with succeed if processing was done, failed - otherwise</returns>
		public virtual ActionResult CreateNewPayment(string route, string paymentCode, string currencyId, decimal amount, string[] virtualAccs)
		{
			// The local function holds the real work and is handed to DoActionWithJsonStatus.
			// Whatever string that returns is sent back as JSON.
			string cachedDataKey = CustomTaskController.DoActionWithJsonStatus(CreatePaymentTask);
			return Content(cachedDataKey, "application/json");

			string CreatePaymentTask()
			{
				// Takes the first transaction type whose code matches, through a cacheable query.
				// If no type matches, null is passed on to CreatePayment.
				var pType = IocContainer.Get<IRepository<CashTransactionType, int>>().Queryable.Where(x => x.Code == paymentCode).NCacheable().FirstOrDefault();
				var currency = IocContainer.Get<IRepository<Currency, string>>().Get(currencyId, EagerLoadingMode.FirstLevelRelations);
				// A missing virtual account array is replaced by an empty one before it reaches
				// the repository.
				IocContainer.Get<IIntercoPaymentRepository>().CreatePayment(pType, route, currency, amount, virtualAccs ?? Array.Empty<string>());
				return JSON.SerializeObject(new { status = "succeed", errors = "" }, new StringEnumConverter());
			}
		}

		public virtual ActionResult GetChartModel(int? from, int? to)
		{
			string fl = CustomTaskController.DoActionWithJsonStatus(GetChartModelTask);
			return Content(fl, "application/json");

			string GetChartModelTask()
			{
				var chartModel = new IntercoPaymentChartModel();
				// Null ids become 0. A "to" of 0 turns off the second company filter, so from=5,
				// to=null finds a chart containing company 5 only. A null "from" still requires a
				// company with id 0.
				int fromId = from.GetValueOrDefault();
				int toId = to.GetValueOrDefault();
				IntercoChart chart = IocContainer.Get<IIntercoChartRepository>().GetChartByExpressionEager(x =>
					x.Companies.Any(c => c.Cmp.Id == fromId) && (toId == 0 || x.Companies.Any(c => c.Cmp.Id == toId)));
				IntercoChartVM.InitChartModel(chartModel, chart);
				// chartModelId is null when no chart matched. "from" and "to" are echoed back as
				// received, including nulls.
				return JSON.SerializeObject(new { chartModel, chartModelId = chart?.Id.ToStringInvariant(), from, to }, new StringEnumConverter());
			}
		}

		/// <summary>
		/// Get cashflow's budget codes by cashTransactionType
		/// </summary>
		/// <param name="transactionId">id of CashTransactionType</param>
		/// <returns></returns>
		[HttpGet, ReadOnlyContext]
		public JsonResult GetBudgetCodesByTransaction(int transactionId)
		{
			// An unknown id yields a null type, so all four budget fields in the response are
			// null.
			var type = IocContainer.Get<IRepositoryExtended<CashTransactionType, int>>().Get(transactionId, EagerLoadingMode.FirstLevelRelations);
			return Json(new
			{
				cashBudgetFlowCrBudgetId = type?.CrBudg?.Id,
				crBudgetCode = type?.CrBudg?.Code,
				cashBudgetFlowDbBudgetId = type?.DbBudg?.Id,
				dbBudgetCode = type?.DbBudg?.Code,
			});
		}

		#region Generate cash flows

		/// <summary>
		/// Recalculates cash flows for given cash flows' generating parameters
		/// </summary>
		/// <param name="entityWithExtenders"></param>
		/// <returns>cash flows grid or validation errors</returns>
		public virtual ActionResult RecalculateFlows(EntityWithExtenders<IntercoPaymentVM, long> entityWithExtenders)
		{
			// The model binder must supply an entity. A null argument throws instead of returning
			// a failed status.
			if (entityWithExtenders == null) throw new ArgumentNullException(nameof(entityWithExtenders));

			// Flows are generated only for a valid model. Otherwise the client gets a JSON status
			// of "failed", with model errors joined by a comma and a newline.
			if (ModelState.IsValid)
			{
				HashSet<CashFlowModel> flows = CashFlowsGeneratorControllerHelper.RecalculateFlows<IntercoPayment, IntercoPaymentVM>(entityWithExtenders);

				// The grid id is derived from the CashFlowsModel property path plus "_Grid", so it
				// follows the model's naming.
				var gridModel = new TrnCashFlowsGridModel
				{
					Flows = flows.ToList(),
					GridId = HtmlHelper.GenerateIdFromName(BasePropertyHelper.GetPropertyPath((MiroLin.BL.EntityWithExtenders<Models.Intercompany.IntercoPaymentVM,long> ent) => ent.Entity.CashFlowsModel)) + "_Grid",
					DetailTemplateId = "flowsDetailTemplate"
				};
				return PartialView("_CashFlowsGrid", gridModel);
			}
			return Content(JSON.SerializeObject(
				new { status = "failed", errors = string.Join("," + Environment.NewLine, GetModelStateErrorList()) },
				new StringEnumConverter()), "application/json");
		}
		#endregion
		protected override object GetEntityForCreate()
		{
			var clone = base.GetEntityForCreate();
			var entityWithExtenders = clone as EntityWithExtenders<IntercoPaymentVM, long>;
			// Anything other than an entity wrapper with a non-null Entity is returned unchanged,
			// and no payment initialization happens.
			if (entityWithExtenders?.Entity == null)
			{
				return clone;
			}

			// The route is overridden only when the query parameter is non-blank, so an empty
			// value keeps the default route.
			if (!string.IsNullOrWhiteSpace(Request.QueryString["Entity_Route"]))
			{
				entityWithExtenders.Entity.Properties.Route = Request.QueryString["Entity_Route"];
			}

			var interRepository = IocContainer.Get<IIntercoPaymentRepository>();
			// Initialization runs after the route is set, so InitPayment sees the route taken from
			// the query string.
			interRepository.InitPayment(entityWithExtenders.Entity);
			return clone;
		}

		protected override int? GetActionsAvailability(object entity, int? defaultAvailability, string actionName)
		{
			int? superRes = base.GetActionsAvailability(entity, defaultAvailability, actionName);
			// Only a non-null base result is adjusted. A null from the base is passed through
			// unchanged.
			if (superRes != null)
			{
				var entityWithExtenders = entity as EntityWithExtenders<IntercoPaymentVM, long>;
				if (entityWithExtenders?.Entity != null)
				{
					// If any cash flow is confirmed and the action name starts with "Edit", the
					// base value is replaced with 8. A null action name counts as not matching.
					if (entityWithExtenders.Entity.CashFlows.Any(x => x.Status == CashFlowStatus.Confirmed) && (actionName?.StartsWith(nameof(Edit), StringComparison.InvariantCulture) ?? false))
					{
						return 8;
					}

					return superRes;
				}
			}

			return superRes;
		}

		protected override void FillActions(UserActionsModel model)
		{
			if (model == null) throw new ArgumentNullException(nameof(model));

			base.FillActions(model);
			// Only the first action whose Url equals "Clone" is removed. Any further matches stay
			// in the list.
			UserActionDescriptor cloneAction = model.UserActionsList.FirstOrDefault(a => a.Url == nameof(Clone));
			if (cloneAction != null)
			{
				model.UserActionsList.Remove(cloneAction);
			}
		}
	}
}

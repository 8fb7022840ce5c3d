/*
 * Serves the intercompany flows generation rule card and the lookup lists its client script loads.
 * InitializeScriptsForEdit publishes a window.intercoFlowsGenRuleCard object whose properties are
 * the URLs of the lookup actions below. Those actions return id/code DTO lists as JSON:
 * non-interco accounts and companies, optionally narrowed to a chart's companies; interco accounts
 * matching a real account's currency; and flow codes by direction. Route pairs come from the ZBA
 * settings helper. The chart and account lookups throw ArgumentException when the given id matches
 * nothing.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MiroLin;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.Modularity;
using MiroLin.Web.Models.CardModel;
using MiroLin.BL.Serialization;
using ALRIMEX.Web.Main.Controllers.EditController;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.Web.Models.Intercompany;
using BRADEREX.GeneralSetup.BL;
using AutoMapper;
using MiroLin.Web;
using Newtonsoft.Json.Converters;
using BRADEREX.Cash.Web.Helpers;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.Web.Controllers {
	public class IntercoFlowsGenerationRuleController : BaseEditController<IntercoFlowsGenerationRule, IntercoFlowsGenerationRuleVM, long, IntercoFlowsGenerationRuleIndexModel,
		ConfiguredCardModel<IntercoFlowsGenerationRuleViewModelConfigurator>, IntercoFlowsGenerationRuleRights> {
		/// <summary>
		/// Both dependencies are Lazy, so the helper and the account repository are resolved only
		/// on first use through IntercoHelper and AccRepo.
		/// </summary>
		private readonly Lazy<IZBASettingsHelper> _zbaSettingsHelper;
		private readonly Lazy<IRepositoryExtended<Account2Cash, long>> _accRepo;

		protected IZBASettingsHelper IntercoHelper { get => _zbaSettingsHelper.Value; }
		protected IRepositoryExtended<Account2Cash, long> AccRepo => _accRepo.Value;

		public IntercoFlowsGenerationRuleController(Lazy<IBaseEditControllerHelper<IntercoFlowsGenerationRule, IntercoFlowsGenerationRuleVM, long>> controllerHelper,
			Lazy<IZBASettingsHelper> zbaSettingsHelper,  Lazy<IRepositoryExtended<Account2Cash, long>> accRepo) : base(controllerHelper) {
			_zbaSettingsHelper = zbaSettingsHelper;
			_accRepo = accRepo;
		}

		protected override void InitializeScriptsForEdit() {
			base.InitializeScriptsForEdit();
			var script = PooledStringBuilder.Get(512);
			// The action names come from nameof, so renaming an action keeps the URL the script
			// calls in step with it.
			script.Append("window.intercoFlowsGenRuleCard= {")
				.AddJsProperty("getIntercoRoutesUrl", ControllerTools.GetControllerActionLink<BankAccountsPoolController>(ControllerName, nameof(GetIntercoRoutes))).Append(',')
				.AddJsProperty("getAccountsUrl", ControllerTools.GetControllerActionLink<BankAccountsPoolController>(ControllerName, nameof(GetAccounts))).Append(',')
				.AddJsProperty("getIntercoAccountsUrl", ControllerTools.GetControllerActionLink<BankAccountsPoolController>(ControllerName, nameof(GetIntercoAccounts))).Append(',')
				.AddJsProperty("getIntercoAccsByRealAccCmpUrl", ControllerTools.GetControllerActionLink<BankAccountsPoolController>(ControllerName, nameof(GetIntercoAccsByRealAccCompany))).Append(',')
				.AddJsProperty("getCompaniesUrl", ControllerTools.GetControllerActionLink<BankAccountsPoolController>(ControllerName, nameof(GetCompanies))).Append(',')
				.AddJsProperty("getFlowCodesUrl", ControllerTools.GetControllerActionLink<BankAccountsPoolController>(ControllerName, nameof(GetFlowCodes))).Append("};");
			JavascriptHelper.AddCustomCardScript(ViewData, "intercoFlowsGenRuleCard", script.GetStringAndRelease());
			JavascriptHelper.AddCardScript(ViewData, "intercoFlowsGenerationRuleCard");
		}


		#region Company Tab

		/// <summary>
		/// Route pairs are built entirely by the settings helper from the chart, account and
		/// company ids.
		/// </summary>
		public ActionResult GetIntercoRoutes(long chartId, long accId, int cmpId) {
			var pairsDTOs = IntercoHelper.GetPairsDTOs(chartId, accId, cmpId);
			return Json(pairsDTOs);
		}

		#endregion

		#region BA Tab

		public ActionResult GetAccounts(long? chartId) {
			// Only real accounts, those whose master is not interco, are offered here.
			var initAccQry = AccRepo.Queryable.Where(x=>!x.Master.IsInterco);

			// Without a chart every real account is returned.
			if (!chartId.HasValue) {
				return Json(initAccQry.Select(x => new DTO(x.Id, x.Master.Code)));
			}
			var chart = IocContainer.Get<IRepositoryExtended<IntercoChart, long>>().Get(chartId.Value, EagerLoadingMode.None) 
					?? throw new ArgumentException("Cannot find chart with ID = " + chartId.Value.ToStringInvariant(), nameof(chartId));
			// The company ids are put into a list so the Contains filter below can narrow the
			// account query to accounts owned by chart members.
			var chartCompanies = chart.Companies.Select(x=>x.Cmp.Id).ToList();

			return Json(initAccQry.Where(x=> chartCompanies.Contains(x.Master.AccOwner.Id)).Select(x => new DTO(x.Id, x.Master.Code)));
		}

		public ActionResult GetCompanies(long? chartId) {
			if (!chartId.HasValue) {
				return Json(IocContainer.Get<IRepositoryExtended<Company, int>>().Queryable.Select(x => new DTO(x.Id, x.Code)));
			}

			var chart = IocContainer.Get<IRepositoryExtended<IntercoChart, long>>().Get(chartId.Value, EagerLoadingMode.None)
					?? throw new ArgumentException("Cannot find chart with ID = " + chartId.Value.ToStringInvariant(), nameof(chartId));
			// With a chart only its member companies are listed, taken from the loaded chart
			// rather than from the company repository.
			return Json(chart.Companies.Select(x => new DTO(x.Cmp.Id, x.Cmp.Code)));
		}

		public ActionResult GetIntercoAccounts(int cmpId, long realAccId) {
			var realAcc = AccRepo.Get(realAccId, EagerLoadingMode.None)
			              ?? throw new ArgumentException("Cannot find account with ID = " + realAccId.ToStringInvariant(), nameof(realAccId));

			// The result is the interco accounts of company cmpId whose currency equals the real
			// account's; for example, a USD real account with cmpId 5 yields only company 5's USD
			// interco accounts.
			return Json(AccRepo.Queryable.Where(x=>x.Master.IsInterco).Where(x => x.Master.AccOwner.Id == cmpId && realAcc.Master.Currency.Id == x.Master.Currency.Id)
				.Select(x=> new DTO(x.Id, x.Master.Code)));
		}


		/// <summary>
		/// Works like GetIntercoAccounts, but the owning company is taken from the real account
		/// itself instead of being passed in.
		/// </summary>
		public ActionResult GetIntercoAccsByRealAccCompany(long realAccId) {
			var realAcc = AccRepo.Get(realAccId, EagerLoadingMode.None)
			              ?? throw new ArgumentException("Cannot find account with ID = " + realAccId.ToStringInvariant(), nameof(realAccId));
			return Json(AccRepo.Queryable.Where(x => x.Master.IsInterco && x.Master.AccOwner.Id == realAcc.Master.AccOwner.Id && x.Master.Currency.Id == realAcc.Master.Currency.Id)
				.Select(x => new DTO(x.Id, x.Master.Code)));
		}

		public ActionResult GetFlowCodes(bool isDebit) {
			var flCodeRepo = IocContainer.Get<IRepositoryExtended<BL.Setup.FlowCode, int>>();
			// isDebit true selects flow codes whose subcategory direction is Debit and false
			// selects those with Credit, so one call never returns both.
			var direction = isDebit ? TrxDirection.Debit : TrxDirection.Credit;
			return Json(flCodeRepo.Queryable.Where(x => x.FlowSubcategory.Direction == direction).Select(x => new DTO(x.Id, x.Code)));
		}
		#endregion
	}
}

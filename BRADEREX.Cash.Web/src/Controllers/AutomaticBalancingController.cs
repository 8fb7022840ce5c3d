/*
 * Serves the automatic balancing ledger page. Index builds the ledger view from a saved filter.
 * Each POST action binds the filter posted under the "filterModel" prefix, validates it, and
 * returns either the errors as JSON or a grid, items or balancing proposals built by the helper.
 * The three balancing actions validate with the balancing tag and take, in turn, a single pivot
 * account, a dictionary of pivot ids, or that dictionary plus a super pivot. The popup actions
 * convert a transfer between DTO, entity and view model so the client can edit and check it.
 * SaveNewTransfers saves the accepted DTOs with optional validation skipped, runs the optional
 * checks again, and returns a JSON status message with a link to the saved transfers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using IxnedorBaseController = MiroLin.Web.Controllers.BaseController.IxnedorBaseController;
using CustomTaskController = MiroLin.Web.Controllers.BaseController.CustomTaskController;
using AutoMapper;
using MiroLin.BL;
using MiroLin.Web.Controllers.Tools;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using BRADEREX.Cash.Web.Helpers;
using BRADEREX.Cash.BL.Data.Payment;
using MiroLin.Web.ViewModelConfiguration;
using BRADEREX.Cash.Web.Models;
using MiroLin.BL.Localization;
using MiroLin.Web.Controllers;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models.AutomaticBalancing;
using BRADEREX.Cash.BL.Modularity;
using MiroLin.Web.Controllers;
using MiroLin.BL.EntityUsage;
using BRADEREX.Cash.Web.Controllers;
using MiroLin.Tools;
using MiroLin.Web.Models;
using MiroLin.BL.Serialization;
using ALRIMEX.Web.Main.Models.TaskModel;
using MiroLin.Web.Models.CardModel;
using BRADEREX.Cash.Web.Models.Payment;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers;
using BRADEREX.Cash.Web.Controllers;

namespace BRADEREX.Cash.Web.Controllers {
	/// <summary>
	/// AutomaticBalancingFilterController also writes SUFFIX onto every filter it creates or edits,
	/// so filters and this task share one suffix value.
	/// </summary>
	[DisplayEntityName("AutomaticBalancing", typeof(SR))]
	[ControllerTaskCategory(typeof(ManagementCategoryCash), EntityUsage.None, false, null,
	AutomaticBalancingController.SUFFIX, 5)]
	public class AutomaticBalancingController :
		BaseConfiguredFilterController<BalancingTransfer, long, AutomaticBalancingFilter, AutomaticBalancingFilterVMComfigurator, AutomaticBalancingRights> {

		/// <summary>
		/// Index passes this prefix to PrepareViewModel, and every filter-taking action binds with
		/// it; if the two differ, the posted filter binds empty.
		/// </summary>
		private const string FILTER_MODEL_PREFIX = "filterModel";
		public const string SUFFIX = "AUTOMATIC_BALANCING";

		/// <summary>
		/// Each dependency is resolved on first use through the properties below, so an action that
		/// never touches one never creates it.
		/// </summary>
		private readonly Lazy<IAutomaticBalancingControllerHelper> _helper;
		private readonly Lazy<IMapperHelper> _mapperHelper;
		private readonly Lazy<IBalancingTransferRepository> _balTransferRepo;



		protected override string FilterModelPrefix => FILTER_MODEL_PREFIX;


		protected IAutomaticBalancingControllerHelper Helper => _helper.Value;
		protected IMapper Mapper => _mapperHelper.Value.GlobalMapper;
		protected IBalancingTransferRepository BalTransferRepo => _balTransferRepo.Value;


		/// <summary>
		/// Beyond the base setup, Index is the only action given read rights here; the argument 1
		/// only completes the expression tree that names the action.
		/// </summary>
		public override void ConfigSecurityRepo(FluentSecurity.ConfigurationExpression configurator) {
			if (configurator == null) {
				throw new ArgumentNullException(nameof(configurator));
			}
			base.ConfigSecurityRepo(configurator);
			// read actions configuration
			var readExpressions = new Expression<Func<AutomaticBalancingController, object>>[] {
				c => c.Index(1),
			};
			foreach (var e in readExpressions) {
				ConfigureReadRights(configurator.For(GetType(), e));
			}
		}

		/// <summary>
		/// Saved filters are stored under the BalancingTransfer type together with
		/// SavedConfigSuffix.
		/// </summary>
		protected override Type EntityTypeForFilterSaving { get { return typeof(BalancingTransfer); } }
		protected override string SuffixForFilterSaving => SavedConfigSuffix;

		public AutomaticBalancingController(
			Lazy<IBalancingTransferRepository> balTransferRepo,
			Lazy<IBaseFilterControllerHelper<BalancingTransfer, long, AutomaticBalancingFilter,
			AutomaticBalancingFilterVMComfigurator>> filterHelper,
			Lazy<IAutomaticBalancingControllerHelper> helper,
			Lazy<IMapperHelper> mapperHelper)
			: base(filterHelper) {
			_helper = helper;
			_mapperHelper = mapperHelper;
			_balTransferRepo = balTransferRepo;
		}

		[MenuEntry]
		public ActionResult Index(long? filterId) {
			// Sets up the filter configurator under FILTER_MODEL_PREFIX, so the rendered filter
			// fields post back under the prefix the POST actions bind.
			PrepareViewModel(typeof(AutomaticBalancingFilterVMComfigurator),FILTER_MODEL_PREFIX);
			Helper.InitializeScripts(ViewData);

			var filter = FilterRepo.GetFilter(filterId);
			// Tabs list the filters available for this list, with the loaded filter's id marking
			// the current one.
			var tabs = FilterHelper.GetFiltersForList(ControllerContext, filter.Id, GetRequiredFilters());
			// The grid model is built empty from the filter; rows are not loaded here.
			var model = Helper.CreateEmptyGridModel(filter);
			var actions = GetUserActionsModel();
			var ledgerModel = new AutomaticBalancingLedgerModel(filter, tabs, model, actions);

			return View("AutomaticBalancing/AutomaticBalancingLedger", ledgerModel);
		}


		public override ActionResult FilterConfiguration(string filterId) {
			// Filter configuration is delegated to the Edit action of the AutomaticBalancingFilter
			// controller, keyed by the same id.
			return RedirectToAction("Edit", ControllerTools.GetEntityControllerName(typeof(AutomaticBalancingFilter)), new { id = filterId });
		}

		[HttpPost]
		public ActionResult ReloadGrid(
			[Bind(Prefix = FILTER_MODEL_PREFIX)] AutomaticBalancingFilter filterModel) {

			// Clearing the owner property before validation and binding work comes first in every
			// filter action here.
			ViewModelFactory.ClearOwnerProperty();
			ValidateFilterAndAddResultsToModelState(filterModel, null);

			if (!ModelState.IsValid) {
				// On an invalid filter the caller gets JSON errors instead of HTML, so the client
				// must handle both response types.
				return JsonWithErrors();
			}
			var model = Helper.CreateEmptyGridModel(filterModel);
			return PartialView("AutomaticBalancing/_AutomaticBalancingGrid", model);
		}

		[HttpPost]
		public override ActionResult SaveFilter(
			[Bind(Prefix = FILTER_MODEL_PREFIX)] AutomaticBalancingFilter filter) {
			//actions defined in base class
			return base.SaveFilter(filter);
		}

		[HttpPost]
		public override ActionResult UpdateFilter(
			[Bind(Prefix = FILTER_MODEL_PREFIX)] AutomaticBalancingFilter filter) {
			//actions defined in base class
			return base.UpdateFilter(filter);
		}

		[HttpPost]
		public JsonResult Items(
			[DataSourceRequest]DataSourceRequest request,
			[Bind(Prefix = FILTER_MODEL_PREFIX)] AutomaticBalancingFilter filterModel) {
			
			ViewModelFactory.ClearOwnerProperty();
			ValidateFilterAndAddResultsToModelState(filterModel, null);

			if (!ModelState.IsValid) {
				return JsonWithErrors();
			}
			// The Kendo request carries paging, sorting and grouping for the helper; the filter
			// only narrows which transfers appear.
			var items = Helper.GetItems(filterModel, request);
			return Json(items);
		}

	
		[HttpPost]
		public JsonResult BalanceAllAccounts([DataSourceRequest]DataSourceRequest request,
			[Bind(Prefix = FILTER_MODEL_PREFIX)] AutomaticBalancingFilter filterModel, string pivotAccountId) {

			ViewModelFactory.ClearOwnerProperty();
			// This and the other two balancing actions go through ValidateFilterForBalancing,
			// which adds the balancing validation tag that Items and ReloadGrid do not pass.
			ValidateFilterForBalancing(filterModel);

			if (!ModelState.IsValid) {
				return JsonWithErrors();
			}
			var items = Helper.GetAllAccountsResponseModel(pivotAccountId, filterModel, request);
			return Json(items);
		}

	
		[HttpPost]
		public JsonResult BalanceInsidePools([DataSourceRequest]DataSourceRequest request,
			[Bind(Prefix = FILTER_MODEL_PREFIX)] AutomaticBalancingFilter filterModel, Dictionary<string, string> pivotAccountIds) {

			ViewModelFactory.ClearOwnerProperty();
			ValidateFilterForBalancing(filterModel);

			if (!ModelState.IsValid) {
				return JsonWithErrors();
			}
			// The pivot dictionary is passed unchanged to the helper, which decides what its keys
			// mean.
			var items = Helper.GetInsidePoolsResponseModel(pivotAccountIds, filterModel, request);
			return Json(items);
		}

		[HttpPost]
		public JsonResult BalanceBetweenPools([DataSourceRequest]DataSourceRequest request,
			[Bind(Prefix = FILTER_MODEL_PREFIX)] AutomaticBalancingFilter filterModel, Dictionary<string, string> pivotAccountIds, string superPivotAccountId) {

			ViewModelFactory.ClearOwnerProperty();
			ValidateFilterForBalancing(filterModel);

			if (!ModelState.IsValid) {
				return JsonWithErrors();
			}
			// Same as BalanceInsidePools, plus superPivotAccountId for the balance between pools.
			var items = Helper.GetBetweenPoolsResponseModel(pivotAccountIds, superPivotAccountId, filterModel, request);
			return Json(items);
		}

		#region Balancing Transfers Popup Actions

		[HttpPost]
		public ActionResult PopUpEdit(BalancingTransferDTO model) {
			PrepareViewModel(typeof(BalancingTransferPopUpVMConfigurator));
			var entity = new EntityWithExtenders<BalancingTransferVM, long>();
			// A null DTO or an Id of 0 opens a fresh template, so a proposal the client has not
			// yet saved edits as new.
			if (model == null || model.Id == 0L) {
				entity = CreateNewTemplateWithExtenders<BalancingTransferVM, long>(false);
			}
			else {
				// The posted DTO itself is mapped, with IsForSave=false given to the mapping, and
				// then turned into the view model; nothing here reads the stored transfer.
				var transfer = Mapper.Map<BalancingTransferDTO, BalancingTransfer>(model, opts => {
					opts.Items["IsForSave"] = false;
				});
				var transferVm = Mapper.Map<BalancingTransfer, BalancingTransferVM>(transfer);
				entity.Entity = transferVm;
			}
			return View("PopUpCard", entity);
		}

		[HttpPost]
		public ActionResult ValidateTransfer(EntityWithExtenders<BalancingTransferVM, long> entity) {
			if (entity == null) {
				throw new ArgumentNullException(nameof(entity));
			}
			// Invalid input re-renders PopUpCard with its errors; valid input goes VM to entity to
			// DTO and is returned as JSON for the client row.
			if (!ModelState.IsValid) {
				return GetValidatedView<BalancingTransferVM, long, ConfiguredCardModel<BalancingTransferPopUpVMConfigurator>>(entity, "PopUpCard");
			}
			var bt = Mapper.Map<BalancingTransferVM, BalancingTransfer>(entity.Entity);
			var dto = Mapper.Map<BalancingTransfer, BalancingTransferDTO>(bt);
			return Json(dto);
		}

		/// <summary>
		/// The whole body runs inside DoActionWithJsonStatus and returns the serialized JSON
		/// string; the DTOs are mapped with IsForSave=true before saveAction receives them.
		/// </summary>
		private string SaveTransfers(Action<IEnumerable<BalancingTransfer>> saveAction, IEnumerable<BalancingTransferDTO> models) {
			return CustomTaskController.DoActionWithJsonStatus(() => {
				var transfers = Mapper.Map<IEnumerable<BalancingTransferDTO>, IEnumerable<BalancingTransfer>>(models, opts => {
					opts.Items["IsForSave"] = true;
				}).ToList();

				saveAction(transfers);
				// Optional checks do not block the save; a failure only swaps the success text for
				// a warning. They process the saved transfers' warnings again (cleared, then set back): in a
				// transaction, or the warnings' store commits the cleared text alone.
				var isOptionalValid = IocContainer.Get<ISessionHelper>().DoInTransaction(repo => repo.IsOptionalValid(transfers), BalTransferRepo);

				var linkSB = PooledStringBuilder.Get(512);
				linkSB.Append("</br></br><a target = '_blank' href = '");
				// The link opens the BalancingTransfer list filtered to the saved ids; these are
				// read only after saveAction has run.
				var listPath = ControllerTools.GetListTaskLink(typeof(BalancingTransfer).FullName);
				linkSB.Append(listPath).Append('?');
				// add filter properties
				linkSB.Append("filterPropertyPath=").Append(HttpUtility.UrlEncode((string)new PropertyPathInfo((Expression<Func<BalancingTransfer, long>>)(e => e.Id))));
				// For example, ids 12 and 15 give "12,15", which UrlEncode writes as "12%2c15".
				linkSB.Append("&filterValue=").Append(HttpUtility.UrlEncode(string.Join(",", (transfers.Select(c => c.Id)))));
				// The "d" format writes the enum's numeric value, not its name.
				linkSB.Append("&filterOperator=").Append(FilterOperator.In.ToString("d"));
				linkSB.Append("' >").Append(SR.ShowSavedTransfers).Append("</a>");
				var linkSt = PooledStringBuilder.GetStringAndRelease(linkSB);

				var warningMsg = "<span class='glyphicon glyphicon-alert' aria-hidden='true' style='color:red'></span> " + SR.OptionalValidationWarningMsg;
				// Either way the link is appended; only the lead text changes between the success
				// text and the red warning icon with its text.
				var message = isOptionalValid ? SR.NewTransfersSavedMsg + linkSt : warningMsg + linkSt;
				return JSON.SerializeObject(new { status = "succeed", message });
			});
		}

		[HttpPost]
		public ActionResult SaveNewTransfers(IEnumerable<BalancingTransferDTO> models) {
			// Optional checks do not block the proposals' save: saved past them, the transfers keep their warnings (ToComplete).
			return Content(SaveTransfers(transfers => {
				// The skip context is disposed as soon as Update returns, so the optional check in
				// SaveTransfers runs without it.
				using (IocContainer.Get<IOprnContext>().AddContext(MiroLin.BL.Validation.EntityValidationContext.SkipOptionalValidation))
					BalTransferRepo.Update(transfers);
			}, models), "application/json");
		}

		private void ValidateFilterForBalancing(AutomaticBalancingFilter filterModel) {
			// The trailing null is passed on as the last argument of the base validation call.
			ValidateFilterAndAddResultsToModelState(filterModel, AutomaticBalancingFilterValidator.BalancingValidationTag, null);
		}
		#endregion


	}
}

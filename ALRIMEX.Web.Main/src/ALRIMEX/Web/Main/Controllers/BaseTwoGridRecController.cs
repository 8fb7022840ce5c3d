/*
 * Drives a manual reconciliation screen that shows two statement grids, A and B, side by side
 * under one shared filter, and lets the user reconcile, pre-reconcile, cancel, pre-cancel and
 * comment on the rows they select. Index and Configuration build a ManualRcnLedgerModel inside a
 * session transaction. Each starts from filters taken from a kept temporary filter, a saved
 * configuration or the request, splits them per grid through the shared statement helper, and asks
 * each grid's own controller for its grid model. The POST actions hand the selected id and version
 * pairs to the reconciliation result repository and turn its answer into a JSON status message.
 * Comments, the info panel and the Excel export follow the same A/B pattern. Each entity
 * controller fetched from the container is released after use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Web.Mvc;
using System.Web.Routing;
using AutoMapper;
using Kendo.Mvc.UI;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.RecEngine.Helpers;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Logging;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Controllers.Reconciliation;
using ALRIMEX.Web.Main.Models;
using ALRIMEX.Web.Main.Models.Comments;
using ALRIMEX.Web.Main.Models.DashboardModels;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using ALRIMEX.Web.Main.Models.ManualReconciliation;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using ALRIMEX.Web.Main.Models.TaskModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ALRIMEX.Web.Main.Controllers
{
	/// <summary>
	/// Base controller for a two-grid reconciliation page whose own entity is the shared statement
	/// type. Grids A and B are served by TEntityAController and TEntityBController, and proposals
	/// come from TRcnResultController. Subclasses supply the grid filter transformation, the info
	/// view name, the description text and the approval-message and date-popup settings.
	/// </summary>
	public abstract class BaseTwoGridRecController<TSharedEntity, TSharedId, TSharedIndexModel, TFRContainerShared, TEntityA, TIdA, TEntityAController, TIndexModelA, TFRContainerA, TEntityB, TIdB, TEntityBController, TIndexModelB, TFRContainerB, TRcnResult, TEntALink, TEntBLink, TStatisticsBase, TProcess, TRcnRule, TAccBal1, TAccBal2, TAcc1, TAcc2, TOriginEnt1, TOriginEnt2, TRcnResultVm, TRcnResultController, TRcnInfoModel> : BaseGridController<TSharedEntity, TSharedId, TSharedIndexModel, TFRContainerShared>,
		IDashboardModelController
		where TSharedEntity : class, IEntity<TSharedId>
		where TSharedId : IEquatable<TSharedId>
		where TSharedIndexModel : BaseReadOnlyModel<TSharedEntity, TSharedId>
		where TFRContainerShared : RcnResultRights<TRcnResult>, new()
		where TEntityA : EntityVersioned<TIdA>, IRcnStatement<TEntityA, TIdA, TRcnResult, TEntALink, TOriginEnt1>, new()
		where TIdA : struct, IEquatable<TIdA>
		where TEntityAController : BaseGridController<TEntityA, TIdA, TIndexModelA, TFRContainerA>
		where TIndexModelA : BaseReadOnlyModel<TEntityA, TIdA>
		where TFRContainerA : FunctionalRightsContainer, IReadRights
		where TEntityB : EntityVersioned<TIdB>, IRcnStatement<TEntityB, TIdB, TRcnResult, TEntBLink, TOriginEnt2>, new()
		where TIdB : struct, IEquatable<TIdB>
		where TEntityBController : BaseGridController<TEntityB, TIdB, TIndexModelB, TFRContainerB>
		where TIndexModelB : BaseReadOnlyModel<TEntityB, TIdB>
		where TFRContainerB : FunctionalRightsContainer, IReadRights
		where TRcnResult : RcnResultBase<TRcnResult, TEntityA, TIdA, TEntALink, TEntityB, TIdB, TEntBLink, TRcnRule, TProcess>, new()
		where TEntALink : Ent2Result<TEntityA, TIdA, TRcnResult>
		where TEntBLink : Ent2Result<TEntityB, TIdB, TRcnResult>
		where TProcess : class, IEntity<long>
		where TRcnRule : class, IEntity<long>
		where TOriginEnt1 : IOrigin
		where TOriginEnt2 : IOrigin
		where TRcnResultVm : TRcnResult
		where TRcnResultController : BaseEntityController<TRcnResultVm, long>, IControllerWithLayouts, IRcnResultController<long, TIdA, TIdB>
		where TRcnInfoModel : RcnInfoModel, new()
	{
		private Lazy<IRcnABResultControllerHelper<TRcnResult, TEntityA, TIdA, TEntALink, TEntityB, TIdB, TEntBLink, TRcnRule, TProcess>> _rcnResultHelper;

		protected BaseTwoGridRecController(Lazy<IBaseGridControllerHelper<TSharedEntity, TSharedId>> gridControllerHelper,
		    IRcnResultBaseRepository<TRcnResult, TEntityA, TIdA, TEntALink, TEntityB, TIdB, TEntBLink, TStatisticsBase
			, TProcess
			, TRcnRule
			, TAccBal1
			, TAccBal2
			, TAcc1
			, TAcc2
			, TOriginEnt1, TOriginEnt2, TFRContainerShared> rcnResultRepo,
			MiroLin.Tech.BL.Comments.ICommentRepository commentRepo,
			IReconciliationSharedStatementHelper<TSharedEntity, TSharedId> sharedStatementHelper)
				: base(gridControllerHelper)
		{
			// The result repository is kept for the whole request and serves all four
			// reconcile-style actions below.
			RcnResultRepo = rcnResultRepo;
			// The result helper is resolved from the container only on the first read of
			// RcnResultHelper, so building the controller does not resolve it.
			_rcnResultHelper = new Lazy<IRcnABResultControllerHelper<TRcnResult, TEntityA, TIdA, TEntALink, TEntityB, TIdB, TEntBLink, TRcnRule, TProcess>>(IocContainer.Get<IRcnABResultControllerHelper<TRcnResult, TEntityA, TIdA, TEntALink, TEntityB, TIdB, TEntBLink, TRcnRule, TProcess>>);
			// The mapper is also resolved lazily. It is used to map filter lists and filter
			// settings when configurations are loaded and grids are split.
			Mapper = new Lazy<IMapperHelper>(IocContainer.Get<IMapperHelper>);
			CommentRepo = commentRepo;
			// An entity-specific comment repository is resolved only when the A entity type has
			// its own comment type; otherwise CommentEntityARepo stays null, and the comment
			// methods fall back to the generic CommentRepo keyed by entity type and id string.
			if (CommentsHelper.HasEntityOwnComments(typeof(TEntityA)))
			{
				// The closed repository type is built at run time from the entity's comment type
				// and TIdA, then cast. If the resolved object does not implement the base
				// interface, the as cast leaves the property null.
				CommentEntityARepo = IocContainer.Get(typeof(IEntityCommentRepository<,>).MakeGenericType(CommentsHelper.GetCommentTypeByEntityType(typeof(TEntityA)), typeof(TIdA))) as IEntityCommentBaseRepository<TIdA>;
			}
			if (CommentsHelper.HasEntityOwnComments(typeof(TEntityB)))
			{
				// Same resolution for the B side, closed over TIdB, with the same null fallback to
				// CommentRepo.
				CommentEntityBRepo = IocContainer.Get(typeof(IEntityCommentRepository<,>).MakeGenericType(CommentsHelper.GetCommentTypeByEntityType(typeof(TEntityB)), typeof(TIdB))) as IEntityCommentBaseRepository<TIdB>;
			}
			SharedStatementHelper = sharedStatementHelper;
		}

		public IRcnResultBaseRepository<TRcnResult, TEntityA, TIdA, TEntALink, TEntityB, TIdB, TEntBLink, TStatisticsBase, TProcess, TRcnRule, TAccBal1, TAccBal2, TAcc1, TAcc2, TOriginEnt1, TOriginEnt2, TFRContainerShared> RcnResultRepo { get; private set; }

		public IRcnABResultControllerHelper<TRcnResult, TEntityA, TIdA, TEntALink, TEntityB, TIdB, TEntBLink, TRcnRule, TProcess> RcnResultHelper => _rcnResultHelper.Value;

		protected abstract bool ShowPopupWithRcnDate { get; }

		protected Lazy<IMapperHelper> Mapper { get; }

		protected IReconciliationSharedStatementHelper<TSharedEntity, TSharedId> SharedStatementHelper { get; }

		protected ICommentRepository CommentRepo { get; }

		protected IEntityCommentBaseRepository<TIdA> CommentEntityARepo { get; }

		protected IEntityCommentBaseRepository<TIdB> CommentEntityBRepo { get; }

		protected abstract bool GetReconciliationApprovalMessageSettings();

		protected abstract bool GetPreRecChangeApprovalMessageSettings();

		protected override void Dispose(bool disposing)
		{
			// Clearing these references before base disposal means any later read of
			// RcnResultHelper or RcnResultRepo on this instance throws a NullReferenceException.
			RcnResultRepo = null;
			_rcnResultHelper = null;

			base.Dispose(disposing);
		}

		protected override void InitializeScriptsForIndex()
		{
			// The base scripts are added first; this method then adds one more custom grid script
			// under the customLocalizationScript key.
			base.InitializeScriptsForIndex();

			// The builder comes from a pool and goes back to it in GetStringAndRelease at the end,
			// so it must not be touched after that call.
			StringBuilder script = PooledStringBuilder.Get(512);
			script.Append("window.rcn = window.rcn || {};");
			// Publishes the field names of the Id and Ver properties of both statement types. The
			// client script can then read row ids and versions from either grid without knowing
			// the entity types.
			script.Append("window.rcn.propertyPaths = {")
				.Append("ent1Id: \"")
				.Append(new PropertyPathInfo((Expression<Func<TEntityA, TIdA>>)(e => e.Id)).PropertyPath_AsFieldName).Append("\"  ,")
				.Append("ent1Ver: \"")
				.Append(new PropertyPathInfo((Expression<Func<TEntityA, int>>)(e => e.Ver)).PropertyPath_AsFieldName).Append("\" ,")
				.Append("ent2Id: \"")
				.Append(new PropertyPathInfo((Expression<Func<TEntityB, TIdB>>)(e => e.Id)).PropertyPath_AsFieldName).Append("\"  ,")
				.Append("ent2Ver: \"")
				.Append(new PropertyPathInfo((Expression<Func<TEntityB, int>>)(e => e.Ver)).PropertyPath_AsFieldName).Append("\"  ")
			.Append("};");

			// The lambda arguments (0 and nulls) are never passed to anything; they only let
			// GetActionLink find the action method. The three URLs point at the result
			// controller's add-statement, create-result and discrepancy actions.
			script.Append("window.rcn.url = {")
				.Append("addStatement: \"/").Append(ControllerTools.GetActionLink<TRcnResultController>(a => a.AddStatement(0, null, null))) .Append("\"  ,")
				.Append("createResult: \"/").Append(ControllerTools.GetActionLink<TRcnResultController>(a => a.CreateRcnResult(null, null, null))).Append("\"  ,")
				.Append("getDiscrForResult: \"/").Append(ControllerTools.GetActionLink<TRcnResultController>(a => a.GetDiscrepancyForResult(0))).Append("\"  ")
			.Append("};");

			// The script is registered in ViewData, so this method has to run before the view is
			// rendered. Index and FilterConfiguration call it just before returning their views.
			JavascriptHelper.AddCustomGridScript(ViewData, "customLocalizationScript", PooledStringBuilder.GetStringAndRelease(script));
		}

		protected override bool StartTaskInFilterMode()
		{
			// Index copies this value into ManualRcnLedgerModel.StartTaskInFilterMode, so the page
			// always opens in filter mode.
			return true;
		}

		protected IEnumerable<TaskConfigurationItem> GetRcnResultLayoutsList()
		{
			// A separate result controller instance is fetched from the container, and the finally
			// block returns it even when GetLayoutList throws.
			TRcnResultController controller = GetRcnResultControllerInstance();

			try
			{
				return controller.GetLayoutList(42, null);
			}
			finally
			{
				IocContainer.Release(controller);
			}
		}

		protected abstract IList<ConfigurationFilterItem> GetFiltersForGrid(IList<ConfigurationFilterItem> filterList);

		protected TRcnResultController GetRcnResultControllerInstance()
		{
			// Delegates to the static generic resolver, which casts whatever ControllerTools
			// returns for the type. Callers are expected to release the instance through
			// IocContainer.Release.
			return GetRcnEntityController<TRcnResultController>();
		}

		protected string GetDescription(GridFilterModel filterModel)
		{
			// Builds a fresh info model from the filter and passes it to the subclass's
			// description formatter. GetTwoGridExcel uses this for the export description.
			return GetDescription(FillInfoModel(filterModel));
		}

		protected virtual TRcnInfoModel FillInfoModel(GridFilterModel filterModel)
		{
			// TRcnInfoModel needs a parameterless constructor (the new() constraint). Its Init
			// receives the controller context and the filter, and virtual overrides may fill more.
			TRcnInfoModel infoModel = new TRcnInfoModel();
			infoModel.Init(ControllerContext, filterModel);

			return infoModel;
		}

		protected abstract string GetGridInfoViewName();

		protected abstract string GetDescription(TRcnInfoModel model);

		protected virtual ReconcileDialogModel FillReconcileModal()
		{
			// Returning null here leaves ManualRcnLedgerModel.ReconcileModal empty unless a
			// subclass overrides this to supply the reconcile dialog.
			return null;
		}

		protected virtual void OnReconcileModalFilled(RcnResultModel model)
		{
		}

		protected override void FillActions(UserActionsModel model)
		{
			// The base actions and the configuration actions are added first, because the removal
			// below looks for one of them.
			base.FillActions(model);
			FillConfigurationActions(model);

			// First throws InvalidOperationException when no action has this HTML id, so the list
			// filled above must always contain it.
			model.UserActionsList.Remove(
				model.UserActionsList.First(a => a.ActionHtmlId == "action-saveas-condition"));
		}

		protected override void ExecuteFilterBeforeSave(GridFilterModel filterModel)
		{
			// Guard clause: this method cannot run without a filter model.
			if (filterModel == null)
				throw new ArgumentNullException("filterModel");

			// The subclass turns the shared filters into grid filters. The helper then
			// reconfigures them separately for A and B, and a null result leaves that grid's
			// Filters null.
			IList<ConfigurationFilterItem> filtersList = GetFiltersForGrid(filterModel.Filters);
			// These fixed parameters (view "0", page 0, 10 rows, plain grid) only drive the grid
			// model build that runs before a filter is saved.
			var paramsA = new EntityModelParams
			{
				ViewId = "0",
				Page = 0,
				PageSize = 10,
				ShowMode = GridShowMode.Grid,
				Filters = SharedStatementHelper.ReConfigureGridAFilter(filtersList)?.ToList()
			};
			var paramsB = new EntityModelParams()
			{
				ViewId = "0",
				Page = 0,
				PageSize = 10,
				ShowMode = GridShowMode.Grid,
				Filters = SharedStatementHelper.ReConfigureGridBFilter(filtersList)?.ToList()
			};

			// Each grid model is built through its own entity controller, the same way Index
			// builds them, using the reconfigured A and B filter lists.
			GetRcnEntityGridModel<TEntityA, TIdA, TEntityAController, TIndexModelA, TFRContainerA>(paramsA);
			GetRcnEntityGridModel<TEntityB, TIdB, TEntityBController, TIndexModelB, TFRContainerB>(paramsB);
		}

		private int GetIntFromRequest(string name, int def)
		{
			// A missing key returns the default. A key that is present but not an integer makes
			// int.Parse throw a FormatException; for example g1Page=abc throws, while a missing
			// g1Page yields 1.
			if (!Request.Params.AllKeys.Contains(name))
			{
				return def;
			}
			return int.Parse(Request.Params[name]);
		}

		[ReadOnlyContext]
		[ActionTypeActivityLog(ActionType.Open)]
		public override ActionResult Index(string filterId, string viewId, GridShowMode showMode = GridShowMode.Auto, int page = 1, int pageSize = -1, string filterValue = null,
			string filterPropertyPath = null, string filterOperator = null, bool filterEncoded = false, GridFilterModel filterModel = null, string filter = null)
		{
			// The open event is logged with a link to the current URL before any model work
			// starts.
			Logger.LogOpenMessage(GetAHrefForCurrentUrl());

			// Page and page size for each grid come from query or form keys g1Page, g2Page,
			// g1PageSize and g2PageSize, with defaults of 1 and 10. A kept filter or a saved
			// configuration may override them below.
			int g1Page = GetIntFromRequest("g1Page", 1);
			int g2Page = GetIntFromRequest("g2Page", 1);
			int g1PageSize = GetIntFromRequest("g1PageSize", 10);
			int g2PageSize = GetIntFromRequest("g2PageSize", 10);

			// The approval-message flags come from the abstract settings methods, so each subclass
			// decides whether the client asks for confirmation before reconciling or changing a
			// pre-reconciliation.
			var model = new ManualRcnLedgerModel(ControllerContext)
			{
				StartTaskInFilterMode = StartTaskInFilterMode(),
				ShowApprovalMessageForReconciliation = GetReconciliationApprovalMessageSettings(), ShowApprovalMessageForChangePreRec = GetPreRecChangeApprovalMessageSettings()
			};

			ActionResult res = null;
			// The whole model build, including both grid model builds and the view creation, runs
			// in one session transaction. The result is passed out through the captured res
			// variable.
			IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
			{
				string qfAViewId = null;
				string qfBViewId = null;
				// A filterId that does not parse, including null, leaves configId at 0, and the
				// filter list, the expression and the saved-configuration lookup all use that 0.
				long.TryParse(filterId, out long configId);
				model.Filters = FilterHelper.GetFiltersForList(ControllerContext, configId, GetRequiredFilters());
				model.FilterExpressionString = FilterExpressionString(configId);

				EntityFilterParameters filterConfigurationSettigns = null;
				List<ConfigurationFilterItem> filterItems = null;

				// A kept temporary filter is used only when the request carries a keepFilter key.
				// The as cast gives null if the stored object is not a GridFilterModel.
				var tempModel = Request.Params.AllKeys.Contains("keepFilter") ? GetTempFilter() as GridFilterModel : null;

				if (tempModel != null)
				{
					// Each configuration parameter is cast to a ConfigurationFilterItem. The
					// values the user entered are then copied onto it from the kept model's filter
					// list with the same property path.
					filterItems = tempModel.ConfigurationParameters.Filters.Select(x => (ConfigurationFilterItem)x).ToList();

					foreach (ConfigurationFilterItem fi in filterItems)
					{
						ConfigurationFilterItem filteritem = tempModel.Filters.Find(x => x.PropertyPath == fi.PropertyPath);
						if (filteritem != null)
						{
							fi.FilterList = filteritem.FilterList;

							// The matching configuration parameter takes the operator of the first
							// entered value. This needs FilterList to have at least one item
							// whenever a path matches.
							tempModel.ConfigurationParameters.Filters.First(x => ((EntityFilterParameter)x).PropertyPath == fi.PropertyPath).Operator = filteritem.FilterList[0].Operator;
						}
					}
					filterConfigurationSettigns = tempModel.ConfigurationParameters;
					// Stored page numbers and sizes of zero or less fall back to 1 and 10. For
					// example, a stored A page of 0 with size 25 gives page 1 and size 25.
					g1Page = ((tempModel.GridAConfiguration.Page > 0) ? tempModel.GridAConfiguration.Page : 1);
					g2Page = ((tempModel.GridBConfiguration.Page > 0) ? tempModel.GridBConfiguration.Page : 1);
					g1PageSize = ((tempModel.GridAConfiguration.PageSize > 0) ? tempModel.GridAConfiguration.PageSize : 10);
					g2PageSize = ((tempModel.GridBConfiguration.PageSize > 0) ? tempModel.GridBConfiguration.PageSize : 10);
					// Only the view ids are taken from the kept configuration; the page sizes it
					// returns are discarded, because the sizes were already set just above.
					var (viewAId, _, viewBId, _) = GridControllerHelper.GetMultiGridViewsFromFilter(filterConfigurationSettigns, typeof(TEntityA), typeof(TEntityB));
					qfAViewId = viewAId?.ToStringInvariant();
					qfBViewId = viewBId?.ToStringInvariant();
				}
				else
				{
					// A saved, non-predefined configuration gives the filters, settings, views and
					// page sizes. Page numbers keep their request values, and when the lookup
					// fails filterItems stays null.
					if (TryGetConfigByFilterId(configId, out filterItems, out filterConfigurationSettigns, out var paramsA, out var paramsB))
					{
						qfAViewId = paramsA.ViewId;
						qfBViewId = paramsB.ViewId;
						g1PageSize = paramsA.PageSize;
						g2PageSize = paramsB.PageSize;
					}
				}

				// A single quick filter passed in the URL (value, path, operator) is appended to
				// whatever filters were loaded, or becomes the only one.
				if (!string.IsNullOrWhiteSpace(filterPropertyPath))
				{
					ConfigurationFilterItem qfi = GridControllerHelper.GetIndexFilterParameter(filterValue, filterPropertyPath, filterOperator);

					if (filterItems == null)
					{
						filterItems = new List<ConfigurationFilterItem> {qfi};
					}
					else
					{
						filterItems.Add(qfi);
					}
				}

				// Filters posted in filterModel are appended last, so a request can combine a
				// saved configuration, a URL quick filter and posted filters. When nothing was
				// loaded before, the posted list itself becomes filterItems.
				var filters = filterModel?.Filters;
				if (filters?.Count > 0)
				{
					if (filterItems == null)
					{
						filterItems = filters;
					}
					else
					{
						filterItems.AddRange(filters);
					}
				}

				bool noDataAGrid = false;
				bool noDataBGrid = false;

				// The filter model and the per-grid hidden flags are set only when some filter
				// source gave a list. Otherwise model.FilterModel stays unset and neither grid is
				// hidden.
				if (filterItems != null)
				{
					model.FilterModel = GetGridFilterModel(filterItems, filterConfigurationSettigns);
					noDataAGrid = model.FilterModel.GridAConfiguration.IsHidden;
					noDataBGrid = model.FilterModel.GridBConfiguration.IsHidden;
				}

				// Data loads only when at least one filter exists and no required filter is empty.
				// A null filterItems compares as false, so a page with no filters opens without
				// data.
				bool loadData = filterItems?.Count > 0;
				GridFilterModel filterModelQf = GetFilterModel(0, true);
				// The emptiness check runs against a quick-filter model for id 0. An empty result
				// means every required filter has a value.
				bool noReqaiuredFiltersNow = model.GetEmptyRequiredFilter(filterModelQf).IsNullOrEmpty();
				loadData = loadData && noReqaiuredFiltersNow;

				// Grid A loads data only if loading is allowed overall and grid A is not hidden by
				// the filters. A missing view id falls back to "0".
				var entityA = new EntityModelParams
				{
					LoadData = loadData && !noDataAGrid,
					ViewId = qfAViewId ?? "0",
					Page = g1Page,
					PageSize = g1PageSize
				};
				var entityB = new EntityModelParams
				{
					LoadData = loadData && !noDataBGrid,
					ViewId = qfBViewId ?? "0",
					Page = g2Page,
					PageSize = g2PageSize
				};
				// The call order matters: the grid models must exist before InitGridABConfigForQf
				// reads their layout lists, and DoCommonInit needs model.FilterModel for the info
				// panel.
				InitEntityABModel(model, filterItems, entityA, entityB);
				DoCommonInit(model);
				// Required filters are merged into the filter model after the grid models are
				// built, so the grids receive the filters without the added required entries.
				ReconfigGridFilters(model);

				// When a required filter is still empty, the page opens in configuration mode with
				// the quick filter prefilled from the saved configuration. This path expects
				// model.FilterModel to be set.
				if (!noReqaiuredFiltersNow)
				{
					InitQfBySavedFilter(model);
					InitGridABConfigForQf(model);
					model.IsConfigurationMode = true;
				}
				else if (model.IsFilterRequired())
				{
					model.QFModel = GetFilterModel(0, true);
					InitGridABConfigForQf(model);
				}

				// The script registration has to happen before View is built, so that ViewData
				// carries the rcn script into the ManualRcnLedger view.
				InitializeScriptsForIndex();
				res = View("ManualRcnLedger", model);
			});
			return res;
		}

		private GridFilterModel GetGridFilterModel(List<ConfigurationFilterItem> filterItems
			, EntityFilterParameters filterConfigurationSettigns)
		{
			// The filter model is marked as multi-grid. Each grid's hidden flag comes from the
			// shared helper's judgement of the same filter list, and the quick-filter
			// configuration is taken from the shared index model.
			return new GridFilterModel
			{
				Filters = filterItems,
				IsMultiGrid = true,
				ConfigurationParameters = filterConfigurationSettigns,
				QfConfiguration = BaseGridModel.Instance<TSharedIndexModel>(SavedConfigSuffix, ContextDependentFilters).QfConfiguration,
				GridAConfiguration =
				{
					IsHidden = SharedStatementHelper.IsGridAHidden(filterItems)
				},
				GridBConfiguration =
				{
					IsHidden = SharedStatementHelper.IsGridBHidden(filterItems)
				}
			};
		}

		private bool TryGetConfigByFilterId(long filterId, out List<ConfigurationFilterItem> filterItems, out EntityFilterParameters filterConfigurationSettigns, out EntityModelParams entityA, out EntityModelParams entityB)
		{
			// All out values start as null, so callers get nulls whenever the method returns
			// false.
			entityA = entityB = null;
			filterConfigurationSettigns = null;
			filterItems = null;

			// A missing configuration, or an id in the predefined range, makes the lookup fail.
			// For those ids Index keeps its request paging and Configuration falls back to
			// GetFilterModel.
			EntityFilterParameters filterParam = GridControllerHelper.LoadTaskSettingsFilter(filterId.ToStringInvariant());

			if (filterParam == null || EntityProjectionSettingParameters.IsPredefinedeId(filterId))
				return false;

			entityA = new EntityModelParams();
			entityB = new EntityModelParams();

			// The saved configuration holds a view id and an optional page size for each grid
			// entity type.
			var (viewIdA, pageSizeA, viewIdB, pageSizeB) = GridControllerHelper.GetMultiGridViewsFromFilter(filterParam, typeof(TEntityA), typeof(TEntityB));
			entityA.ViewId = viewIdA?.ToStringInvariant();
			entityB.ViewId = viewIdB?.ToStringInvariant();
			// A missing page size keeps the default here, and the values are copied to the grid
			// parameters as they are.
			entityA.PageSize = pageSizeA ?? entityA.PageSize;
			entityB.PageSize = pageSizeB ?? entityB.PageSize;
			// A FilterHelper bound to the shared entity type turns the saved parameters into
			// configuration filter items. Its parameters are then mapped into a new
			// EntityFilterParameters for the caller.
			var filterHelper = new FilterHelper();
			filterHelper.Init(filterParam, typeof(TSharedEntity));
			filterItems = filterHelper.GetConfigurationModel(ControllerContext).Filters;
			filterConfigurationSettigns = Mapper.Value.GlobalMapper.Map<EntityFilterParameters>(filterHelper.ConfigurationParameters);
			return true;
		}

		private void ReconfigGridFilters(ManualRcnLedgerModel model)
		{
			// Nothing is done when no filter model was built, for example when Index found no
			// filter source.
			if (model?.FilterModel == null)
				return;

			// Required filters are merged in after the subclass transformation. A required path
			// already in the list is only flagged as required, and one not in the list is appended
			// as it is.
			IList<ConfigurationFilterItem> list = GetFiltersForGrid(Mapper.Value.GlobalMapper.Map<List<ConfigurationFilterItem>>(model.FilterModel.Filters));
			foreach (ConfigurationFilterItem required in GetRequiredFilters())
			{
				ConfigurationFilterItem local = list.FirstOrDefault(x => x.PropertyPath == required.PropertyPath);
				if (local == null)
					list.Add(required);
				else
					local.IsRequired = true;
			}

			// AsList turns the IList returned by the subclass into the List the filter model
			// stores.
			model.FilterModel.Filters = list.AsList();
		}

		private FilterGridTaskModel GetRcnEntityGridModel<TEntity, TId, TController, TGridModel, TFRCont>(
			EntityModelParams modelParams)
			where TEntity : class, IEntity<TId>, new()
			where TId : IEquatable<TId>
			where TController : BaseGridController<TEntity, TId, TGridModel, TFRCont>
			where TGridModel : BaseReadOnlyModel<TEntity, TId>
			where TFRCont : FunctionalRightsContainer, IReadRights
		{
			// A null Filters means both that UpgrageModelByFilters does nothing and that
			// GetGridConfiguration receives no prefilter.
			List<ConfigurationFilterItem> filters = modelParams.Filters;

			// The entity controller is fetched from the container, and the finally block releases
			// it after its context, filter list, layouts and expression have been read.
			TController controller = GetRcnEntityController<TController>();

			try
			{
				// A grid model kept in the session under the keepFilter value takes precedence,
				// and its stored view, filter, paging, grouping and key are replayed.
				EntireGridModel tempModel = IocContainer.Get<IModelSessionStore<TEntity, TId>>().GetModel(Request.Params["keepFilter"]);
				TGridModel gridModel = BaseGridModel.Instance<TGridModel>(SavedConfigSuffix, null); 
				if (tempModel != null)
				{
					gridModel.Init(tempModel.ModelContext,
								   tempModel.ConfigurationView,
								   tempModel.ConfigurationFilter,
								   tempModel.ShowMode,
								   tempModel.PageNumber,
								   tempModel.PageSize,
								   tempModel.LoadData,
								   tempModel.ViewId,
								   tempModel.FilterId,
								   tempModel.PreFilter,
								   false,
								   tempModel.GroupingLevel,
								   tempModel.Key,
								   GetCurrentUserPersonalProfileId());
				}
				else
				{
					// Without a kept model the entity controller builds the grid configuration
					// from the view id, paging and load flag, with the filters cast to
					// FilterParameter as the prefilter.
					gridModel = controller.GetGridConfiguration(modelParams.ShowMode, String.Empty, modelParams.ViewId,
				modelParams.Page, modelParams.PageSize, modelParams.LoadData, filters == null ? null : new List<FilterParameter>(filters.ConvertAll(f => (FilterParameter)f)));
				}

				// When filters are given, the grid configuration is replaced by an unsaved one, so
				// the grid shows the current shared filters rather than its saved ones.
				UpgrageModelByFilters(gridModel, filters);
				if (gridModel.ConfigurationModel != null)
				{
					// The multi-grid flag is set only when a configuration model exists. It is set
					// after the upgrade above, so the flag lands on the configuration built there.
					gridModel.ConfigurationModel.FilterModel.IsMultiGrid = true;
				}
				// The task model collects the grid with its filter list, its layouts (using the
				// DEFVIEW_REC layout key) and its filter expression, all taken from the same
				// entity controller.
				return new FilterGridTaskModel(controller.ControllerContext, typeof(TEntity), GetGridInfoViewName())
				{
					FiltersList = controller.GetFilterList(gridModel.GetFilterId()),
					LayoutsList = controller.GetLayoutList(gridModel.GetViewSettingsId(), "DEFVIEW_REC"),
					FilterExpressionString = controller.FilterExpressionString(gridModel.GetFilterId()),
					GridModel = gridModel
				};
			}
			finally
			{
				IocContainer.Release(controller);
			}
		}

		public override string FilterExpressionString(long filterId, EntityFilterParameters filterParams = null,
			ConfigurationFilterItem[] iFilters = null)
		{
			// Parameters without any filters are treated like no parameters, so the filter model
			// is then loaded by id alone. The expression is built from that model's filters.
			GridFilterModel filterModel = GetFilterModel(filterId, false, filterParams == null || filterParams.Filters.Count == 0 ? null : filterParams);

			return GridControllerHelper.BuildFilterExpressionString(filterModel.Filters);
		}

		private void UpgrageModelByFilters<TEntity, TId>(BaseReadOnlyModel<TEntity, TId> gridModel,
			List<ConfigurationFilterItem> filterItems)
			where TEntity : IEntity<TId> where TId : IEquatable<TId>
		{
			// A null filter list leaves the grid model as it is. An empty list still replaces the
			// configuration with one that has no filters.
			if (filterItems == null) return;

			// The layout model is built from the grid's current view parameters and calculated
			// columns, shortened for JSON, and paired with the given filters.
			var lh = new LayoutHelper();
			lh.Init(gridModel.GetParametersView(), typeof(TEntity), gridModel.GetAllCalcColumnsWithConfig());
			gridModel.LoadUnsavedConfiguration = true;
			gridModel.ConfigurationModel = new GridConfigurationModel
			{
				FilterModel = new GridFilterModel
				{
					Filters = filterItems
				},
				LayoutModel = GridControllerHelper.ShortenLayoutModelForJson(lh.GetConfigurationModel(ControllerContext))
			};
		}

		protected static T GetRcnEntityController<T>() where T : IxnedorBaseController => (T)ControllerTools.GetControllerInstance(typeof(T));

		private void InitQfBySavedFilter(ManualRcnLedgerModel model)
		{
			// The quick-filter model is reloaded for the saved configuration id. Saved filters
			// then replace the quick-filter entries that have the same property path, and saved
			// filters with no matching path are dropped.
			var newQfModel = GetFilterModel(model.FilterModel.ConfigurationParameters.Id, true);
			foreach (ConfigurationFilterItem flt in model.FilterModel.Filters)
			{
				// we need all the values to be showed, not just last one for the saved filter
				flt.FilterList.ForEach(f => f.Order = 0);
				int ind = newQfModel.Filters.FindIndex(f => f.PropertyPath == flt.PropertyPath);
				if (ind != -1)
				{
					newQfModel.Filters[ind] = flt;
				}
			}
			// Code, profile, default view types and layout ids of both grids are copied from the
			// saved configuration, so saving from the quick filter keeps them.
			newQfModel.ConfigurationParameters.Code = model.FilterModel.ConfigurationParameters.Code;
			newQfModel.ConfigurationParameters.Profile = model.FilterModel.ConfigurationParameters.Profile;
			newQfModel.ConfigurationParameters.DefaultViewTypeA = model.FilterModel.ConfigurationParameters.DefaultViewTypeA;
			newQfModel.ConfigurationParameters.DefaultViewTypeB = model.FilterModel.ConfigurationParameters.DefaultViewTypeB;
			newQfModel.ConfigurationParameters.LayAId = model.FilterModel.ConfigurationParameters.LayAId;
			newQfModel.ConfigurationParameters.LayBId = model.FilterModel.ConfigurationParameters.LayBId;
			model.QFModel = newQfModel;
		}

		private void InitGridABConfigForQf(ManualRcnLedgerModel model)
		{
			// The Rec2 configurator is registered before the quick-filter layouts are set. This
			// method reads EntityAModel and EntityBModel, so it runs after InitEntityABModel.
			SetViewModelConfiguratorInfo(typeof(EntityFilterParametersRec2VmConfigurator), null);

			model.QFModel.GridAConfiguration.AvailableLayouts = model.EntityAModel.LayoutsList;
			model.QFModel.GridBConfiguration.AvailableLayouts = model.EntityBModel.LayoutsList;
			model.QFModel.IsMultiGrid = true;
		}

		private void InitRcnResultGrid(ManualRcnLedgerModel model)
		{
			// Proposal layouts are read through their own controller instance, which
			// GetRcnResultLayoutsList releases itself.
			model.RcnResultLayoutsList = GetRcnResultLayoutsList();

			TRcnResultController controller = GetRcnResultControllerInstance();

			// Both routes target the result controller's own area and name, so the client loads
			// proposals and the reconcile button info from that controller.
			model.LoadRcnResultGridRoute = new RouteValueDictionary
			{
				{ "area", controller.ControllerArea },
				{ "controller", controller.ControllerName },
				{ "action", "LoadPropositions" }
			};

			model.GetInfoAboutRecCancelBtnRoute = new RouteValueDictionary
			{
				{ "area", controller.ControllerArea },
				{ "controller", controller.ControllerName },
				{ "action", "GetInfoAboutReconcileBtnInPropositions" }
			};

			// The controller is released once its area and name have been copied into the two
			// routes.
			IocContainer.Release(controller);
		}

		private void DoCommonInit(ManualRcnLedgerModel model)
		{
			// Reconcile dialog, proposal grid, info panel and user actions are filled here for
			// both Index and Configuration. The info panel reads model.FilterModel, which may
			// still be unset at this point.
			model.ReconcileModal = FillReconcileModal();
			InitRcnResultGrid(model);
			model.InfoModel = FillInfoModel(model.FilterModel);
			model.UserActionsModel = GetUserActionsModel();
		}

		private void InitEntityABModel(ManualRcnLedgerModel model, List<ConfigurationFilterItem> filterItems, EntityModelParams entityA, EntityModelParams entityB)
		{
			// Both grids are always shown as plain grids, whatever show mode the caller asked for.
			entityA.ShowMode = GridShowMode.Grid;
			entityB.ShowMode = GridShowMode.Grid;

			// The subclass transformation and the per-grid reconfiguration work on the mapped list
			// rather than on filterItems itself, which also backs model.FilterModel.
			List<ConfigurationFilterItem> clonedFilters = Mapper.Value.GlobalMapper.Map<List<ConfigurationFilterItem>>(filterItems);
			IList<ConfigurationFilterItem> filters = GetFiltersForGrid(clonedFilters);
			entityA.Filters = SharedStatementHelper.ReConfigureGridAFilter(filters)?.ToList();
			entityB.Filters = SharedStatementHelper.ReConfigureGridBFilter(filters)?.ToList();

			model.EntityAModel = GetRcnEntityGridModel<TEntityA, TIdA, TEntityAController, TIndexModelA, TFRContainerA>(entityA);
			model.EntityBModel = GetRcnEntityGridModel<TEntityB, TIdB, TEntityBController, TIndexModelB, TFRContainerB>(entityB);
		}

		[ReadOnlyContext]
		public override ActionResult Configuration(string filterId, string viewId, GridShowMode showMode = GridShowMode.Auto,
			ConfigurationMode configMode = ConfigurationMode.Both, bool showGridInLayoutConfiguration = false)
		{
			// Only the filter configuration mode produces a view; any other mode returns null.
			if (configMode == ConfigurationMode.Filter)
			{
				var model = new ManualRcnLedgerModel(ControllerContext)
				{
					IsConfigurationMode = true
				};
				ActionResult res = null;
				IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
				{
					var paramsA = new EntityModelParams();
					var paramsB = new EntityModelParams();
					List<ConfigurationFilterItem> filterItems = null;
					// Without a numeric filterId both grids get default parameters and null
					// filters, and model.FilterModel is left unset.
					if (long.TryParse(filterId, out long configId))
					{
						// When the id is not a saved, non-predefined configuration, the filter
						// model is loaded by id, and only the view ids are taken from it.
						if (!TryGetConfigByFilterId(configId, out filterItems, out EntityFilterParameters filterConfigurationSettigns, out paramsA, out paramsB))
						{
							GridFilterModel filterModel = GetFilterModel(configId);
							filterConfigurationSettigns = filterModel.ConfigurationParameters;
							filterItems = filterModel.Filters;
							var (viewAId, _, viewBId, _) = GridControllerHelper.GetMultiGridViewsFromFilter(filterConfigurationSettigns, typeof(TEntityA), typeof(TEntityB));
							paramsA = new EntityModelParams() { ViewId = viewAId?.ToStringInvariant() };
							paramsB = new EntityModelParams() { ViewId = viewBId?.ToStringInvariant() };
						}
						model.FilterExpressionString = FilterExpressionString(configId);
						model.Filters = FilterHelper.GetFiltersForList(ControllerContext, configId, GetRequiredFilters());
						model.FilterModel = GetGridFilterModel(filterItems, filterConfigurationSettigns);
					}

					// In configuration mode neither grid loads data; the grids are built only for
					// their layouts and filter setup.
					paramsA.LoadData = paramsB.LoadData = false;
					InitEntityABModel(model, filterItems, paramsA, paramsB);
					DoCommonInit(model);
					ReconfigGridFilters(model);

					// Unlike Index, the quick filter is always prefilled from the saved
					// configuration here.
					InitQfBySavedFilter(model);
					InitGridABConfigForQf(model);

					res = View("ManualRcnLedger", model);
				});

				return res;
			}
			return null;
		}

		/// <summary>
		/// Reconciles chosen statements.
		/// </summary>
		/// <param name="AStatements">The A statements.</param>
		/// <param name="BStatements">The B statements.</param>
		/// <returns>Um, something like json object with succeed or failed as status and ManualRcnResMsg or ManualRcnRcnErrMsg string as Message.</returns>
		[FRSecurity]
		[ActionTypeActivityLog(ActionType.UpdateModify)]
		[DisplayEntityName("Reconcile", typeof(SR))]
		[HttpPost]
		public virtual ActionResult ReconcileStatements(IdVerPair<TIdA>[] AStatements, IdVerPair<TIdB>[] BStatements, string rcnDate)
		{
			// The log text uses the reconcile caption.
			Logger.LogMessage(SR.Reconcile + " on " + GetAHrefForReferer());

			// An empty or missing date means today in UTC. Otherwise the text is converted as a
			// DateTime filter value, and the cast fails if the converter returns anything else.
			var reconciliationDate = !string.IsNullOrEmpty(rcnDate)
				? (DateTime) new FilterParameterConverter(typeof (DateTime)).ConvertValue(rcnDate)
				: DateTimeHelper.UtcToday;

			// The repository call and the serialisation run inside DoActionWithJsonStatus. A null
			// repository result gives the failed status with the error message, and anything else
			// gives succeed.
			string returnJsonString = CustomTaskController.DoActionWithJsonStatus(
					delegate
					{
						return
							JSON.SerializeObject(
								RcnResultRepo.ValidateAndReconcileStatements(AStatements, BStatements, reconciliationDate) != null
									? new { status = "succeed", Message = SR.ManualRcnResMsg }
									: new { status = "failed", Message = SR.ManualRcnRcnErrMsg },
								new StringEnumConverter());
					});
			return Content(returnJsonString, "application/json");
		}

		/// <summary>
		/// Tyr to make PreRec for the chosen statements.
		/// </summary>
		/// <param name="AStatements">The A statements.</param>
		/// <param name="BStatements">The B statements.</param>
		/// <returns>Um, something like json object with succeed or failed as status and ManualPreRcnResMsg or ManualRcnRcnErrMsg string as Message.</returns>
		[FRSecurity]
		[ActionTypeActivityLog(ActionType.UpdateModify)]
		[DisplayEntityName("PreReconcile", typeof(SR))]
		[HttpPost]
		public ActionResult PreReconcileStatements(IdVerPair<TIdA>[] AStatements, IdVerPair<TIdB>[] BStatements, string rcnDate)
		{
			// Same flow as ReconcileStatements, except that the repository's pre-reconcile call is
			// used and its success message is returned.
			Logger.LogMessage(SR.PreReconcile + " on " + GetAHrefForReferer());

			// Date rule as for reconciling: empty means today in UTC, otherwise the text is
			// converted as a DateTime filter value.
			var reconciliationDate = !string.IsNullOrEmpty(rcnDate)
				? (DateTime) new FilterParameterConverter(typeof (DateTime)).ConvertValue(rcnDate)
				: DateTimeHelper.UtcToday;

			// A null result from PreReconcileStatements gives the shared error message with status
			// failed.
			string returnJsonString = CustomTaskController.DoActionWithJsonStatus(
					delegate
					{
						return
							JSON.SerializeObject(
								RcnResultRepo.PreReconcileStatements(AStatements, BStatements, reconciliationDate) != null
									? new { status = "succeed", Message = SR.ManualPreRcnResMsg }
									: new { status = "failed", Message = SR.ManualRcnRcnErrMsg },
								new StringEnumConverter());
					});
			return Content(returnJsonString, "application/json");
		}

		/// <summary>
		/// Cancels reconciliation for chosen statements. It  should be statements from one reconciliation result, but we don't check it.
		/// </summary>
		/// <param name="AStatements">The A statements.</param>
		/// <param name="BStatements">The B statements.</param>
		/// <returns>Um, something like json object with succeed or failed as status and ManualCancelResMsg or ManualRcnRcnErrMsg string as Message.</returns>
		[FRSecurity]
		[ActionTypeActivityLog(ActionType.UpdateModify)]
		[DisplayEntityName("Cancellation", typeof(SR))]
		[HttpPost]
		public ActionResult CancelStatements(IdVerPair<TIdA>[] AStatements, IdVerPair<TIdB>[] BStatements, string rcnDate)
		{
			// Cancelling follows the same date and status rules, with the cancel message returned
			// on success.
			Logger.LogMessage(SR.Cancellation + " on " + GetAHrefForReferer());

			var reconciliationDate = !string.IsNullOrEmpty(rcnDate)
				? (DateTime) new FilterParameterConverter(typeof (DateTime)).ConvertValue(rcnDate)
				: DateTimeHelper.UtcToday;

			// A null result from CancelStatements gives the failed status; the repository receives
			// the date as well as both id and version arrays.
			string returnJsonString = CustomTaskController.DoActionWithJsonStatus(
					delegate
					{
						return
							JSON.SerializeObject(
								RcnResultRepo.CancelStatements(AStatements, BStatements, reconciliationDate) != null
									? new { status = "succeed", Message = SR.ManualCancelResMsg }
									: new { status = "failed", Message = SR.ManualRcnRcnErrMsg },
								new StringEnumConverter());
					});
			return Content(returnJsonString, "application/json");
		}

		/// <summary>
		/// Pre-cancels reconciliation for chosen statements. It should be statements from one reconciliation result, 
		/// but we don't check it.
		/// </summary>
		/// <param name="AStatements">The A statements.</param>
		/// <param name="BStatements">The B statements.</param>
		/// <returns>Um, something like json object with succeed or failed as status and ManualPreCancelResMsg or ManualRcnRcnErrMsg string as Message.</returns>
		[FRSecurity]
		[ActionTypeActivityLog(ActionType.UpdateModify)]
		[DisplayEntityName("PreCancellation", typeof(SR))]
		[HttpPost]
		public ActionResult PreCancelStatements(IdVerPair<TIdA>[] AStatements, IdVerPair<TIdB>[] BStatements, string rcnDate)
		{
			// Pre-cancelling follows the same pattern, with the pre-cancel message returned on
			// success.
			Logger.LogMessage(SR.PreCancellation + " on " + GetAHrefForReferer());

			var reconciliationDate = !string.IsNullOrEmpty(rcnDate)
				? (DateTime) new FilterParameterConverter(typeof (DateTime)).ConvertValue(rcnDate)
				: DateTimeHelper.UtcToday;

			// A null result from PreCancelStatements gives the failed status with the shared error
			// message.
			string returnJsonString = CustomTaskController.DoActionWithJsonStatus(
					delegate
					{
						return
							JSON.SerializeObject(
								RcnResultRepo.PreCancelStatements(AStatements, BStatements, reconciliationDate) != null
									? new { status = "succeed", Message = SR.ManualPreCancelResMsg }
									: new { status = "failed", Message = SR.ManualRcnRcnErrMsg },
								new StringEnumConverter());
					});
			return Content(returnJsonString, "application/json");
		}

		[FRSecurity]
		[ActionTypeActivityLog(ActionType.Open)]
		[ReadOnlyContext]
		public ActionResult RefreshInfo(GridFilterModel filterModel)
		{
			// The info model is rebuilt from the posted filter. The selection, its description and
			// the referer are each logged as separate messages before the model is returned as
			// JSON.
			TRcnInfoModel rcnInfoModel = FillInfoModel(filterModel);

			Logger.LogMessage("Select");
			Logger.LogMessage(GetDescription(rcnInfoModel));
			Logger.LogMessage("On " + GetAHrefForReferer());

			string returnJsonString = JSON.SerializeObject(rcnInfoModel, new StringEnumConverter());
			return Content(returnJsonString, "application/json");
		}

		[DisplayEntityName("Comments", typeof(SR))]
		[ReadOnlyContext]
		public virtual ActionResult GetCommentsForMr(TIdA? entityAId, TIdB? entityBId)
		{
			// When both ids are given, the A id wins. When neither is given, the response body is
			// an empty string.
			string result = string.Empty;

			if (entityAId.HasValue)
			{
				// Comments come from the entity-specific repository if one was resolved, otherwise
				// from the generic repository by entity type and id string.
				var allComments = GetCommentsForEnt<TEntityA, TIdA>(entityAId.Value, CommentEntityARepo);
				// The comments model carries the entity type's registry guid, the id, the mapped
				// comment items and the URL prefix.
				var commentsModel = new CommentsModel<TIdA>(ClassesByIdRegistry.GetIdByTypeAsGuid(typeof(TEntityA)), entityAId.Value, allComments.MapToCommentItems().AsReadOnlyCollection(), GetUrlPrefix());
				result = SerializeCommentsModel(commentsModel);
			}
			else if (entityBId.HasValue)
			{
				var allComments = GetCommentsForEnt<TEntityB, TIdB>(entityBId.Value, CommentEntityBRepo);
				var commentsModel = new CommentsModel<TIdB>(ClassesByIdRegistry.GetIdByTypeAsGuid(typeof(TEntityB)), entityBId.Value, allComments.MapToCommentItems().AsReadOnlyCollection(), GetUrlPrefix());
				result = SerializeCommentsModel(commentsModel);
			}

			return Content(result, "application/json");
		}

		[DisplayEntityName("Comments", typeof(SR))]
		public virtual ActionResult AddCommentsForMr(TIdA[] AStatementIds, TIdB[] BStatementIds, string message)
		{
			// The comment text itself goes into the activity log together with the referer link.
			Logger.LogMessage("Add comment: \"" + message + "\" on " + GetAHrefForReferer());

			string returnJsonString = CustomTaskController.DoActionWithJsonStatus(() =>
			{
				// The current user's entity is stored as the author data of every added comment.
				var metaData = IocContainer.Get<IUserSession>().CurrentUser.Entity;

				var ret = new List<IBaseCommentsModel>();
				// The A side runs only for a non-empty array, so null and empty arrays both skip
				// it. The B side below is checked only against null.
				if (AStatementIds?.Length > 0)
				{
					if (CommentEntityARepo != null)
					{
						// The same message is added once for each selected A id, through whichever
						// repository is available.
						CommentEntityARepo.AddComments(AStatementIds, message, metaData);
					}
					else
					{
						CommentRepo.AddComments(typeof(TEntityA), AStatementIds.Select(i => i.ToString()), message, metaData);
					}
					// After adding, comments are read back for all A ids. For each id the response
					// gives the count and the last comment, or null when the id has none.
					var comments = GetCommentsForEnts<TEntityA, TIdA>(AStatementIds, CommentEntityARepo);

					ret.AddRange(comments.Select(c => new MultipleCommentsModel<TIdA>(ClassesByIdRegistry.GetIdByTypeAsGuid(typeof(TEntityA)), c.Key, c.Value.Count, c.Value.LastOrDefault()?.MapToCommentItem(), GetUrlPrefix())));
				}

				// An empty but non-null B array still enters this block, and the repository
				// receives an empty id list.
				if (BStatementIds != null)
				{
					if (CommentEntityBRepo != null)
					{
						CommentEntityBRepo.AddComments(BStatementIds, message, metaData);
					}
					else
					{
						CommentRepo.AddComments(typeof(TEntityB), BStatementIds.Select(i => i.ToString()), message, metaData);
					}
					var comments = GetCommentsForEnts<TEntityB, TIdB>(BStatementIds, CommentEntityBRepo);

					ret.AddRange(comments.Select(c => new MultipleCommentsModel<TIdB>(ClassesByIdRegistry.GetIdByTypeAsGuid(typeof(TEntityB)), c.Key, c.Value.Count, c.Value.LastOrDefault()?.MapToCommentItem(), GetUrlPrefix())));
				}

				// The answer is serialised in camel case. It always reports succeed once the adds
				// and reads inside the wrapper have run.
				return SerializeCommentsModel(new
				{
					Status = "succeed",
					Message = string.Empty,
					Comments = ret
				});
			});
			return Content(returnJsonString, "application/json");
		}

		private IReadOnlyCollection<CommentBase> GetCommentsForEnt<TEntity, TId>(TId id, IEntityCommentBaseRepository<TId> ownCommentRepo) where TId : IEquatable<TId>
		{
			// The entity-specific repository, when present, is queried by the typed id; otherwise
			// the generic one is queried by entity type and the id's string form.
			if (ownCommentRepo != null)
			{
				return ownCommentRepo.GetComments(id);
			}
			return CommentRepo.GetComments(typeof(TEntity), id.ToString());
		}

		private IReadOnlyDictionary<TId, IReadOnlyCollection<CommentBase>> GetCommentsForEnts<TEntity, TId>(TId[] ids, IEntityCommentBaseRepository<TId> ownCommentRepo) where TEntity : Entity<TId> where TId : IEquatable<TId>
		{
			if (ownCommentRepo != null)
			{
				// The entity-specific repository returns the typed dictionary directly.
				return ownCommentRepo.GetCommentsForEntities(ids);
			}

			// The generic repository keys its result by id strings, so each key is converted back
			// to TId with the type's converter in the invariant culture; for example, for long ids
			// the key "15" becomes 15.
			var idTpConverter = System.ComponentModel.TypeDescriptor.GetConverter(typeof(TId));
			return CommentRepo
				.GetCommentsForEntities(typeof(TEntity), ids.Select(i => i.ToString()))
				.ToDictionary(
					kv => (TId)idTpConverter.ConvertFromInvariantString(kv.Key),
					kv => (IReadOnlyCollection<CommentBase>)kv.Value
				);
		}

		private string SerializeCommentsModel(object model)
		{
			// Serialisation uses string enums and camel-cased property names, so Status, Message
			// and Comments appear as status, message and comments.
			return
				JSON.SerializeObject(
					model,
					new JsonSerializerSettings
					{
						Converters = new List<JsonConverter>
						{
							new StringEnumConverter()
						},
						ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
					});
		}

		#region Reconucile and combined site (overrides)
		protected override GridFilterModel GetFilterModel(long filterId, bool quickFilterMode = false, EntityFilterParameters fParams = null, bool isForCondition = false, EntityConditionAdvancedType advancedConditionType = EntityConditionAdvancedType.None)
		{
			// The base filter model is extended with the name of the client handler that the
			// manual reconciliation module calls when a filter value changes.
			GridFilterModel model = base.GetFilterModel(filterId, quickFilterMode, fParams, isForCondition, advancedConditionType);
			model.FilterValueChangedHandler = "braderex.moduleData[\"braderex.manualRcn\"].instance.onFilterValueChanged";
			return model;

		}

		[ReadOnlyContext]
		public override ActionResult FilterConfiguration(string filterId)
		{
			ActionResult result = null;
			// The view model card is generated for this method's name, and the callback runs
			// inside it, so the scripts and the Rec2 configurator are set up in that context
			// before Configuration runs.
			ViewModelFactory.GenerateCardFor(
				System.Reflection.MethodBase.GetCurrentMethod().Name,
				new ViewModelData
				{
					ViewModelType = EntityViewParametersType,
					VMvParams = new ViewModelVariationParameters(),
					IsToPreserveThreadData = true
				},
				() =>
				{
					InitializeScriptsForIndex();
					SetViewModelConfiguratorInfo(typeof(EntityFilterParametersRec2VmConfigurator), null);
					// Filter mode is forced, so Configuration always builds the view here.
					result = Configuration(filterId, null, GridShowMode.Auto, ConfigurationMode.Filter);
				});

			return result;
		}

		public enum RequestedGrid : byte { A = 1, B = 2, All = A | B }

		private static GridParameters GetGrid<TEntityController, TIndexModel, TEntity, TId, TRights>(GridFilterModel filterModel, string viewId, string filterId, string kendoFilters, string additionalFilterRules, DataSourceRequest request, ExcelSettings excelSettings)
			where TEntityController : BaseGridController<TEntity, TId, TIndexModel, TRights>
			where TIndexModel : BaseReadOnlyModel<TEntity, TId>
			where TEntity : EntityVersioned<TId>, new()
			where TId : struct, IEquatable<TId>
			where TRights : FunctionalRightsContainer, IReadRights
		{
			Func<Type, EntityViewParameters, EntityFilterParameters, IReadOnlyList<object>> getEntitiesFunc;
			EntityViewParameters viewParams;
			EntityFilterParameters filterParams;
			// The entity controller builds the entity fetch function in export mode and also
			// returns the view and filter parameters it resolved. This instance is not released
			// here.
			getEntitiesFunc = GetRcnEntityController<TEntityController>()
				.GetEntitiesFunc<TIndexModel, TEntity, TId>(filterModel, viewId, filterId, kendoFilters, additionalFilterRules, out viewParams, out filterParams, isForExport: true, request: request);
			// The filter description for the sheet is built from the resolved filter parameters
			// against the grid's entity type.
			string filterDescribtion = BuildFilterExpression.BuildConfigurationFilterDescription(ConfigurationFilterItem.ConvertToConfigurationFilterList(filterParams.Filters).ToList(), typeof(TEntity));

			// The export settings are applied to the view's columns before the grid parameters are
			// packed.
			ExcelExportHelper.ModifyColumnsBasedOnSettings(viewParams, excelSettings, true);
			return new GridParameters(viewParams, filterParams, TypeExtension.GetEntityTypeFromVM(typeof(TEntity)), getEntitiesFunc, filterDescribtion);
		}

		protected override IReadOnlyList<object> GetEntities(GridFilterModel filterModel, string viewId, string filterId, string kendoFilters, string additionalFilterRules, bool isForExport = false, IReadOnlyCollection<FilterParameter> additionalFilters = null)
		{
			// Guard clause: the root type is read from the first filter, so a filter model is
			// required.
			if (filterModel == null)
				throw new ArgumentNullException("filterModel");
			// The grid is chosen by the root entity of the first filter's property path. Any root
			// type other than TEntityA, including no match at all, goes to the B branch.
			var rootTypeInfo = new PropertyPathInfo(filterModel.Filters.FirstOrDefault()?.PropertyPath);

			Func<Type, EntityViewParameters, EntityFilterParameters, IReadOnlyList<object>> getEntitiesFunc;
			EntityViewParameters viewParams;
			EntityFilterParameters filterParams;
			if (rootTypeInfo.RootEntityType == typeof(TEntityA))
			{
				getEntitiesFunc = GetEntitiesFunc<TIndexModelA, TEntityA, TIdA>(filterModel, viewId, filterId, kendoFilters, additionalFilterRules, out viewParams, out filterParams, isForExport: isForExport);
			}
			else
			{
				getEntitiesFunc = GetEntitiesFunc<TIndexModelB, TEntityB, TIdB>(filterModel, viewId, filterId, kendoFilters, additionalFilterRules, out viewParams, out filterParams, isForExport: isForExport);
			}
			// The chosen fetch function is called with the root type and the view and filter
			// parameters resolved by GetEntitiesFunc.
			return getEntitiesFunc(rootTypeInfo.RootEntityType, viewParams, filterParams);
		}


		/// <summary>
		/// Gets the Excel with to grid statements (ledge) included
		/// </summary>
		/// <param name="filterModel">The filter model.</param>
		/// <param name="viewId">The view ID.</param>
		/// <param name="filterId">The filter ID.</param>
		/// <param name="kendoFilters">The kendo filters.</param>
		/// <param name="additionalFilterRules">The additional filter rules.</param>
		/// <param name="requestA">the selection criteria for statement A and pagers configurations</param>
		/// <param name="requestB">the selection criteria for statement B and pagers configurations</param>
		/// <param name="requestedGrid">which grid is to be exported</param>
		/// <param name="excelSettings">The excel settings.</param>
		/// <returns>Excel file result with to grid statements (ledge) included</returns>
		[DisplayEntityName("GetGridExcel", typeof(SR))]
		[ActionTypeActivityLog(ActionType.SystemFunction)]
		[ReadOnlyContext]
		public virtual ActionResult GetTwoGridExcel(GridFilterModel filterModel, GridFilterModel filterModelA, string filterIdA, string viewIdA, string kendoFiltersA, string additionalFilterRulesA, [DataSourceRequest(Prefix = "a")]DataSourceRequest requestA, GridFilterModel filterModelB, string filterIdB, string viewIdB, string kendoFiltersB, string additionalFilterRulesB, [DataSourceRequest(Prefix = "b")]DataSourceRequest requestB, RequestedGrid requestedGrid, ExcelSettings excelSettings)
		{
			// Guard clause: the export name and column settings come from excelSettings.
			if(excelSettings == null)
				throw new ArgumentNullException("excelSettings");
			Logger.LogMessage("Export to Excel on " + GetAHrefForReferer());
			try
			{
				string generalEntityName = LocalizationHelper.GetEntityCaption(typeof(TSharedEntity));
				string entityAName = LocalizationHelper.GetEntityCaption(typeof(TEntityA));
				string entityBName = LocalizationHelper.GetEntityCaption(typeof(TEntityB));
				// Without a custom name the file is named from the captions of the shared, A and B
				// entity types joined by underscores, and .xlsx is then appended to whichever name
				// was chosen; for example, a custom name Ledger becomes Ledger.xlsx.
				string excelName = string.IsNullOrWhiteSpace(excelSettings.ExcelName) ? (generalEntityName + "_" + entityAName + "_" + entityBName) : excelSettings.ExcelName;
				excelName += ".xlsx";


				// A helper resolved from the container reconfigures the posted A and B filter
				// models in place before the grids are read.
				IReconciliationSharedStatementHelper<TSharedEntity, TSharedId> sharedStatementHelper = IocContainer.Get<IReconciliationSharedStatementHelper<TSharedEntity, TSharedId>>();
				sharedStatementHelper.ReConfigureGridAFilter(filterModelA);
				sharedStatementHelper.ReConfigureGridBFilter(filterModelB);

				var gridsParam = new List<GridParameters>();

				// Each requested grid adds one GridParameters entry, so the workbook holds one
				// grid for A or B and two for All.
				switch (requestedGrid)
				{
					case RequestedGrid.A:
						gridsParam.Add(GetGrid<TEntityAController, TIndexModelA, TEntityA, TIdA, TFRContainerA>(filterModelA, viewIdA, filterIdA, kendoFiltersA, additionalFilterRulesA, requestA, excelSettings));
						break;
					case RequestedGrid.B:
						gridsParam.Add(GetGrid<TEntityBController, TIndexModelB, TEntityB, TIdB, TFRContainerB>(filterModelB, viewIdB, filterIdB, kendoFiltersB, additionalFilterRulesB, requestB, excelSettings));
						break;
					default:
						gridsParam.Add(GetGrid<TEntityAController, TIndexModelA, TEntityA, TIdA, TFRContainerA>(filterModelA, viewIdA, filterIdA, kendoFiltersA, additionalFilterRulesA, requestA, excelSettings));
						gridsParam.Add(GetGrid<TEntityBController, TIndexModelB, TEntityB, TIdB, TFRContainerB>(filterModelB, viewIdB, filterIdB, kendoFiltersB, additionalFilterRulesB, requestB, excelSettings));
						break;
				}

				// The workbook bytes are Base64 encoded and returned inside JSON together with the
				// file name and the xlsx content type, rather than as a file response.
				string file = Convert.ToBase64String(new GridExcelModel<TSharedId>(gridsParam, GetDescription(filterModel), excelSettings, GetEntityTp()).GetFile());

				return Json(new
				{
					fileContents = file,
					documentName = excelName,
					contentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet"
				});
			}
			catch (Exception exception)
			{
				// Any failure during the export is returned as JSON with the exception message
				// under error, so the caller always receives a JSON result.
				return Json(new { error = exception.Message });
			}
		}

		public override ActionResult UpdateFiltersList(long filterId)
		{
			// A fresh ledger model is created only to read the reload route of the proposal pane,
			// which is turned into a URL for the partial view.
			var model = new ManualRcnLedgerModel(ControllerContext);
			ViewData["ConfigQuickFilter"] = true;
			ViewData["ConfigSelectOnly"] = true;
			ViewData["ReloadRcnGridPaneRoute"] = Url.Action((string)model.ReloadRcnGridPaneRoute["action"], model.ReloadRcnGridPaneRoute);

			return PartialView("_FilterSelectionPanel", FilterHelper.GetFiltersForList(ControllerContext, filterId, GetRequiredFilters()));
		}
		#endregion




		#region IDashboardModelController implementation

		/// <summary>
		/// Gets the default grid model for the current controller in according to grid preferences settings.
		/// </summary>
		[NonAction]
		public GridPortletConfigModel GetGridPortletPredefinedConfigModel(string id)
		{
			// The portlet configuration uses the shared index model's predefined views and
			// filters, with this controller's entity type and saved-config suffix.
			TSharedIndexModel model = BaseGridModel.Instance<TSharedIndexModel>(SavedConfigSuffix, ContextDependentFilters);
			return new GridPortletConfigModel(EntityType, SavedConfigSuffix, id, model.GetPredefinedViews(), model.GetPredefinedFilters());
		}

		/// <summary>
		/// Gets predefined filters list that are same in all possible implementations.
		/// </summary>
		/// <returns>A list of predefined filters.</returns>
		[NonAction]
		public IEnumerable<EntityFilterParameters> GetPredefinedFiltersList() => BaseGridModel.Instance<TSharedIndexModel>(SavedConfigSuffix, ContextDependentFilters).GetPredefinedFiltersList();

		#endregion

		private class EntityModelParams
		{
			/// <summary>
			/// Parameters for building one grid model. A null ViewId falls back to "0" in Index but
			/// is passed on as it is from Configuration.
			/// </summary>
			public string ViewId { get; set; }

			public List<ConfigurationFilterItem> Filters { get; set; }

			/// <summary>
			/// Data loads by default. Index and Configuration set this explicitly, and
			/// ExecuteFilterBeforeSave keeps the default.
			/// </summary>
			public bool LoadData { get; set; } = true;

			public int Page { get; set; } = 1;

			/// <summary>
			/// A page size of -1 is passed on when neither the caller nor a saved configuration
			/// sets one; TryGetConfigByFilterId keeps it when the saved filter has no size.
			/// </summary>
			public int PageSize { get; set; } = -1;

			public GridShowMode ShowMode { get; set; } = GridShowMode.Grid;
		}
	}
}

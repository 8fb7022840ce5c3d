/*
 * Holds the view state for a manual reconciliation ledger screen: two filter-grid task models,
 * result layouts, filters, dialog and info models, and route dictionaries for client calls. The
 * constructor builds most routes from the current request's controller context, so they all target
 * the same area and controller and differ only by action. IsFilterRequired and
 * GetEmptyRequiredFilter compare the required quick filters against the applied filter model to
 * find required filters that still have no value. The abstract configurator renames the delete
 * action to unreconcile and drops cloning.
 */
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using ALRIMEX.Web.Main.Models.TaskModel;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;

namespace ALRIMEX.Web.Main.Models.ManualReconciliation
{
	public class ManualRcnLedgerModel
	{
		public ManualRcnLedgerModel(ControllerContext context)
		{
			if (context == null)
			{
				throw new System.ArgumentNullException("context");
			}
			// These routes are built once here and are read-only afterwards;
			// LoadRcnResultGridRoute and GetInfoAboutRecCancelBtnRoute are not set here and stay
			// null until a caller assigns them.
			FilterConfigurationRoute = ary("FilterConfigurationTab");
			QuickFilterConfigurationRoute = ary("QuickFilterConfigurationTab");
			GetLookupValuesPath = ary("GetFilterLookupValuesList");
			ReloadRcnGridPaneRoute = ary("Index");
			ReloadFiltersRoute =ary("UpdateFiltersList");
			FilterExpressionRoute =ary("FilterExpressionString");
			// The local function captures context, taking the area from DataTokens and the
			// controller from route values; only the action name varies between calls.
			RouteValueDictionary ary(string actionName)
			{
				return new RouteValueDictionary
				{
					{ "Area", context.RouteData.DataTokens["area"] },
					{ "Controller", context.RouteData.Values["controller"] },
					{ "Action", actionName }
				};
			}
		}
		public FilterGridTaskModel EntityAModel { get; set; }
		public FilterGridTaskModel EntityBModel { get; set; }
		public IEnumerable<TaskConfigurationItem> RcnResultLayoutsList { get; set; }
		public UserActionsModel UserActionsModel { get; set; }
		public RouteValueDictionary FilterConfigurationRoute { get; private set; }
		public RouteValueDictionary ReloadRcnGridPaneRoute { get; private set; }
		public RouteValueDictionary ReloadFiltersRoute { get; private set; }
		public RouteValueDictionary FilterExpressionRoute { get; private set; }
		public RouteValueDictionary QuickFilterConfigurationRoute { get; private set; }
		public RouteValueDictionary GetLookupValuesPath { get; private set; }
		public RouteValueDictionary LoadRcnResultGridRoute { get; set; }
		public RouteValueDictionary GetInfoAboutRecCancelBtnRoute { get; set; }

		public IEnumerable<TaskConfigurationItem> Filters { get; set; }
		public ReconcileDialogModel ReconcileModal { get; set; }
		public bool IsConfigurationMode { get; set; }
		public GridFilterModel FilterModel { get; set; }
		public string FilterExpressionString { get; set; }
		public RcnInfoModel InfoModel { get; set; }
		public bool StartTaskInFilterMode { get; set; }

		/// <summary>
		/// True only when the task should open in filter mode and no filter model has been applied
		/// yet.
		/// </summary>
		public bool IsFilterRequired()
		{
			return StartTaskInFilterMode && FilterModel == null;
		}

		/// <summary>
		/// This is a lazy iterator, so nothing runs until it is enumerated. A null argument falls
		/// back to QFModel, and it yields nothing when both are null or FilterModel is null. For
		/// example, a required quick filter on "Account" is yielded if FilterModel has no "Account"
		/// filter or that filter's first value is empty.
		/// </summary>
		public IEnumerable<ConfigurationFilterItem> GetEmptyRequiredFilter(GridFilterModel qfModel)
		{
			qfModel = qfModel ?? QFModel;
			if (qfModel != null && FilterModel != null)
			{
				foreach (var rFlt in qfModel.Filters.Where(x => x.IsRequired))
				{
					// Required filters are matched to applied filters by PropertyPath; if several
					// share a path, Find returns the first.
					var filter = FilterModel.Filters.Find(x => x.PropertyPath == rFlt.PropertyPath);
					// Only the first FilterList entry of the matched filter is checked; a missing
					// filter counts as empty through the null-coalescing to string.Empty.
					if (!(filter?.FilterList[0].FilterValue ?? string.Empty).IsNullOrEmpty())
					{
						continue;
					}
					yield return rFlt;
				}
			}
		}
		public GridFilterModel QFModel { get; set; }
		public bool ShowApprovalMessageForReconciliation { get; set; }
		public bool ShowApprovalMessageForChangePreRec { get; set; }
	}

	/// <summary>
	/// Shared action setup for reconciliation result cards: after the base actions are built, the
	/// "DeleteSingle" action, if present, is relabelled as unreconcile with a matching dialog title
	/// and question, and the "Clone" action is removed. The lookup is by Url, so an action with
	/// neither Url is left as it is.
	/// </summary>
	public abstract class RcnResBaseViewModelConfigurator<TEntity, TId> : ViewModelConfigurator<TEntity, TId>
		where TEntity : class, MiroLin.BL.IEntity<TId>
		where TId : System.IEquatable<TId>
	{
		protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
		{
			if (model == null)
			{
				throw new System.ArgumentNullException("model");
			}
			base.InitializeActions(model, customAvailability);
			var deleteAction = model.UserActionsList.FirstOrDefault(a => a.Url == "DeleteSingle");
			deleteAction?.SetDisplayText(() => SR.Unreconcile).SetDialogTitle(() => SR.Unreconcile).SetDialogText(() => SR.AreYouSureYouWantToUnreconcile);
			var cloneAction = model.UserActionsList.FirstOrDefault(a => a.Url == "Clone");
			if (cloneAction != null)
			{
				model.UserActionsList.Remove(cloneAction);
			}
		}
	}
}

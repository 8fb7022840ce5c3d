/*
 * Abstract MVC controller base that adds saved-filter handling on top of the filter controller:
 * actions reload, save, update, delete and validate a filter entity through a lazily resolved
 * report filter repository, and answer with the shared "_ConfiguredFilterForm" view, JSON errors
 * or an empty result. ConfigSecurityRepo ties each filter action to a read, create, update or
 * delete functional right of TFRContainer through overridable hooks. Save, update and delete clear
 * the user task cache once the repository call has returned. Validation goes through a validator
 * taken from the IoC container, and its results land in ModelState under keys prefixed by
 * FilterModelPrefix. FillActions builds the filter toolbar, whose buttons call client-side script
 * handlers.
 */
using FluentSecurity;
using FluentSecurity.Configuration;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.DashboardModels;
using ALRIMEX.Web.Main.Models.TaskModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;

namespace ALRIMEX.Web.Main.Controllers
{
	public abstract class BaseConfiguredFilterController<TEntity, TId, TFilterEntity, TFilterModel, TFRContainer> : BaseFilterController<TEntity, TId, TFilterEntity, TFilterModel, TFRContainer>, IDashboardModelController
		where TEntity : Entity<TId>
		where TId : IEquatable<TId>
		where TFilterModel : IFilterModel
		where TFRContainer : FunctionalRightsContainer
		where TFilterEntity : BaseEntityFilterParameters, new()
	{
		#region props
		protected abstract Type EntityTypeForFilterSaving { get; }
		protected abstract string SuffixForFilterSaving { get; }

		private readonly Lazy<IReportFilterRepository<TFilterEntity>> _filterRepo;

		/// <summary>
		/// Получение репозитория фильтров
		/// </summary>
		protected IReportFilterRepository<TFilterEntity> FilterRepo {
			// The repository is created on the first read of this property, not when the
			// controller is constructed.
			get { return _filterRepo.Value; }
		}

		/// <summary>
		/// Префикс модели фильтра для отображения ошибок валидации
		/// Если vm фильтра расположена на верхнем уровне, то оставляем префикс пустым
		/// Пример:
		/// FilterModel.Period.NUMBER_FROM -&gt; проблемное поле доступно как Period.NUMBER_FROM
		/// </summary>
		protected virtual string FilterModelPrefix {
			// Null leaves validation keys as bare property names, for example "Period" rather than
			// "Filter.Period".
			get { return null; }
		}
		#endregion props

		protected BaseConfiguredFilterController(Lazy<IBaseFilterControllerHelper<TEntity, TId, TFilterEntity, TFilterModel>> controllerFilterConfiguration)
			: base(controllerFilterConfiguration)
		{
			// Only the Lazy wrapper comes from the container here; the repository inside it is
			// resolved on first use through FilterRepo.
			_filterRepo = IocContainer.Get<Lazy<IReportFilterRepository<TFilterEntity>>>();
		}

		public override void ConfigSecurityRepo(ConfigurationExpression configurator)
		{
			if (configurator == null) {
				throw new ArgumentNullException(nameof(configurator));
			}

			// Base policies are registered first, then the filter-specific ones below are added
			// for the same configurator.
			base.ConfigSecurityRepo(configurator);

			// These lambdas are never run; FluentSecurity reads them only to identify action
			// methods, so the argument values only pick the matching signature. GetType()
			// registers the policies for the concrete derived controller.
			Expression<Func<BaseConfiguredFilterController<TEntity, TId, TFilterEntity, TFilterModel, TFRContainer>, object>>[] _readPolicyFilters = {
				x => x.PreprocessBatchTaskParams(null, null, null),
				x => x.FilterConfigurationTab(0L),
				x => x.FilterConfiguration(null),
				x => x.QuickFilterConfigurationTab(null)
			};

			foreach (var f in _readPolicyFilters) {
				ConfigureReadRights(configurator.For(GetType(), f));
			}

			// Saving a new filter or configuration demands the create right.
			Expression<Func<BaseConfiguredFilterController<TEntity, TId, TFilterEntity, TFilterModel, TFRContainer>, object>>[] _createPolicyFilters = {
				x => x.SaveFilterConfiguration(null),
				x => x.SaveFilter(null)
			};

			foreach (var f in _createPolicyFilters) {
				ConfigureCreateRights(configurator.For(GetType(), f));
			}

			Expression<Func<BaseConfiguredFilterController<TEntity, TId, TFilterEntity, TFilterModel, TFRContainer>, object>>[]
				_updatePolicyFilters = {
					x => x.UpdateFilter(null)
				};

			foreach (var f in _updatePolicyFilters) {
				ConfigureUpdateRights(configurator.For(GetType(), f));
			}

			// default here is 0 for DeleteFilter's long parameter.
			Expression<Func<BaseConfiguredFilterController<TEntity, TId, TFilterEntity, TFilterModel, TFRContainer>, object>>[] _deletePolicyFilters = {
				x => x.DeleteFilterConfiguration(0L),
				x => x.DeleteFilter(default)
			};

			foreach (var f in _deletePolicyFilters) {
				ConfigureDeleteRights(configurator.For(GetType(), f));
			}

		}

		protected virtual void ConfigureReadRights(IPolicyContainerConfiguration policyContainer)
		{
			// Derived controllers can override these hooks to demand other rights for a whole
			// group of actions.
			policyContainer.RequireFunctionalRight<TFRContainer>(typeof(ReadRight));
		}
		protected virtual void ConfigureCreateRights(IPolicyContainerConfiguration policyContainer)
		{
			policyContainer.RequireFunctionalRight<TFRContainer>(typeof(CreateRight));
		}
		protected virtual void ConfigureUpdateRights(IPolicyContainerConfiguration policyContainer)
		{
			policyContainer.RequireFunctionalRight<TFRContainer>(typeof(UpdateRight));
		}
		protected virtual void ConfigureDeleteRights(IPolicyContainerConfiguration policyContainer)
		{
			policyContainer.RequireFunctionalRight<TFRContainer>(typeof(DeleteRight));
		}

		[ReadOnlyContext]
		[HttpPost]
		public ActionResult ReloadFilter(long? filterId)
		{
			// The stored filter is rendered through the same form view that save and update use.
			var f = FilterRepo.GetFilter(filterId);
			return FilterFormView(f);
		}

		[HttpPost]
		public virtual ActionResult SaveFilter(TFilterEntity filter)
		{
			// Validation and missing-right exceptions thrown inside the lambda come back as JSON
			// errors, so the cache is cleared only after a successful save.
			return ValidatedResult(() => {
				var f = FilterRepo.SaveFilter(filter, EntityTypeForFilterSaving, SuffixForFilterSaving);
				CacheOfTaskItems.ClearUserTasks();
				return FilterFormView(f);
			});
		}

		[HttpPost]
		public virtual ActionResult UpdateFilter(TFilterEntity filter)
		{
			return ValidatedResult(() => {
				// The entity returned by the repository, not the posted one, is rendered back.
				var res = FilterRepo.Update(filter);
				CacheOfTaskItems.ClearUserTasks();
				return FilterFormView(res);
			});
		}

		[HttpPost]
		public ActionResult DeleteFilter(long filterId)
		{
			// Unlike save and update, this call is not wrapped in ValidatedResult, so its
			// exceptions propagate to the caller.
			FilterRepo.Delete(filterId);
			CacheOfTaskItems.ClearUserTasks();
			return new EmptyResult();
		}

		[ReadOnlyContext]
		[HttpPost]
		public ActionResult ValidateFilter(TFilterEntity filter)
		{
			ViewModelFactory.ClearOwnerProperty();
			// A null passed as the params array arrives as a null activeTags, so Validate takes
			// the untagged path and skips ValidationScope rules.
			ValidateFilterAndAddResultsToModelState(filter, null);
			// Errors go back as JSON; an empty result tells the client the filter is valid.
			if (ModelState.IsValid == false) {
				return JsonWithErrors();
			}
			return new EmptyResult();
		}

		protected override void FillActions(UserActionsModel model)
		{
			if (model == null) {
				throw new ArgumentNullException(nameof(model));
			}

			// Buttons bound to NoAction do their work only in the named client function; the
			// action expression is used for rights and routing.
			model.AddToolBarAction(() => NoAction())
					 .SetSubGroupName(() => MiroLin.Web.SR.Filter)
					 .SetActionHtmlId("action-auto-apply-configuration")
					 .SetDisplayText(() => "<span class=\"glyphicon glyphicon-transfer filterAutoSyncDisplay\" />")
					 .SetClientFunction("braderex.moduleData[\"braderex.configuration\"].instance.onAutoApplyButtonClick")
					 .SetTitleText(() => MiroLin.Web.SR.AutoApplyHelp)
					 .SetActionHtmlAttributes(new Dictionary<string, string>() {{"data-button-class", "grid-auto-refresh-button"}});

			model.AddToolBarAction(() => NoAction())
					.SetSubGroupName(() => MiroLin.Web.SR.Filter)
					.SetActionHtmlId("action-apply-configuration")
					.SetDisplayText(() => MiroLin.Web.SR.Apply)
					.SetClientFunction("braderex.moduleData[\"braderex.configuredFilter\"].instance.onApplyClicked");

			// The hidden class means the client script decides when the save and update buttons
			// appear.
			model.AddToolBarAction(() => SaveFilter(null))
					.SetSubGroupName(() => SR.Filter)
					.SetActionHtmlClasses("hidden save-portlet-filter")
					.SetDisplayText(() => SR.Save)
					.SetClientFunction("braderex.moduleData[\"braderex.configuredFilter\"].instance.save");

			model.AddToolBarAction(() => UpdateFilter(null))
					.SetSubGroupName(() => SR.Filter)
					.SetActionHtmlClasses("hidden filter-action-update")
					.SetDisplayText(() => SR.Save)
					.SetClientFunction("braderex.moduleData[\"braderex.configuredFilter\"].instance.update");

			model.AddToolBarAction(() => NoAction())
					.SetSubGroupName(() => SR.Filter)
					.SetActionHtmlClasses("btn-update")
					.SetDisplayText(() => SR.Save)
					.SetClientFunction("braderex.moduleData[\"braderex.configuredFilter\"].instance.updateFilterAction");

			// Rights for this Save As button are checked against SaveFilter, so it follows the
			// same create right as saving.
			model.AddToolBarAction(() => NoAction(), expressionToCheckRights: () => SaveFilter(null))
					.SetSubGroupName(() => SR.Filter)
					.SetActionHtmlClasses("btn-save-as")
					.SetDisplayText(() => SR.SaveAs)
					.SetClientFunction("braderex.moduleData[\"braderex.configuredFilter\"].instance.saveAsFilterAction");

			model.AddToolBarAction(() => NoAction(), toolbarButtonType: ButtonType.Tetriary)
					.SetSubGroupName(() => SR.Filter)
					.SetActionHtmlClasses("hidden cancel-portlet-save-as")
					.SetDisplayText(() => SR.Cancel)
					.SetClientFunction("braderex.moduleData[\"braderex.configuredFilter\"].instance.cancelFilterAction");

			model.AddToolBarAction(() => NoAction(), toolbarButtonType: ButtonType.Tetriary)
					.SetSubGroupName(() => SR.Filter)
					.SetActionHtmlClasses("close-portlet-filter")
					.SetDisplayText(() => SR.Close)
					.SetClientFunction("braderex.moduleData[\"braderex.configuredFilter\"].instance.toggleFilterConfig");
		}

		protected ViewResult FilterFormView(TFilterEntity filter)
		{
			// ModelState is cleared because MVC HTML helpers prefer posted ModelState values over
			// the model, which would otherwise show request values instead of the saved filter.
			PrepareViewModel(typeof(TFilterModel), FilterModelPrefix);
			ModelState.Clear();
			return View("_ConfiguredFilterForm", filter);
		}

		protected ActionResult ValidatedResult(Func<ActionResult> action)
		{
			if (action == null) {
				throw new ArgumentNullException(nameof(action));
			}
			try {
				return action.Invoke();
			} catch (ValidationException ex) {
				// Only the first invalid entity's messages are returned; errors on any further
				// entities are dropped.
				return JsonWithErrors(ex.InvalidEntities.First().Value.ToKeyValuePairs());
			} catch (NoFunctionalRightException ex) {
				return JsonWithErrors(new[] {
					new {
						// An empty key marks the message as a model-level error, not one tied to a
						// field.
						Key = "",
						Message = ex.Message
					}
				});
			}
		}

		protected IEnumerable<IValidationResult> Validate(TFilterEntity filter, object[] activeTags = null)
		{
			// A validator is taken from the container on each call.
			var v = IocContainer.Get<IValidator>();
			if (activeTags == null || activeTags.Length == 0) {
				// With no tags given (null, or the empty params array of a call without tags),
				// validation runs with a single null tag, and results tagged
				// with a ValidationScope are filtered out, so scoped rules only run when their tag
				// is passed explicitly.
				var validationResultsFor = v.ValidationResultsFor(filter, new object[] { null })
				.Where(x => !x.MatchTags.Any(y => y is ValidationScope));
				return validationResultsFor;
			}
			// With explicit tags, every result is returned, including scoped ones.
			var validationResults = v.ValidationResultsFor(filter, activeTags);
			return validationResults;
		}
		protected void ValidateFilterAndAddResultsToModelState(TFilterEntity filter, params object[] activeTags)
		{
			var results = Validate(filter, activeTags);
			// A null result leaves ModelState untouched.
			if(results == null) {
				return;
			}
			foreach(var result in results) {
				var p = result.PropertyName;
				var key = string.Empty;
				// Results without a property name go under the empty key; with prefix "Filter" and
				// property "Period" the key becomes "Filter.Period".
				if (string.IsNullOrEmpty(p) == false) {
					key = string.IsNullOrEmpty(FilterModelPrefix)
						? p
						: FilterModelPrefix + "." + p;
				}
				ModelState.AddModelError(key, result.Message);
			}
		}

		[NonAction]
		public virtual GridPortletConfigModel GetGridPortletPredefinedConfigModel(string id)
		{
			// ToDictionary throws if two saved configurations or filters share a TaskId. Views are
			// read with the "DEFVIEW" key, and filters are limited by GetRequiredFilters().
			return new GridPortletConfigModel(EntityType, SavedConfigSuffix, id,
				FilterHelper.GetSavedConfigurations<EntityUnboundStructure>(ControllerContext, 0, "DEFVIEW")
				.ToDictionary(e => e.TaskId, e => e.ConfigurationName),
				FilterHelper.GetFiltersForList(ControllerContext, 0, GetRequiredFilters())
							.ToDictionary(e => e.TaskId, e => e.ConfigurationName));
		}
		[NonAction]
		public IEnumerable<EntityFilterParameters> GetPredefinedFiltersList()
		{
			// The call is only logged, and an empty sequence is returned.
			Logger.LogFilter($"Not implemented call via {nameof(GetPredefinedFiltersList)}()");
			return Enumerable.Empty<EntityFilterParameters>();
		}
	}
}

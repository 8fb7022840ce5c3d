/*
 * Builds the view-model configuration for entity type T, whose card actions point at a controller
 * identified by the namespace, type name and name held in ViewModelVariationParameters.
 * GetActionsModel hands AddActions to ActionsFactory, and AddActions runs the virtual
 * InitializeActions, which fills a UserCardActionsModel with manage and favorites actions and, for
 * activable entities, activate and deactivate actions. The model reaches the view through a
 * ModelActionsAttribute. InitializeCustomDisplay attaches this configurator's own actions for
 * non-extender types, while AddExtenderProperties chains another configurator's actions onto the
 * existing attribute. Controller info is read from the same parameters and cached on first
 * request.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.Extensions;
using MiroLin.Tools;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;

namespace MiroLin.Web.ViewModelConfiguration {
	public class VMConfigurator<T, TId> :
		BaseViewModelConfigurator<T>, IViewModelConfiguratorWithActions
		where TId : IEquatable<TId> {

		#region private fields area
		/// <summary>
		/// Filled by the first GetAdditionalControllerInfo call and returned unchanged by every
		/// later call.
		/// </summary>
		private BaseAdditionalControllerInfo _additionalControllerInfo;
		/// <summary>
		/// Narrows the base parameters to ViewModelVariationParameters, and every property below
		/// relies on this cast. The cast throws InvalidCastException whenever the base object is of
		/// another type.
		/// </summary>
		private new ViewModelVariationParameters ViewModelParameters => (ViewModelVariationParameters)base.ViewModelParameters;
		#endregion

		#region protected properties
		protected string ActionsControllerNamespace {
			get { return ViewModelParameters.ActionsControllerNamespace; }
		}

		protected string ActionsControllerTypeName {
			get { return ViewModelParameters.ActionsControllerTypeName; }
		}

		protected string ActionsControllerName {
			get { return ViewModelParameters.ActionsControllerName; }
		}

		protected bool IsReadOnly {
			get { return ViewModelParameters.IsReadOnly; }
		}

		/// <summary>
		/// Once the field is set, later calls ignore extensionCaption and isReadOnle. For a T that
		/// does not implement IEntityExtender, the parameter object itself is cached. Otherwise a
		/// new BaseAdditionalControllerInfo is built: a caption of "  " keeps the stored Title, and
		/// read-only is true if any of the stored flag, the argument or IsReadOnly is true.
		/// </summary>
		protected virtual BaseAdditionalControllerInfo GetAdditionalControllerInfo(string extensionCaption = null,
			bool isReadOnle = false) {
			//если уже была пересоздана информация о контроллере то выдачем ее вместо старой
			if (_additionalControllerInfo != null) {
				return _additionalControllerInfo;
			}

			_additionalControllerInfo = (BaseAdditionalControllerInfo)ViewModelParameters.AdditionalControllerInfo;

			if (!typeof(T).IsImplementInterface(typeof(IEntityExtender))) {
				return _additionalControllerInfo;
			}

			var isReadOnly = _additionalControllerInfo.IsReadOnly || isReadOnle || IsReadOnly;
			var title = string.IsNullOrWhiteSpace(extensionCaption) ? _additionalControllerInfo.Title : extensionCaption;

			_additionalControllerInfo = new BaseAdditionalControllerInfo(title, isReadOnly);
			return _additionalControllerInfo;
		}
		/// <summary>
		/// Reads the parameters directly on each access, so it does not return the object cached by
		/// GetAdditionalControllerInfo.
		/// </summary>
		protected object AdditionalControllerInfo {
			get {
				return (BaseAdditionalControllerInfo)ViewModelParameters.AdditionalControllerInfo;
			}
		}

		protected ControllerContext ControllerContext {
			get { return ViewModelParameters.ControllerContext; }
		}

		#endregion

		#region protected members
		protected override void AddExtenderProperties(IViewModelConfigurator viewModelConfigurator) {
			base.AddExtenderProperties(viewModelConfigurator);
			// Only configurators that expose actions contribute here; others get just the base
			// extender properties.
			if (!(viewModelConfigurator is IViewModelConfiguratorWithActions vmConfigurator)) {
				return;
			}
			AddActionsTo(vmConfigurator, vmConfigurator.GetActionsModel);
		}

		private void AddActionsTo(IViewModelConfiguratorWithActions vmConfigurator, Func<UserCardActionsModel> getActionsModel) {
			// Only the first ModelActionsAttribute is used, and any further ones are left
			// untouched.
			var rac = ModelAttributes.Count > 0 ? ModelAttributes.OfType<ModelActionsAttribute>().FirstOrDefault() : null;
			//если ModelActionsAttribute не заданы то выдаем базовый набор
			if (rac == null) {
				AddViewModelAttribute(new ModelActionsAttribute(getActionsModel));
				return;
			}

			// An attribute whose ActionsList is null is left as it is, and no actions are attached
			// to it.
			var actionModelFunc = rac.ActionsList;
			if (actionModelFunc != null) {
				// The existing list is built first, and then the given configurator appends its
				// actions to that same model. Each call to AddActionsTo wraps the delegate again,
				// so the appended set is added once per call.
				rac.ActionsList = () => {
					var model = actionModelFunc();
					//добавляем "родительские" действия
					vmConfigurator.AddActions(model);
					return model;
				};
			}
		}

		protected override void InitializeCustomDisplay() {
			base.InitializeCustomDisplay();
			// Extender types stop here without attaching their own actions to this configurator.
			if (typeof(T).IsEntityExtender()) {
				return;
			}
			AddActionsTo(this, GetActionsModel);
		}

		#endregion

		/// <summary>
		/// Compares with the == operator after a cast that throws InvalidCastException for other
		/// parameter types.
		/// </summary>
		protected override bool IsVmVariationParamsTheSame(BaseViewModelVariationParameters vmvParams) {
			return ViewModelParameters == (ViewModelVariationParameters)vmvParams;
		}

		public UserCardActionsModel GetActionsModel() {
			// AddActions is passed as the callback that populates the model the factory creates.
			return ActionsFactory.CreateUserCardActionsModel(AddActions);
		}

		public void AddActions(UserCardActionsModel model) {
			// Goes through the virtual method with customAvailability 0, so derived overrides add
			// their actions too.
			InitializeActions(model);
		}

		/// <summary>
		/// customAvailability is combined by bitwise OR into every action's availability mode.
		/// Actions are added in a fixed order: Details, Edit, Delete, Clone, the favorites link,
		/// then activate and deactivate.
		/// </summary>
		protected virtual void InitializeActions(UserCardActionsModel model, int customAvailability = 0) {
			if (model == null) {
				throw new ArgumentNullException(nameof(model));
			}
			
			//we need to add Details, Edit, Delete, Clone
			//key information: 
			//ControllerName, LambdaExpression, ControllerTypeName
			
			model
				.AddCardAction<IBaseReadOnlyController<TId>>(c => c.Details(default(TId)), ActionsControllerTypeName
					, ActionsControllerNamespace, ActionsControllerName
					, true)
				.SetAvailabilityMode(AvailabilityMode.Always | customAvailability)
				.SetDisplayText(() => SR.Details)
				.SetSubGroupName(() => SR.Manage);
			
			model
				.AddCardAction<IBaseEditController<TId>>(c => c.Edit(default(TId)), ActionsControllerTypeName
					, ActionsControllerNamespace, ActionsControllerName
					, true)
				.SetAvailabilityMode(AvailabilityMode.Always | customAvailability)
				.SetDisplayText(() => SR.Edit)
				.SetSubGroupName(() => SR.Manage);
			
			// Unlike Details, Edit and Clone, Delete omits the trailing true argument and asks for
			// confirmation with Yes and No buttons.
			model
				.AddCardAction<IBaseEditController<TId>>(c => c.DeleteSingle(default(TId)), ActionsControllerTypeName
					, ActionsControllerNamespace, ActionsControllerName)
				.SetAvailabilityMode(AvailabilityMode.Always | customAvailability)
				.SetDisplayText(() => SR.Delete)
				.SetSubGroupName(() => SR.Manage)
				.SetDialogChoosing(true, true)
				.SetDialogText(() => SR.AreYouSureYouWantToDelete)
				.SetDialogButton(() => SR.Yes, true)
				.SetDialogButton(() => SR.No, false);
			
			// Clone uses WhenClone instead of Always.
			model
				.AddCardAction<IBaseEditController<TId>>(c => c.Clone(default(TId)), ActionsControllerTypeName
					, ActionsControllerNamespace, ActionsControllerName
					, true)
				.SetAvailabilityMode(AvailabilityMode.WhenClone | customAvailability)
				.SetDisplayText(() => SR.Clone)
				.SetSubGroupName(() => SR.Manage);
			
			// Unlike the others, this action passes two more integer arguments to AddCardAction,
			// and its Save button names a client-side handler to call.
			model
				.AddCardAction<IBaseReadOnlyController<TId>>(c => c.SaveCardLinkToFavorites(0L, 0L, default(TId), 0),
					ActionsControllerTypeName, ActionsControllerNamespace, ActionsControllerName,
					true, int.MinValue, int.MaxValue - 1000)
				.SetAvailabilityMode(AvailabilityMode.Always | customAvailability)
				.SetDisplayText(() => SR.SaveCardToFavorites)
				.SetSubGroupName(() => SR.SaveToFavorites)
				.SetDialogChoosing(true, true)
				.SetDialogTitle(() => SR.CustomizeUI)
				.SetDialogButton(() => SR.Save, false, "braderex.moduleData[\"braderex.actions\"].onSaveCardLinkToFavorites")
				.SetDialogButton(() => SR.Cancel);

			//проверка на то что сущность (или БО если сущность - ExtEntity) помечена как Activable
			//то есть добавлен интерфейс IEntityactivable
			var entityType = typeof(T);
			// The && short-circuits, so GetGenericArguments runs only for types implementing
			// IEntityWithExtenders. For example, for EntityWithExtenders<TEntity, TId>, index 0 is
			// TEntity. A non-generic T implementing the interface would make the index throw
			// IndexOutOfRangeException.
			if (!entityType.IsEntityActivable()
				&& !(entityType.IsImplementInterface(typeof(IEntityWithExtenders))
					&& entityType.GetGenericArguments()[0].IsEntityActivable())) {
				//если не активируемая сущность то выходим
				return;
			}

			// Activate shows only while the entity is not active and Deactivate only while it is,
			// each with a single OK dialog button.
			model
				.AddCardAction<IEntityActivableController<TId>>(c => c.ActivateEntity(default(TId)),
					ActionsControllerTypeName, ActionsControllerNamespace, ActionsControllerName)
				.SetAvailabilityMode(AvailabilityMode.WhenNotActive | customAvailability)
				.SetDialogChoosing(true)
				.SetDialogButton(() => SR.Ok);
			
			model
				.AddCardAction<IEntityActivableController<TId>>(c => c.DeactivateEntity(default(TId)),
					ActionsControllerTypeName, ActionsControllerNamespace, ActionsControllerName)
				.SetAvailabilityMode(AvailabilityMode.WhenActive | customAvailability)
				.SetDialogChoosing(true)
				.SetDialogButton(() => SR.Ok);
		}

		/// <summary>
		/// Adds one more HideBeforeReadyAttribute to this configurator's attributes each time it is
		/// called.
		/// </summary>
		protected void SetHideBeforeReady() {
			AddViewModelAttribute(new HideBeforeReadyAttribute());
		}
	}
}

/*
 * Builds action models for user and card panels and makes filtered copies of card action models.
 * Clone keeps the source actions whose availability bits overlap a filter mask and copies each
 * kept action with the global AutoMapper instance. It then disables entries blocked by the ActiveX
 * eye flag or refused by the controller permission check. GetDefaultActionAvailabilityMode
 * computes a default mask of the same kind from an entity and its read-only flag.
 */
using AutoMapper;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using System;

namespace MiroLin.Web.Models
{
    using System.Linq;

    public static class ActionsFactory
    {
        /// <summary>
        /// Creates T through its parameterless constructor and lets the callback fill it before
        /// returning it; the public wrappers reject a null callback first.
        /// </summary>
        private static T Create<T>(Action<T> addActions)
            where T : BaseUserActionsModel, new()
        {
            var result = new T();
            addActions.Invoke(result);
            return result;
        }

        public static UserActionsModel CreateUserActionsModel(Action<UserActionsModel> addActions)
        {
            if (addActions == null)
                throw new ArgumentNullException(nameof(addActions));
            return Create(addActions);
        }
        
        public static UserCardActionsModel CreateUserCardActionsModel(Action<UserCardActionsModel> addActions)
        {
            if (addActions == null)
                throw new ArgumentNullException(nameof(addActions));
            return Create(addActions);
        }

        public static UserCardActionsModel Clone(UserCardActionsModel source, bool viewMode, int? actionsAvailability = null, bool activeXEye = false)
        {
            if(source == null)
                return null;
            // An explicit mask wins; otherwise View or Edit is chosen from viewMode. An action is
            // kept when its AvailabilityMode shares at least one bit with this mask, so an action
            // with mode 15 passes any filter that has one of bits 1, 2, 4 or 8 set.
            var filtering = actionsAvailability ?? (viewMode ? UserActionMode.View : UserActionMode.Edit);
            var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;
            var result = CreateUserCardActionsModel(model =>
            {
                model.UserActionsList = source.UserActionsList.Where(a => (a.AvailabilityMode & filtering) != 0)
                    .Select(a => a.Clone(mapper)).ToList();
            }).SetPanelPlacement(source.PanelPlacement);
            result.SkipSaveButton = source.SkipSaveButton;
            result.DisableSaveButton = activeXEye;
            foreach (var uad in result.UserActionsList)
            {
                // While the ActiveX eye flag is on, only the action whose display text equals the
                // Comments resource stays enabled.
                if (activeXEye && !string.Equals(uad.DisplayText, SR.Comments, StringComparison.InvariantCulture))
                {
                    uad.IsDisabled = true;
                    uad.SetTitleText(() => Tech.BL.SR.DisabledByActiveXEye);
                }
                // This check runs after the ActiveX eye step, so an action that is also not
                // permitted ends up with the permission message as its title.
                var (canView, canEdit, message) = ControllerTools.ActionIsAllowed(uad.ControllerType, uad.Url);
                if (!canView && !canEdit)
                {
                    uad.SetTitleText(() => message);
                    uad.IsDisabled = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Read-only gives View; an editable new entity gives mode 1 only; an editable existing
        /// entity or a null entity gives Edit. An activable record's card adds its state (WhenActive, WhenNotActive).
        /// </summary>
        public static int GetDefaultActionAvailabilityMode(object entity, bool isReadOnly)
        {
            // The new-entity check comes first, so a new editable entity gets mode 1 without any
            // active-state bit.
            if (!isReadOnly && entity != null && TypeExtensions.IsNewEntityWithExtenders(entity.GetType(), entity))
                return 1;
            // Unwraps an extender wrapper to reach the underlying record before testing whether it
            // can be active.
            var record = ((entity as IEntityWithExtenders)?.Entity ?? entity) as IEntityActivableModel;
            return (isReadOnly ? UserActionMode.View : UserActionMode.Edit)
                | (record == null ? 0 : record.Active ? AvailabilityMode.WhenActive : AvailabilityMode.WhenNotActive);
        }
    }
}

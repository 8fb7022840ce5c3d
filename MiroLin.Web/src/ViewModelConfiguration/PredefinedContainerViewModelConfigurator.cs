/*
 * Configures view models of entities with predefined instances. It adds Details and Clone card
 * actions after the inherited ones and shows IsPredefined with SetDisabled(true, false). Both
 * actions merge the caller's customAvailability flags into their fixed modes.
 */
using System;
using MiroLin.BL;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.ViewModelConfiguration;
using static MiroLin.Web.Models.UserActionDescriptorExtender;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration
{
    public class PredefinedContainerViewModelConfigurator<TEntity, TId> : ViewModelConfigurator<TEntity, TId>
        where TEntity : class, IEntity<TId>, IHasPredefined
        where TId : IEquatable<TId>
    {
        protected override void InitializeActions(Models.UserCardActionsModel model, int customAvailability = 0)
        {
            // Validated before base.InitializeActions runs, so the exception names the argument
            // via nameof.
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            base.InitializeActions(model, customAvailability);

            // With customAvailability 1, the Details mode is 12 | 1 = 13.
            model
                .AddCardAction<IBaseReadOnlyController<TId>>(c => c.Details(default(TId)), ActionsControllerTypeName, ActionsControllerNamespace, ActionsControllerName)
                .SetAvailabilityMode(12 | customAvailability);

            // With customAvailability 1, the Clone mode is 14 | 1 = 15, and with 0 it stays 14.
            model
                .AddCardAction<IBaseEditController<TId>>(c => c.Clone(default(TId)), ActionsControllerTypeName, ActionsControllerNamespace, ActionsControllerName)
                .SetAvailabilityMode(14 | customAvailability);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            Define(x => x.Entity.IsPredefined)
                .SetDisabled(true, false);
        }
    }
}

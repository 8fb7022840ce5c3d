/*
 * Configures view models of entities that have predefined instances. Besides the inherited card
 * actions, it adds Details and Clone actions routed through the Actions controller settings. It
 * also shows IsPredefined with SetDisabled(true, false).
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
    public class PredefinedContainerVMconfigurator<T, TId> : ViewModelConfigurator<T, TId>
        where T : class, IEntity<TId>, IHasPredefined
        where TId : IEquatable<TId>
    {
        protected override void InitializeActions(Models.UserCardActionsModel model, int customAvailability = 0)
        {
            // Checked before calling base, so a null model fails here with the parameter name
            // rather than deeper in the chain.
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            base.InitializeActions(model, customAvailability);

            // The lambda selects the Details action on the read-only controller interface;
            // default(TId) only satisfies its parameter.
            model
                .AddCardAction<IBaseReadOnlyController<TId>>(c => c.Details(default(TId)), ActionsControllerTypeName, ActionsControllerNamespace, ActionsControllerName)
                .SetAvailabilityMode(12);

            // The bitwise OR adds the caller's flags to the fixed mode: with customAvailability 0
            // it stays 14, with 1 it becomes 15.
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

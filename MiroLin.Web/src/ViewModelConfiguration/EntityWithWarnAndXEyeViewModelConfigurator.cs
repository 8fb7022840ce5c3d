/*
 * Sets up display rules for entities that carry warnings and an XEye state. After the inherited
 * setup, HasWarnings is marked to skip and XEyeState is configured with SetHiddenInput(false,
 * true).
 */
using System;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration
{
    public class EntityWithWarnAndXEyeViewModelConfigurator<TEntity, TId> : ViewModelConfigurator<TEntity, TId>
        where TEntity : class, IEntity<TId>, IEntityWithWarnAndXEye
        where TId: IEquatable<TId>
    {
        protected override void InitializeCustomDisplay()
        {
            // Base definitions run first, so these two Define calls apply on top of them.
            base.InitializeCustomDisplay();

            Define(e => e.Entity.HasWarnings)
                .SetToSkip(true);

            Define(e => e.Entity.XEyeState)
                .SetHiddenInput(false, true);
        }
    }
}

/*
 * Sets up how the main view model of a deactivation card is displayed; its properties are reached
 * through its Entity. After the base setup runs, the entity's Id and IsDeactivationContext become
 * hidden inputs, and Active and CloseDate get localized names and a General group. DeactivateUdf
 * is set to skip. The TEntity constraint requires an activable entity whose id is of type TId.
 */
using System;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace MiroLin.Web.ViewModels
{
    public abstract class DeactivationMainViewModelConfigurator<TDeactivationViewModel, TEntity, TId> : ViewModelConfiguratorForVMwithExtenders<TDeactivationViewModel, TEntity, TId>, IDeactivationMainViewModelConfigurator<TDeactivationViewModel>
        where TDeactivationViewModel : Entity<TId>, IDeactivationMainViewModel<TEntity>
        where TEntity : IEntity<TId>, IEntityActivable
        where TId : IEquatable<TId>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // These are hidden inputs rather than skipped, so their values go out with the form
            // without being shown.
            Define(ewe => ewe.Entity.Id).SetHiddenInput();
            Define(ewe => ewe.Entity.IsDeactivationContext).SetHiddenInput();

            PropertyGroup group = new PropertyGroup(() => SR.General, true, null, false, true, true, null);

            Define(e => e.Entity.Active).SetDisplayName(MiroLin.BL.SR.Activable_Active).SetPropertyOrder(GetIndex()).SetGroup(group);
            Define(e => e.Entity.CloseDate).SetDisplayName(MiroLin.BL.SR.Activable_CloseDate).SetPropertyOrder(GetIndex()).SetGroup(group);
            Define(e => e.Entity.DeactivateUdf).SetToSkip();
        }
    }
}

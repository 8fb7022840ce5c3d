/*
 * Sets up how a deactivation view model that extends another view model is displayed. After the
 * base display setup runs, Active and CloseDate get localized names and an order from GetIndex,
 * and both are placed in a General property group. IsDeactivationContext is set to skip. The type
 * constraints require both the extended view model and the entity to be activable.
 */
using System;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;


namespace MiroLin.Web.ViewModels
{
    public abstract class DeactivationExtenderViewModelConfigurator<TDeactivationViewModel, TVM2Extend, TEntity, TId> : VMExtenderConfigurator<TDeactivationViewModel, TVM2Extend, TEntity, TId> 
        where TDeactivationViewModel: Entity<TId>, IDeactivationExtenderViewModel<TVM2Extend, TEntity> 
        where TVM2Extend : IEntity, IEntityActivableModel
        where TEntity : IEntityExtender, IEntityActivableModel
        where TId : IEquatable<TId>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // Active and CloseDate below both join this single group instance.
            PropertyGroup group = new PropertyGroup(() => SR.General, true, null, false, true, true, null);

            Define(e => e.Active).SetDisplayName(MiroLin.BL.SR.Activable_Active).SetPropertyOrder(GetIndex()).SetGroup(group);
            Define(e => e.CloseDate).SetDisplayName(MiroLin.BL.SR.Activable_CloseDate).SetPropertyOrder(GetIndex()).SetGroup(group);

            Define(e => e.IsDeactivationContext).SetToSkip();
        }
    }
}

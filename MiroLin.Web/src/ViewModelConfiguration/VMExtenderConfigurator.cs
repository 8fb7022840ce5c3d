/*
 * Configures view models that extend another entity. The Id property gets controller info keyed by
 * the extender business entity's caption in the current user's culture, and is set as hidden
 * input. The link and plumbing properties Master, Default, Owner, WithExtenders and
 * UseVMValidationOnModelBind are marked to skip.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Web.ViewModels;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration
{
    public class VMExtenderConfigurator<TVMExtender, TVMEntityToExtend, TExtenderBusinessEntity, TId> : VMConfigurator<TVMExtender, TId>
        where TVMExtender : IVMExtender<TVMEntityToExtend, TExtenderBusinessEntity>, IViewModel<TExtenderBusinessEntity>, IEntity<TId>
        where TVMEntityToExtend : IEntity
        where TExtenderBusinessEntity : IEntityExtender
        where TId : IEquatable<TId>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // The caption depends on the current user's culture, so it is computed each time this
            // runs rather than fixed per type.
            string extenderEntityHost = LocalizationHelper.GetEntityCaptionForCult(typeof(TExtenderBusinessEntity), LocalizationHelper.CurrentUserCultureInfo);
            Define(e => e.Id)
                .SetAdditionalControllerInfo(GetAdditionalControllerInfo(extenderEntityHost, true))
                .SetHiddenInput(false, true);

            Define(e => e.Master)
                .SetToSkip(true);

            // A second Define through the IEntityExtender<TVMEntityToExtend> cast covers Master as
            // reached via that interface, which can be a different member from e.Master.
            Define(e => ((IEntityExtender<TVMEntityToExtend>)e).Master)
                .SetToSkip(true);

            Define(e => e.Default)
                .SetToSkip(true);

            Define(e => e.Owner)
                .SetToSkip(true);

            Define(e => e.WithExtenders)
                .SetToSkip(true);

            Define(e => e.UseVMValidationOnModelBind)
                .SetToSkip(true);
        }
    }
}

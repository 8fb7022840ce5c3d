using AutoMapper;
using MiroLin.BL;
using MiroLin.BL.AutoMapper;
using MiroLin.Tech.BL.Users;
using MiroLin.Tech.BL.EntityTemplates;
using MiroLin.Web.ViewModels;
using System;

namespace BRADEREX.Cash.Web.Models.Payment
{
    /// <summary>
    /// Default Entity Template view model extension.
    /// </summary>
    /// <typeparam name="TEntityTemplate">Entity template type.</typeparam>
    /// <typeparam name="TId">The type of the identifier.</typeparam>
    /// <typeparam name="TEntityTemplateVM">Entity template VM type</typeparam>
    public class EntityTemplateVMProfileExtension<TEntityTemplate, TId, TEntityTemplateVM> :
        ProfileExtensionBase<TEntityTemplate, TId, TEntityTemplateVM, IEntityFunctionalExtension<TEntityTemplate, TId>>
        where TEntityTemplate : IEntity<TId>, IEntityTemplate
        where TEntityTemplateVM : TEntityTemplate, IEntityTemplateVM, IViewModel
    {
        /// <summary>
        /// Additional actions during profile initialization.
        /// </summary>
        /// <param name="profile">Profile to be initialized.</param>
        public override void OnAfterInitialize(ProfileBase<TEntityTemplate, TEntityTemplateVM> profile)
        {
            // A null profile is rejected before any mapping is changed.
            if (profile == null)
                throw new ArgumentNullException(nameof(profile));

            // AutoMapper does not map IsPublic. Instead, a template counts as public exactly when
            // it has no TemplateUser.
            profile.MapSourceToDest.ForMember(vm => vm.IsPublic, opt => opt.Ignore())
                .AfterMap((e, vm) =>
                {
                    vm.IsPublic = e.TemplateUser == null;
                });

            // When mapping back, a public template clears TemplateUser, and a private one is
            // assigned to the user in the current session. This means saving a private template
            // always moves ownership to whoever saves it.
            profile.MapDestToSource.AfterMap((vm, e) =>
            {
                User templateUser = vm.IsPublic ? null : IocContainer.Get<IUserSession>().CurrentUser.Entity;
                e.TemplateUser = templateUser;
            });
        }
    }
}

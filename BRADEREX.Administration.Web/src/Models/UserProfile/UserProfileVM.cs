/*
 * Moves a user profile entity into an editable view model and back, and hands any layouts, filters
 * and dashboards that the edit dropped to the shared public profile. Initialize fills the view
 * model through the shared mapper, whose entity-to-VM map rebuilds AllowedModulesList from the
 * semicolon-separated AllowedModulesString. MapToModel works on the entity held in Owner. Inside a
 * transaction it re-parents removed child items, then maps the view model back. The reverse map
 * skips the child collections and Settings, appends only items with new Ids and joins the module
 * list back into the string.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using MiroLin.Web.ViewModels;
using MiroLin.Tech.BL.Users;
using MiroLin.BL;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.Models;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Logging;


namespace BRADEREX.Administration.Web.Models.UserProfile
{
    /// <summary>
    /// Модель представления профиля пользователя
    /// </summary>
    public class UserProfileVM : MiroLin.Tech.BL.Users.UserProfile, IViewModel<MiroLin.Tech.BL.Users.UserProfile>
    {
        /// <summary>
        /// Owner must hold the UserProfile entity before MapToModel is called; while it is null,
        /// MapToModel writes nothing back.
        /// </summary>
        public IEntity Owner { get; set; }
        public ISet<ModuleEntityVM> AllowedModulesList { get; set; } = new HashSet<ModuleEntityVM>();
        public bool Default { get; set; } = true;
        public bool WithExtenders { get; set; } = true;

        public bool UseVMValidationOnModelBind { get; set; }

        public void Initialize(IEntity entity)
        {
            // The entity is cast with as, so an entity of another type reaches the mapper as null.
            ViewModelHelper.Mapper.Map(entity as MiroLin.Tech.BL.Users.UserProfile, this);
        }

        public void MapToModel()
        {
            if (Owner == null)
            {
                return;
            }
            var e = (MiroLin.Tech.BL.Users.UserProfile)Owner;
            var vm = this;


            IocContainer.Get<ISessionHelper>().DoInTransaction(() => {
                var rep = IocContainer.Get<IUserProfileRepository>();
                var publicProfile = rep.GetPublicProfile();
                if(publicProfile == null)
                {
                    return;
                }
                // ToList takes a snapshot of the matches, so Remove does not change e.Layouts
                // while it is being enumerated. Example: the entity has layouts 1, 2 and 3 and
                // vm.Layouts has 1 and 3, so layout 2 moves to the public profile and is no longer
                // default.
                e.Layouts.Where(layout => vm.Layouts.All(vmLayout => vmLayout.Id != layout.Id))
                    .ToList().ForEach(l => {
                        e.Layouts.Remove(l);
                        l.Profile = publicProfile;
                        publicProfile.Layouts.Add(l);
                        l.IsDefault = false;
                    });
                e.Filters.Where(filter => vm.Filters.All(vmFilter => vmFilter.Id != filter.Id))
                    .ToList().ForEach(l => {
                        e.Filters.Remove(l);
                        l.Profile = publicProfile;
                        publicProfile.Filters.Add(l);
                        l.IsDefault = false;
                    });
                // Dashboards follow the same rule as layouts and filters: an Id missing from the
                // view model means the item is moved.
                e.Dashboards.Where(dashboard => vm.Dashboards.All(vmDashboard => vmDashboard.Id != dashboard.Id))
                       .ToList().ForEach(l => {
                           e.Dashboards.Remove(l);
                           l.Profile = publicProfile;
                           publicProfile.Dashboards.Add(l);
                           l.IsDefault = false;
                       });
                // Only publicProfile is passed to Update inside the transaction.
                rep.Update(publicProfile);
            });


            ViewModelHelper.Mapper.Map(this, Owner as MiroLin.Tech.BL.Users.UserProfile);
        }
    }

    /// <summary>
    /// мост для вывода списка модулей
    /// </summary>
    public class ModuleEntityVM : IListEntityEnum
    {
        public string Code { get; set; }
        public string Description { get; set; }
        public object Id { get; set; }
        /// <summary>
        /// Format and provider are ignored; for mapped modules Id holds the same value as Code.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            return Id.ToString();
        }
    }

    /// <summary>
    /// описаниие мапинга
    /// </summary>
    public class UserProfileMappingProfile : BaseViewModelProfile<MiroLin.Tech.BL.Users.UserProfile, UserProfileVM>
    {
        public UserProfileMappingProfile()
        {
            MapEntitytoVM
                .ForMember(e => e.AllowedModulesList,
                opt =>
                    {
                        // The mapper skips this list, and AfterMap builds it from
                        // AllowedModulesString instead.
                        opt.Ignore();
                    }).AfterMap(
            (e, vm) =>
            {              
                // The list is filled only while it is empty, so it is not duplicated. Codes that
                // are not in GetModuleList are dropped. Example: with "A;X" and only A known, one
                // entry is added.
                if(!string.IsNullOrEmpty(e.AllowedModulesString) && vm.AllowedModulesList.Count == 0)
                {
                    var selectedModuleCodes = e.AllowedModulesString.Split(';');
                    foreach (var module in CustomStringListHelper.GetModuleList().Where(m => selectedModuleCodes.Contains(m.Value)))
                    {
                        vm.AllowedModulesList.Add(new ModuleEntityVM() {
                            Code = module.Value,
                            Id = module.Value,
                            Description = module.Name
                        });
                    }
                }
            });

            // The entity's collections and Settings are not overwritten. The AfterMap adds only
            // view-model items whose Id the entity lacks and points their Profile at the entity;
            // items already present are not updated from the view model.
            MapVMtoEntity
                .ForMember(dest => dest.Filters,
                    opts => { opts.Ignore(); })
               .ForMember(dest => dest.Layouts,
                    opts => { opts.Ignore(); })
               .ForMember(dest => dest.Dashboards,
                    opts => { opts.Ignore(); })
               .ForMember(dest => dest.Settings,
                     opts => { opts.Ignore(); })
                     .AfterMap((vm, e) => {
                                   foreach (var f in vm.Filters.Where(f => e.Filters.All(ef => ef.Id != f.Id)))
                                   {
                                       f.Profile = e;
                                       e.Filters.Add(f);
                                   }
                                   foreach (var l in vm.Layouts.Where(l => e.Layouts.All(el => el.Id != l.Id)))
                                   {
                                       l.Profile = e;
                                       e.Layouts.Add(l);
                                   }
                                   foreach (var d in vm.Dashboards.Where(d => e.Dashboards.All(ed => ed.Id != d.Id)))
                                   {
                                       d.Profile = e;
                                       e.Dashboards.Add(d);
                                   }
                                   // Example: Ids A and B give "A;B". An empty list gives an empty
                                   // string, which is stored as null.
                                   string selectedModules = string.Join(";", vm.AllowedModulesList.Select(x => x.Id));
                                   e.AllowedModulesString = String.IsNullOrEmpty(selectedModules) ? null : selectedModules;                                  
                           });
        }
    }
}

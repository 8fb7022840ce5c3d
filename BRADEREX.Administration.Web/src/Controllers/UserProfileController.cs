/*
 * Handles create, edit, delete and import of user profiles in the administration card, built on
 * the generic edit controller. Availability flags block every action on the public profile and
 * deletion of personal profiles, and GetDenyReasonMessage maps those same flags back to
 * user-facing text. Saving binds a nested settings dictionary from the form, stores it, aligns the
 * UI language with the public profile, runs the base edit and then clears the user caches.
 * Deleting detaches the profile from users and moves its dashboards, layouts and filters to the
 * public profile. CancelOnClone removes a profile by id, and its URL is injected into the card
 * script.
 */
using System;
using System.Web.Mvc;
using MiroLin.BL;
using BRADEREX.Administration.Web.Models.UserProfile;
using MiroLin.Web.Models.CardModel;
using System.Reflection;
using MiroLin.Tools;
using System.Collections.Generic;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Users;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.ExportImport.Excel;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.TaskModel;
using MiroLin.Web.Controllers.Tools;
using MiroLin.BL.Localization;
using MiroLin.Web;
using MiroLin.BL.Exceptions;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.Models;
using MiroLin.Web.Extenders;
using System.Linq;
using MiroLin.Tech.BL.Localization;
using AutoMapper;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Tech.BL.Settings;
using MiroLin.Web.Binders;
using IUserProfileRepository = MiroLin.Tech.BL.Users.IUserProfileRepository;
using System.Linq.Expressions;

namespace BRADEREX.Administration.Web.Controllers
{
    public class UserProfileController : BaseEditController<UserProfile, UserProfileVM, long, UserProfileIndexModel, ConfiguredCardModel<UserProfileVMConfigurator>, UserProfileRights>
    {
        /// <summary>
        /// Code value that marks the public profile; IsProfileNotModifiable compares against it.
        /// </summary>
        private const string PublicProfileCode = "Public";
        /// <summary>
        /// Availability flags tested with bitwise AND in GetDenyReasonMessage, so 8 and 16 must
        /// stay distinct single bits.
        /// </summary>
        private const int NotModifiableAvailability = 8;
        private const int PersonalProfileDeleteAvailability = 16;

        public UserProfileController(Lazy<IBaseEditControllerHelper<UserProfile, UserProfileVM, long>> controllerHelper) : base(controllerHelper)
        {
        }

        private static bool IsProfileNotModifiable(UserProfile profile)
        {
            // A null profile yields a null code, which never equals the public code, so null
            // counts as modifiable.
            return (profile == null ? null : profile.Code) == PublicProfileCode;
        }

        protected override int? GetActionsAvailability(object entity, int? defaultAvailability, string actionName)
        {
            if (actionName == null)
            {
                throw new ArgumentNullException(nameof(actionName));
            }

            // The card's view model (drawn) or the profile (edited, deleted): both are profiles.
            var userProfile = (entity as IEntityWithExtenders)?.Entity as UserProfile;

            // Runs before the personal check, so a public profile gets 8 for every action, Delete
            // included.
            if (userProfile != null && IsProfileNotModifiable(userProfile))
            {
                return NotModifiableAvailability;
            }

            // Case-sensitive prefix test: "DeleteMany" matches, "delete" does not.
            if (userProfile != null && userProfile.Type == UserProfileType.Personal &&
                actionName.StartsWith("Delete", StringComparison.InvariantCulture))
            {
                return PersonalProfileDeleteAvailability;
            }

            // Anything that is not a profile, or an allowed action, falls back to the base rules.
            return base.GetActionsAvailability(entity, defaultAvailability, actionName);
        }

        protected override string GetDenyReasonMessage(MethodBase currentMethod, int? denyedAvailability)
        {
            // A null availability makes the AND null, so no comparison matches and the result is
            // empty. The personal bit is tested first, so 24 (both bits) gives the personal
            // message.
            if ((denyedAvailability & PersonalProfileDeleteAvailability) == PersonalProfileDeleteAvailability)
            {
                return SR.ImpossibleDeletePersonalProfile;
            }

            return (denyedAvailability & NotModifiableAvailability) == NotModifiableAvailability ? SR.ImpossibleEditDefaultProfile : string.Empty;
        }

        protected override void EditEntityInTransaction(long id, EntityWithExtenders<UserProfile, long> entityWithExtenders)
        {
            // An empty nested dictionary serves as the binding target; its metadata accessor
            // returns this instance.
            var settingsDictionaryType = typeof(Dictionary<Guid, Dictionary<Guid, string>>);
            var settings = Activator.CreateInstance(settingsDictionaryType);

            // Binds form fields under the "settings" prefix and shares the controller's
            // ModelState, so binding errors join the entity's errors.
            var bindingContext = new ModelBindingContext
            {
                ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(() => settings, settingsDictionaryType),
                ModelName = "settings",
                ModelState = ModelState,
                ValueProvider = new FormValueProviderFactory().GetValueProvider(ControllerContext)
            };

            var binder = new NestedDictionaryBinder();

            settings = binder.BindModel(ControllerContext, bindingContext);

            // Settings are stored before the base edit, inside the same transactional call.
            SettingsModel.SaveSettings((SettingWithFileModel)settings);

            var publicProfile = IocContainer.Get<IUserProfileRepository>().GetPublicProfile();

            // The language switch happens only when a public profile exists.
            if (publicProfile != null)
            {
                SetUILanguage(publicProfile);
            }

            base.EditEntityInTransaction(id, entityWithExtenders);

            // Caches are cleared after the base edit so they are rebuilt from the saved data.
            UserCultureLocalizationHelper.ClearRegionaSettingsCache();
            MenuModel.ClearUserMenusCache();
            CacheOfTaskItems.ClearUserTasks();
        }

        private void SetUILanguage(UserProfile publicProfile)
        {
            // Compares the public profile's saved culture with the culture from the cookie; if
            // they are equal, nothing is switched.
            var savedLCID = publicProfile.GetSetting<LocalCultureEnumSetting, LocalCultureEnum>();
            var curentLCID = UserCultureLocalizationHelper.GetCultureEnumByLCID(UserCultureLocalizationHelper.GetCookiesCulture().LCID);
            if (curentLCID == savedLCID)
            {
                return;
            }

            // Switches the culture for the current user's name and clears the related cache.
            LanguageHelper.TrySwitchCultureAndClearCache(HttpContext.ApplicationInstance.Context.User.Identity.Name, savedLCID);
        }

        protected override bool DeleteEntity(EntityWithExtenders<UserProfile, long> entity)
        {
            // Returns false without touching anything when there is no wrapper or profile.
            if (entity?.Entity == null)
            {
                return false;
            }
            
            // Finds every user tech record whose personal profile is this one. Both links are
            // cleared so no user still points at the deleted profile.
            var userTechInfo = IocContainer.Get<IRepository<UserTechInfo, int>>().Queryable.Where(user => user.PersPrfl.Id == entity.Entity.Id).ToList();
            var userTechInfoRepository = IocContainer.Get<IRepository<UserTechInfo, int>>();
            foreach (var techInfo in userTechInfo)
            {
                techInfo.PersPrfl = null;
                techInfo.Master.PrivateProfile = null;
                userTechInfoRepository.Update(techInfo);
            }

            var sessionHlp = IocContainer.Get<ISessionHelper>();
            var userProfRep = IocContainer.Get<IUserProfileRepository>();
            var backupProfile = userProfRep.GetPublicProfile();
            // Dashboards, layouts and filters move to the public profile so they outlive the
            // deletion.
            entity.Entity.Dashboards.ForEach(d => { backupProfile.Dashboards.Add(d); });
            entity.Entity.Layouts.ForEach(l => { backupProfile.Layouts.Add(l); });
            entity.Entity.Filters.ForEach(f => { backupProfile.Filters.Add(f); });
            userProfRep.Update(backupProfile);
            // Writes the reassignments and tech updates first. The moved objects and the loaded
            // wrapper are then evicted before the profile is deleted by id.
            sessionHlp.Flush();
            entity.Entity.Layouts.ForEach(l => { sessionHlp.Evict(l); });
            entity.Entity.Filters.ForEach(f => { sessionHlp.Evict(f); });
            sessionHlp.Evict(entity);
            sessionHlp.Evict(entity.MasterEntity);
            userProfRep.Delete(entity.Entity.Id);
            // Same cache clearing as after an edit.
            UserCultureLocalizationHelper.ClearRegionaSettingsCache();
            MenuModel.ClearUserMenusCache();
            CacheOfTaskItems.ClearUserTasks();
            return true;
        }

        public ActionResult CancelOnClone(long id)
        {
            // Loads without eager loading, since only deletion follows.
            var repository = IocContainer.Get<IUserProfileRepository>();
            var profileVM = repository.Get(id, EagerLoadingMode.None);

            // Stays the response when no profile has the id; delete failures are also reported in
            // JSON instead of thrown.
            object jsonResult = new { success = false, message = "No profile found" };
            if (profileVM != null)
            {
                try
                {
                    repository.Delete(profileVM);
                    jsonResult = new { success = true };
                }
                catch (Exception exception)
                {
                    jsonResult = new { success = false, message = exception.GetMessageToDisplay(true) };
                }
            }

            return IxnedorBaseController.Json(jsonResult);
        }

        [HttpPost]
        public ActionResult GetModuleListForMultiSelect(string ids)
        {
            if (ids == null)
            {
                throw new ArgumentNullException(nameof(ids));
            }

            // Keyed by module Value; duplicate Values would make ToDictionary throw.
            var items = CustomStringListHelper.GetModuleList().ToDictionary(m => m.Value, m => m.Name);

            // Describes a multi-value parameter bound to Entity.AllowedModulesList, captioned with
            // the module entity's caption.
            var paramViewItem =
                new ParamViewItem
                {
                    Name = "Entity.AllowedModulesList",
                    Text = typeof(ModuleEntityVM).GetEntityCaption(),
                    AllowMultipleValue = true,
                    PrmType = typeof(ModuleEntityVM).AssemblyQualifiedName
                };

            // Echoes the caller's ids unchanged next to the parameter data.
            return IxnedorBaseController.Json(new CustomEnumParam { paramData = ParamViewItemHelper.GetParamItemJsonObj(paramViewItem, ControllerContext, items), ids = ids });
        }

        /// <summary>
        /// Edit and details cards load the same scripts.
        /// </summary>
        protected override void InitializeScriptsForEdit()
        {
            base.InitializeScriptsForEdit();
            InitializeScripts();
        }

        protected override void InitializeScriptsForDetails()
        {
            base.InitializeScriptsForDetails();
            InitializeScripts();
        }

        private void InitializeScripts()
        {
            JavascriptHelper.AddCardScript(ViewData, "userProfileCard");

            // Sets window.url.cancelOnClone to a root-relative link to CancelOnClone, keeping any
            // existing window.url entries.
            JavascriptHelper.AddCustomCardScript(ViewData, "customUrl",
                @"window.url = window.url || { };
                window.url.cancelOnClone = ""/"
                + ControllerTools.GetActionLink<UserProfileController>(controller => controller.CancelOnClone(default(long))) + @""";
                ");
        }

        protected override void OnAfterImportFromJson(ImportContext importContext)
        {
            // Regional settings cache is cleared before the base import runs.
            UserCultureLocalizationHelper.ClearRegionaSettingsCache();
            base.OnAfterImportFromJson(importContext);
            // Takes the dashboard helper from the import context's custom cache, creating it if
            // absent, then releases it back to the container.
            var dashboardJsonHelper = importContext?.GetFromCustomCachOrCreate(() => IocContainer.Get<IDashboardJSONHelper>());
            IocContainer.Release(dashboardJsonHelper);
        }
    }
}

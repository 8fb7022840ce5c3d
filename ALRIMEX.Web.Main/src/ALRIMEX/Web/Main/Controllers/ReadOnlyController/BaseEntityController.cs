using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Extenders;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Localization;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;

namespace ALRIMEX.Web.Main.Controllers.ReadOnlyController
{   
    public abstract class BaseEntityController<TEntity, TId> : CustomTaskController, IBaseEntityController<TEntity, TId>
        where TEntity : IEntity<TId> where TId : IEquatable<TId>
    {
        protected Type EntityType => GetEntityTp();
        
        /// <summary>
        /// Returns the business entity type when TEntity is a view model subclassing it, otherwise
        /// TEntity itself.
        /// </summary>
        public Type GetEntityTp()
        {
            var entityType = typeof(TEntity);
            var busEntity = entityType.GetBusinessEntityTypeFromViewModel();

            if (busEntity == null)
            {
                return entityType;
            }

            // Only a direct subclass is swapped; an unrelated mapped type leaves TEntity
            // unchanged.
            if (entityType.IsSubclassOf(busEntity))
            {
                entityType = busEntity;
            }

            return entityType;
        }

        /// <summary>
        /// A record keyed by a code (a currency, a country) is read by its code as stored, whatever the case of the address's id:
        /// the site writes its addresses in lowercase (routes.LowercaseUrls) and the database may tell case apart.
        /// </summary>
        protected override void OnActionExecuting(System.Web.Mvc.ActionExecutingContext filterContext)
        {
            if (typeof(TId) == typeof(string) && filterContext?.ActionParameters.TryGetValue("id", out var id) == true && id is string code)
            {
                var stored = StoredCodes(code);
                if (stored.Count > 0 && !stored.Contains(code))
                    filterContext.ActionParameters["id"] = stored[0];
            }
            base.OnActionExecuting(filterContext);
        }

        /// <summary>The stored codes equal to the code in any case, read outside a transaction: its commit would write a posted card the
        /// binder bound onto the stored record before the action validates it.</summary>
        protected List<string> StoredCodes(string code)
        {
            var lower = code.ToLowerInvariant();
            return ((IQueryable<IEntity<string>>)RepositoryHelper.GetRepositoryByType(EntityType).Queryable).Where(e => e.Id.ToLower() == lower).Select(e => e.Id).ToList();
        }

        protected IList<ConfigurationProfileItem> GetCurrentUserProfileItems()
        {
            return IocContainer.Get<IUserSession>().CurrentUser.Entity.GetCurrentUserProfiles().Select(p => new ConfigurationProfileItem
            {
                Id = p.Id,
                Name = p.Code,
                Type = p.Type
            }).ToList();
        }

        protected long GetCurrentUserPersonalProfileId()
        {
            // Throws if the current user has no UserTechInfo extender or no personal profile.
            var personalProfileId = ((UserTechInfo)IocContainer.Get<IUserSession>().CurrentUser.Extenders[typeof(UserTechInfo)]).PersPrfl.Id;
            return personalProfileId;
        }

        /// <summary>
        /// "NotInited" marks the unloaded state; a real suffix equal to that text would be looked
        /// up again on every access.
        /// </summary>
        private string _savedConfigSuffix = "NotInited";
        protected string SavedConfigSuffix => _savedConfigSuffix == "NotInited"
                ? _savedConfigSuffix = ControllersMetadata.GetTaskControl(GetType()).SavedConfigSuffix
                : _savedConfigSuffix;           

        protected string GetAHref(Uri url, string name = null)
        {
            return ControllerTools.GetAHref(url, name ?? this.GetControllerLocalizedName());
        }

        protected string GetAHrefForCurrentUrl(string name = null)
        {
            return GetAHref(Request.Url, name);
        }

        protected string GetAHrefForReferer(string name = null)
        {
            return GetAHref(Request.UrlReferrer, name);
        }
    }
}

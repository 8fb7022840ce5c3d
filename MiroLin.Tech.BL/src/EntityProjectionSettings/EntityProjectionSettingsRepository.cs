using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    /// <summary>Saved filters/views: those of the current user's profiles and the public ones (no profile or a public profile).</summary>
    public class EntityProjectionSettingsRepository<T> : RepositoryExtended<T, long>, IEntityProjectionSettingsRepository<T>
        where T : EntityProjectionSettingParameters, new()
    {
        public virtual Type GetProjectionSettingsType() => typeof(T);

        public virtual IQueryable<EntityProjectionSettingParameters> GetTasksForMenu(ISessionHelper ses, long privateProfile, long groupProfile) =>
            ses.Query<T>().Where(p => p.Profile == null || p.Profile.Type == UserProfileType.Public || p.Profile.Id == privateProfile || p.Profile.Id == groupProfile);

        public virtual IReadOnlyCollection<T> GetSettingsForCurrentUser() => ForCurrentUser().ToList();

        /// <summary>entityPathSuffix "*" takes every suffix. The suffix is compared on the loaded settings: a structure keeps it
        /// in its discriminator (EU_ST), not in a mapped property. No entity type (the dashboard's grid portlet, which picks the
        /// list's by its task id) takes every setting.</summary>
        public virtual IReadOnlyCollection<T> GetSettingsForCurrentUser(Type entityFilter, string entityPathSuffix)
        {
            if (entityFilter == null) return GetSettingsForCurrentUser();
            var path = entityFilter.FullName;
            var list = ForCurrentUser().Where(p => p.EntityPath == path).ToList();
            return entityPathSuffix == "*" ? list : list.Where(p => p.EntityPathSuffix == entityPathSuffix).ToList();
        }

        /// <summary>The registered predefined filters of TEntity with the suffix.</summary>
        public virtual IEnumerable<TFilterParameters> GetPredefinedFilters<TEntity, TFilterParameters>(string entityPathSuffix)
            where TEntity : IEntity where TFilterParameters : BaseEntityFilterParameters, new() =>
            IocContainer.GetAll<IBasePredefinedFilter>().Where(f => !f.IsDisabled && f.EntityPathSuffix == entityPathSuffix)
                .Select(f => f.GetFilter()).OfType<TFilterParameters>().Where(f => f.EntityPath == typeof(TEntity).FullName).ToList();

        /// <summary>Nothing is cached: the settings are read from the session on each call.</summary>
        public virtual void ClearProjectionSettingsQueryCache(bool isCreation = false, long? id = null)
        {
        }

        private IQueryable<T> ForCurrentUser()
        {
            var signedIn = IocContainer.Get<IUserSession>().CurrentUser;
            // The user's profiles, with the personal and group profiles his UserTechInfo holds (where the grids save his settings).
            var info = signedIn != null && signedIn.Extenders.TryGetValue(typeof(UserTechInfo), out var extender) ? (UserTechInfo)extender : null;
            var ids = (signedIn?.Entity?.GetCurrentUserProfiles() ?? Enumerable.Empty<UserProfile>()).Concat(new[] { info?.PersPrfl, info?.GrpPrfl })
                .Where(p => p != null).Select(p => p.Id).ToList();
            var q = ConfigureQuery(Queryable.Where(p => p.Profile == null || p.Profile.Type == UserProfileType.Public || ids.Contains(p.Profile.Id)), out var toCache);
            return toCache ? q.NCacheable() : q;
        }

        /// <summary>Tunes the query of the settings (what to fetch with them) and says whether its result may be cached.</summary>
        protected virtual IQueryable<T> ConfigureQuery(IQueryable<T> q, out bool toCache)
        {
            toCache = false;
            return q;
        }
    }

    public class BaseEntityProjectionSettingParametersValidator<T> : ValidationDefEx<T> where T : EntityProjectionSettingParameters
    {
    }

    /// <summary>Saving or deleting a saved filter/view needs, besides the rights of TFRContainer, the rights Configure adds.</summary>
    public abstract class EntityProjectionSettingsRepositoryBaseDef<TEntityProjectionSettingParameters, TR, TFRContainer>
        : RepositoryFunctionalRightDef<TEntityProjectionSettingParameters, long, TR, TFRContainer>
        where TEntityProjectionSettingParameters : EntityProjectionSettingParameters, new()
        where TR : IEntityProjectionSettingsRepository<TEntityProjectionSettingParameters>
        where TFRContainer : FunctionalRightsContainer, ICRUDRights
    {
        protected EntityProjectionSettingsRepositoryBaseDef()
        {
            Configure(Methods("Update", "SaveOrUpdate", "Delete"));
        }

        protected virtual IFunctionalRightConfigurer Configure(IFunctionalRightConfigurer policyContainer) => policyContainer;

        protected static CheckRightsMode CheckByProfileType(IEntity ent, UserProfileType profileType) =>
            (ent as EntityProjectionSettingParameters)?.Profile?.Type == profileType ? CheckRightsMode.Check : CheckRightsMode.NoCheck;
    }
}

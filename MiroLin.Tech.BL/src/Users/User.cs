using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.XEye;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Users
{
    public enum UserProfileType : byte
    {
        Personal = 0,
        Group = 1,
        Public = 2,
    }

    /// <summary>Owner of saved views, filters, dashboards and settings: one user (Personal), a group or everyone (Public).</summary>
    [DisplayResource(typeof(SR))]
    [ClassId("5E7A1C3B-2D9F-4B68-A1E4-7F0C3B9D2A14")]
    [MiroLin.BL.EntityConfiguration.Attributes.LookupEntity]
    [EntityCategory(typeof(UndefinedCategory), default(EntityUsage), false, 100)]
    public class UserProfile : EntityVersioned<long>, IEntityWithCode, IListEntity
    {
        public virtual string Code { get; set; }
        public virtual UserProfileType Type { get; set; }
        public virtual string Description { get; set; }
        public virtual string Notes { get; set; }
        public virtual string DefaultModuleCode { get; set; }
        public virtual string AllowedModulesString { get; set; }
        public virtual ISet<EntityFilterParameters> Filters { get; set; } = new HashSet<EntityFilterParameters>();
        public virtual ISet<EntityViewParameters> Layouts { get; set; } = new HashSet<EntityViewParameters>();
        public virtual ISet<MiroLin.Tech.BL.Dashboards.Dashboard> Dashboards { get; set; } = new HashSet<MiroLin.Tech.BL.Dashboards.Dashboard>();
        public virtual ISet<AppSettingStore> Settings { get; set; } = new HashSet<AppSettingStore>();

        /// <summary>The setting's value stored on this profile, else its default.</summary>
        public virtual TValue GetSetting<TSetting, TValue>() where TSetting : BaseSetting<TValue>, new() => new TSetting().GetValueFor(this);

        public virtual UserProfile SetSetting<TSetting, TValue>(TValue value) where TSetting : BaseSetting<TValue>, new()
        {
            new TSetting().SetValueOn(this, value);
            return this;
        }
    }

    public interface IUserProfileRepository : IRepository<UserProfile, long>
    {
        UserProfile GetPublicProfile();
        EntityFilterParameters GetCurrentUserProfilesAsFilterParameters();
    }

    public class UserProfileRepository : Repository<UserProfile, long>, IUserProfileRepository
    {
        public virtual UserProfile GetPublicProfile() => Queryable.FirstOrDefault(p => p.Type == UserProfileType.Public);

        /// <summary>A filter on the profiles of the signed-in user (personal, group, public).</summary>
        public virtual EntityFilterParameters GetCurrentUserProfilesAsFilterParameters()
        {
            var ids = IocContainer.Get<IUserSession>().CurrentUser?.Entity?.GetCurrentUserProfiles().Select(p => p.Id) ?? Enumerable.Empty<long>();
            var filter = new EntityFilterParameters { EntityPath = typeof(UserProfile).FullName };
            filter.Filters.Add(new EntityFilterParameter(PropertyPathInfo.New<UserProfile, long>(p => p.Id))
                { Owner = filter, Operator = FilterOperator.In, FilterPropertyValue = string.Join(",", ids) });
            return filter;
        }
    }

    [DisplayResource(typeof(SR))]
    [ClassId("8B2D4F61-3C7E-4A95-B0D2-6E1F9A8C3B27")]
    [MiroLin.BL.EntityConfiguration.Attributes.LookupEntity]
    [EntityCategory(typeof(UndefinedCategory), default(EntityUsage), false, 100)]
    public class UserRole : EntityVersioned<int>, IEntityWithWarnAndXEye, IListEntity
    {
        public virtual bool HasWarnings { get; set; }
        public virtual MiroLin.BL.XEye.XEyeState XEyeState { get; set; }
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        public virtual string Notes { get; set; }
        /// <summary>The X-Eye policy the role's users work under.</summary>
        public virtual XEyePolicy XEyePolicy { get; set; }
        public virtual ISet<SecurityPolicy> SecurityPolicies { get; set; } = new HashSet<SecurityPolicy>();
        public virtual ISet<User> Users { get; set; } = new HashSet<User>();
    }

    [DisplayResource(typeof(SR))]
    [ClassId("C91E5A27-4B8D-4F3C-9D61-2A7B0E4F8C39")]
    [MiroLin.BL.EntityConfiguration.Attributes.LookupEntity]
    [EntityCategory(typeof(UndefinedCategory), default(EntityUsage), false, 100)]
    public class User : EntityVersioned<int>, IEntityWithWarnAndXEye, IEntityWithCode, IListEntity
    {
        public virtual bool HasWarnings { get; set; }
        public virtual MiroLin.BL.XEye.XEyeState XEyeState { get; set; }
        public virtual string Code { get; set; }
        public virtual string Name { get; set; }
        public virtual string Description { get; set; }
        public virtual string Email { get; set; }
        public virtual string SageIdEmail { get; set; }
        /// <summary>The user's name in the sign-in service (FCS), which embedded widgets sign in as.</summary>
        public virtual string FcsCode { get; set; }
        /// <summary>LCID of the user's language; none for the default one.</summary>
        public virtual int? DefaultLanguage { get; set; }
        public virtual DateTime? CreationDateTime { get; set; }
        public virtual DateTime? ModificationDateTime { get; set; }
        public virtual bool Active { get; set; } = true;
        public virtual bool IsLocked { get; set; }
        public virtual DateTime? CloseDate { get; set; }
        public virtual UserProfile PrivateProfile { get; set; }
        public virtual UserProfile GroupProfile { get; set; }
        public virtual UserProfile PublicProfile { get; set; }
        public virtual ISet<UserRole> UserRoles { get; set; } = new HashSet<UserRole>();
        /// <summary>The password as a salted hash (Membership.NNMembershipProvider); null while none is set. No export writes it.</summary>
        [Newtonsoft.Json.JsonIgnore, MiroLin.BL.Serialization.CustomJsonIgnore]
        public virtual string PasswordHash { get; set; }
        /// <summary>Password fields of the user card, not stored.</summary>
        public virtual string OldPassword { get; set; }
        public virtual string NewPassword { get; set; }
        public virtual string NewPassword2 { get; set; }

        /// <summary>Profiles whose settings apply to the user, most specific first.</summary>
        public virtual IEnumerable<UserProfile> GetCurrentUserProfiles()
        {
            if (PrivateProfile != null) yield return PrivateProfile;
            if (GroupProfile != null) yield return GroupProfile;
            if (PublicProfile != null) yield return PublicProfile;
        }
    }

    /// <summary>The code is the sign-in name (NNMembershipProvider.GetUserByCode): required and unique (named apart from the entity Validation.UserValidator).</summary>
    public class UserCodeValidator : MiroLin.BL.Validation.ValidationDefEx<User>
    {
        public UserCodeValidator()
        {
            Define(x => x.Code).NotNullableAndNotEmpty();
            DefineUniqueIndex(x => x.Code);
        }
    }

    /// <summary>Regional settings (date and number formats) of a user, by LCID.</summary>
    public enum RegionalSettingsEnum
    {
        ESP = 1034,
        FRA = 1036,
        ITA = 1040,
        GBR = 2057
    }

    /// <summary>Technical data of a user: his personal and group profiles, culture and last logins.</summary>
    [DisplayResource(typeof(SR))]
    [ClassId("A3E58C71-2D94-4B06-8F1A-C7B2E9D4F613")]
    [EntityCategory(typeof(UndefinedCategory), default(EntityUsage), false, 100)]
    public class UserTechInfo : EntityExtender<User, int>
    {
        public virtual UserProfile PersPrfl { get; set; }
        public virtual UserProfile GrpPrfl { get; set; }
        public virtual LocalCultureEnum LocalCultureID { get; set; } = LocalCultureEnum.English;
        public virtual RegionalSettingsEnum RegionalSettings { get; set; } = RegionalSettingsEnum.GBR;
        public virtual DateTime? LastLoginDateTime { get; set; }
        public virtual DateTime? LastPasswordChangedDateTime { get; set; }
        public virtual DateTime LastNotifsReceivedDateTime { get; set; }
    }

    /// <summary>The signed-in user and the rights his roles grant.</summary>
    public interface IUserSession
    {
        EntityWithExtenders<User, int> CurrentUser { get; set; }
        int CurrentUserId { get; }
        IReadOnlyCollection<UserRole> UserRoles { get; }
        /// <summary>Ids of the functional rights granted by the user's security policies.</summary>
        ISet<string> GrantedRightIDs();
        IEnumerable<object> GrantedRightIDsAsObj();
        /// <summary>Deny-only conditions per right id.</summary>
        IReadOnlyDictionary<string, SecPolFuncRightConds> SecPolCondRightsIDs();
        /// <summary>Conditions of the approval (XEye) policies per right id.</summary>
        IReadOnlyDictionary<string, XEyePolFuncRightConds> XEyePolCondRightsIDs();
    }

    public class XEyePolFuncRightConds
    {
        public List<XEyePolicyFuncRightCond> Conds { get; } = new List<XEyePolicyFuncRightCond>();
    }

    /// <summary>The signed-in user's session: his rights and his culture (registered as "UserSession").</summary>
    public class UserSession : IUserSession, IUserLocalization
    {
        public System.Globalization.CultureInfo CultureInfo { get; set; } = Localization.UserCultureLocalizationHelper.GetDefaultCultureInfo();
        public bool UseLocalizationConst => false;

        private EntityWithExtenders<User, int> _user;
        private ISet<string> _granted;
        private IReadOnlyDictionary<string, SecPolFuncRightConds> _conds;
        private IReadOnlyDictionary<string, XEyePolFuncRightConds> _xEyeConds;

        public EntityWithExtenders<User, int> CurrentUser
        {
            get => _user;
            // The rights are read at once, while the user's NHibernate session is open: the user outlives it in the web session.
            set { _user = value; _granted = null; _conds = null; _xEyeConds = null; if (value != null) { GrantedRightIDs(); SecPolCondRightsIDs(); } }
        }

        public int CurrentUserId => _user?.Entity?.Id ?? 0;
        public IReadOnlyCollection<UserRole> UserRoles => _user?.Entity?.UserRoles.ToList() ?? new List<UserRole>();
        private IEnumerable<SecurityPolicy> Policies => UserRoles.SelectMany(r => r.SecurityPolicies).Distinct();

        public ISet<string> GrantedRightIDs() => _granted ?? (_granted = new HashSet<string>(Policies.SelectMany(p => p.FunctionalRights).Select(r => r.Id)));
        public IEnumerable<object> GrantedRightIDsAsObj() => GrantedRightIDs();

        public IReadOnlyDictionary<string, SecPolFuncRightConds> SecPolCondRightsIDs() => _conds ?? (_conds = Policies
            .SelectMany(p => p.Conds.Select(c => (Policy: p, Cond: c))).GroupBy(x => x.Cond.FunctionalRight.Id)
            .ToDictionary(g => g.Key, g =>
            {
                var res = new SecPolFuncRightConds();
                res.CondsIds.AddRange(g.Select(x => (x.Cond.Id, x.Policy.Code)));
                return res;
            }));

        /// <summary>The four-eyes policies of the user's roles (UserRole.XEyePolicy), as his security policies are his roles'.</summary>
        private List<long> XEyePolicyIds => UserRoles.Where(r => r.XEyePolicy != null).Select(r => r.XEyePolicy.Id).Distinct().ToList();

        public IReadOnlyDictionary<string, XEyePolFuncRightConds> XEyePolCondRightsIDs() => _xEyeConds ?? (_xEyeConds = IocContainer.Get<IRepository<XEyePolicy, long>>()
            .Queryable.Where(p => XEyePolicyIds.Contains(p.Id)).ToList().SelectMany(p => p.Rights).GroupBy(r => r.Right.Id).ToDictionary(g => g.Key, g =>
            {
                var res = new XEyePolFuncRightConds();
                res.Conds.AddRange(g.SelectMany(r => r.Conds));
                return res;
            }));
    }

    public interface IUserRepository : IRepository<User, int>
    {
        EntityWithExtenders<User, int> ByCode(string code, bool cacheable = true);
        EntityWithExtenders<User, int> BySageIdEmail(string sageIdEmail);
    }

    public class UserRepository : Repository<User, int>, IUserRepository
    {
        /// <summary>The password hash, which no export writes, is not copied (an import's Replace keeps the stored one).</summary>
        protected override bool IsPropertyCopyable(NHibernate.Mapping.Property property) => property?.Name != nameof(User.PasswordHash) && base.IsPropertyCopyable(property);

        public virtual EntityWithExtenders<User, int> ByCode(string code, bool cacheable = true)
        {
            var user = Queryable.FirstOrDefault(u => u.Code == code);
            return user == null ? null : GetWithExtenders(user.Id);
        }

        /// <summary>The user whose Sage ID is the e-mail, null when none.</summary>
        public virtual EntityWithExtenders<User, int> BySageIdEmail(string sageIdEmail)
        {
            var user = Queryable.FirstOrDefault(u => u.SageIdEmail == sageIdEmail);
            return user == null ? null : GetWithExtenders(user.Id);
        }

        /// <summary>A new user given without a personal profile of his own (UserTechInfo.PersPrfl, which holds his settings, views and filters: none, or
        /// the stored one of the user he is imported as New or cloned from) gets one, stored with him once his rules pass (SaveOrUpdateImpl).</summary>
        protected override void OnCreateNewEntity(EntityWithExtenders<User, int> entityWithExtenders)
        {
            base.OnCreateNewEntity(entityWithExtenders);
            var user = entityWithExtenders.Entity;
            if (entityWithExtenders.Extenders.TryGetValue(typeof(UserTechInfo), out var ext) && ext is UserTechInfo techInfo && (techInfo.PersPrfl == null || techInfo.PersPrfl.Id != 0))
                techInfo.PersPrfl = new UserProfile { Code = user.Code, Description = user.Description ?? user.Code, Type = UserProfileType.Personal };
        }

        /// <summary>The user's personal and group profiles (User.PrivateProfile, GroupProfile) are the ones his tech info holds (PersPrfl, GrpPrfl).</summary>
        protected override EntityWithExtenders<User, int> SaveOrUpdateImpl(EntityWithExtenders<User, int> entityWithExtenders)
        {
            if (entityWithExtenders.Extenders.TryGetValue(typeof(UserTechInfo), out var ext) && ext is UserTechInfo techInfo)
            {
                if (techInfo.PersPrfl != null && techInfo.PersPrfl.Id == 0)
                    IocContainer.Get<IUserProfileRepository>().Update(techInfo.PersPrfl);
                entityWithExtenders.Entity.PrivateProfile = techInfo.PersPrfl;
                entityWithExtenders.Entity.GroupProfile = techInfo.GrpPrfl;
            }
            return base.SaveOrUpdateImpl(entityWithExtenders);
        }
    }

    /// <summary>A role's users (UserRole.Users, the inverse side of the link) are written through their roles (User.UserRoles): a role saved
    /// with its users given (the role card's Users page) is added to their roles and taken from those of the users it no longer lists.</summary>
    public class UserRoleRepository : Repository<UserRole, int>
    {
        protected override UserRole SaveOrUpdateImpl(UserRole entity)
        {
            if (!NHibernate.NHibernateUtil.IsInitialized(entity.Users))
                return base.SaveOrUpdateImpl(entity);
            var userIds = entity.Users.Select(u => u.Id).ToList();
            var role = base.SaveOrUpdateImpl(entity);
            foreach (var user in IocContainer.Get<IRepository<User, int>>().Queryable.Where(u => userIds.Contains(u.Id) || u.UserRoles.Any(r => r.Id == role.Id)).ToList())
                if (userIds.Contains(user.Id))
                    user.UserRoles.Add(role);
                else
                    user.UserRoles.Remove(role);
            return role;
        }
    }
}

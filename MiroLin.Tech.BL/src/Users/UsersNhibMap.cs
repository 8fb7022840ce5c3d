using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.Tech.BL.Security;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MiroLin.Tech.BL.Users
{
    /// <summary>The profile's filters, views, dashboards and settings are the ones whose Profile is the profile; its settings are saved with it.</summary>
    public class UserProfileNhibMap : ClassMapping<UserProfile>
    {
        public UserProfileNhibMap()
        {
            Set(x => x.Settings, c => { c.Key(k => k.Column("PROFILE_ID")); c.Inverse(true); c.Cascade(Cascade.All.Include(Cascade.DeleteOrphans)); }, r => r.OneToMany());
            Set(x => x.Filters, c => { c.Key(k => k.Column("PROFILE_ID")); c.Inverse(true); }, r => r.OneToMany());
            Set(x => x.Layouts, c => { c.Key(k => k.Column("PROFILE_ID")); c.Inverse(true); }, r => r.OneToMany());
            Set(x => x.Dashboards, c => { c.Key(k => k.Column("PROFILE_ID")); c.Inverse(true); }, r => r.OneToMany());
        }

        internal static string PK<T>() => MappingConvention.TableNameByEntityNoPrefix(typeof(T)) + MappingConvention.PK_COL_SUFFIX;
    }

    /// <summary>Roles and users are linked through USERROLE_2_USER, written by the user (the code adds roles to User.UserRoles).
    /// The personal and group profiles are loaded with the user: the signed-in user outlives his NHibernate session in the web session.</summary>
    public class UserNhibMap : ClassMapping<User>
    {
        public UserNhibMap()
        {
            ManyToOne(x => x.PrivateProfile, m => m.Lazy(LazyRelation.NoLazy));
            ManyToOne(x => x.GroupProfile, m => m.Lazy(LazyRelation.NoLazy));
            Set(x => x.UserRoles, c => c.Table("USERROLE_2_USER"), r => r.ManyToMany(m => m.Column(UserProfileNhibMap.PK<UserRole>())));
            this.NotMapped(x => x.OldPassword);
            this.NotMapped(x => x.NewPassword);
            this.NotMapped(x => x.NewPassword2);
            this.ExcludeFromTreeAlways(x => x.PasswordHash);
        }
    }

    public class UserRoleNhibMap : ClassMapping<UserRole>
    {
        public UserRoleNhibMap()
        {
            Set(x => x.Users, c => { c.Table("USERROLE_2_USER"); c.Inverse(true); }, r => r.ManyToMany(m => m.Column(UserProfileNhibMap.PK<User>())));
            Set(x => x.SecurityPolicies, c => c.Table("USERROLE_2_SECPOL"), r => r.ManyToMany(m => m.Column(UserProfileNhibMap.PK<SecurityPolicy>())));
        }
    }

    public class SecurityPolicyNhibMap : ClassMapping<SecurityPolicy>
    {
        public SecurityPolicyNhibMap()
        {
            Set(x => x.FunctionalRights, c => c.Table("SECPOL_2_FUNCRIGHT"), r => r.ManyToMany(m => m.Column("FUNCRIGHT_ID")));
        }
    }
}

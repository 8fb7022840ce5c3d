// "run.sh adduser USER PASSWORD": gives a user (created when missing) a password (with a third argument, only a
// missing user is created: run.sh's first user, with a role of all the default policies) through NNMembershipProvider, in the
// site's database (Web.config), after creating or updating the schema. Built by run.sh with mcs against the site's bin;
// not part of the site's assembly.
using System;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.Config;
using MiroLin.Tech.BL.Membership;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

static class AddUser
{
    static void Main(string[] args)
    {
        LifeStyleConfigurer.Instance = new ScopedLifeStyleConfigurer();
        Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts(ConfigProvider.TenantsConfig.BLModules + ",MiroLin.Web");
        Model.InitializeContainer();
        using (IocContainer.BeginScope())
        {
            IocContainer.Get<IModelHelper>().InitCfg();
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var session = IocContainer.Get<ISessionHelper>();
                session.BeginTransaction();
                var users = IocContainer.Get<IUserRepository>();
                var user = users.ByCode(args[0], false);
                if (user != null && args.Length > 2) return;
                if (user == null)
                {
                    user = users.CreateNewTemplateWithAllExtenders();
                    user.Entity.Code = user.Entity.Name = args[0];
                }
                user.Entity.PasswordHash = null;
                NNMembershipProvider.ChangePassword(user, null, args[1], false);
                users.Update(user);
                if (args.Length > 2)
                {
                    // run.sh's first user gets a role holding every default policy, over the rights the modules define.
                    IocContainer.Get<IFunctionalRightRepository>().SynchronizeDefinedFunctionalRightsWithDB();
                    session.Flush();
                    var policies = IocContainer.Get<ISecurityPoliciesRepository>();
                    policies.SynchronizeDefaultSecPoliciesWithDB();
                    session.Flush();
                    var role = new UserRole { Code = args[0], Description = args[0] };
                    role.SecurityPolicies.UnionWith(policies.Queryable.ToList());
                    IocContainer.Get<IRepository<UserRole, int>>().Update(role);
                    user.Entity.UserRoles.Add(role);
                }
                session.CommitTransaction();
            }
        }
        Console.WriteLine("User " + args[0] + " saved.");
    }
}

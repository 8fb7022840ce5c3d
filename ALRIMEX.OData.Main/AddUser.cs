// "site.sh adduser USER PASSWORD": gives a user (created when missing, as the user card creates one: with his personal
// profile) a password through NNMembershipProvider, in the site's database (Web.config). Built by site.sh with mcs against
// the site's bin; not part of the service's assembly.
using System;
using MiroLin.BL;
using MiroLin.Tech.BL.Membership;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

static class AddUser
{
    static void Main(string[] args)
    {
        LifeStyleConfigurer.Instance = new ALRIMEX.OData.Main.WebApiLifeStyleConfigurer();
        Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts("MiroLin.BL,MiroLin.Tech.BL,ALRIMEX.OData.Main");
        Model.InitializeContainer();
        IocContainer.Get<IModelHelper>().InitCfg();
        using (IocContainer.BeginScope())
        using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
        {
            var session = IocContainer.Get<ISessionHelper>();
            session.BeginTransaction();
            var users = IocContainer.Get<IUserRepository>();
            var user = users.ByCode(args[0], false) ?? users.CreateNewTemplateWithAllExtenders();
            if (user.Entity.Code == null) user.Entity.Code = user.Entity.Name = args[0];
            user.Entity.PasswordHash = null;
            NNMembershipProvider.ChangePassword(user, null, args[1], false);
            users.Update(user);
            session.CommitTransaction();
        }
        Console.WriteLine("User " + args[0] + " saved.");
    }
}

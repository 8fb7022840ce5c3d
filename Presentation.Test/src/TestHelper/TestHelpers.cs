using MiroLin.BL;
using MiroLin.Tech.BL.Users;

namespace Presentation.Test.TestHelper
{
    public static class TestHelpers
    {
        public static void SetSuperCurrentUser()
        {
            //That function creates a back doors for running tests. Running web to take the actual user 
            var userRepo = IocContainer.Get<IUserRepository>();
            // Looks up the user with code "super" and makes it the session's current user for the
            // tests that follow.
            var superUser = userRepo.ByCode("super", false);
            var userSession = IocContainer.Get<IUserSession>();
            userSession.CurrentUser = superUser;
        }
    }
}

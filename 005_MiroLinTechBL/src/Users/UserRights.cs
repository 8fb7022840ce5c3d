using MiroLin.Tech.BL.Security.Rights;

namespace MiroLin.Tech.BL.Users
{
    public class UserRights : CrudRights<User>
    {
        public override string NodeName => SR.EntityName_User;
    }

    public class UserRoleRights : CrudRights<UserRole>
    {
        public override string NodeName => SR.EntityName_UserRole;
    }

    public class UserProfileRights : CrudRights<UserProfile>
    {
        public override string NodeName => SR.UserProfile;
    }
}

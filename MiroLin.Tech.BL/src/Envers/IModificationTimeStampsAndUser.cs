using MiroLin.BL.Envers;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL.Envers
{
    /// <summary>Creation and modification times, and the user who last modified the entity.</summary>
    public interface IModificationTimeStampsAndUser : IModificationTimeStampsAndUserBase<User>
    {
    }
}

using MiroLin.Tech.BL.Security.RightPolicy;

namespace MiroLin.Tech.BL.Security
{
    /// <summary>
    /// Only IsManageByUser needs a per-user check; the other two give a fixed answer.
    /// </summary>
    public enum FunctionalRightType : byte
    {
        /// <summary>
        ///     Право действия разрешено касательно любого пользователя
        /// </summary>
        IsAlwaysAllowed = 0,

        /// <summary>
        ///     Право действия не разрешено касательно любого пользователя
        /// </summary>
        IsAlwaysDenied = 1,

        /// <summary>
        ///     Требуется проверка прав для пользователя
        /// </summary>
        IsManageByUser = 2,
    }
}

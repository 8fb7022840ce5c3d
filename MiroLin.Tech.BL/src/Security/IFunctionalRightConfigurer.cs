using MiroLin.Tech.BL.Security.RightPolicy;

namespace MiroLin.Tech.BL.Security
{
    /// <summary>
    /// Интерфейс конфигуратора прав
    /// </summary>
    public interface IFunctionalRightConfigurer
    {
        /// <summary>
        /// Registers a policy.
        /// </summary>
        void AddPolicy(IFunctionalRightPolicy policy);
    }
}

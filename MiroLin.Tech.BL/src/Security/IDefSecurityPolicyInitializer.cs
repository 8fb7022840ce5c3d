namespace MiroLin.Tech.BL.Security
{
    /// <summary>
    ///     Интерфейс определения политик безопасности
    /// </summary>
    public interface IDefSecurityPolicyInitializer
    {
        /// <summary>
        /// Инициализация роли
        /// </summary>
        void OnInitRole();
    }
}

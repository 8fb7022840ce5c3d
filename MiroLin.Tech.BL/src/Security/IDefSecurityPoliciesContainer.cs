using MiroLin.Tech.BL.Security.Rights;
using System;
using System.Collections.Generic;

namespace MiroLin.Tech.BL.Security
{
    /// <summary>
    /// Интерфейс определения политик безопасности
    /// </summary>
    public interface IDefSecurityPoliciesContainer
    {
        /// <summary>
        /// Определение политики
        /// </summary>
        /// <param name="code"></param>
        /// <param name="description"></param>
        void DefinPolicy(String code, String description = null, String notes = null);

        /// <summary>
        /// Установка текущей политики, в котрую будут добавляться права
        /// </summary>
        /// <param name="code"></param>
        void SetCurrentPolicy(String code);

        /// <summary>
        /// Добавление ВСЕХ функциональных прав в текущую политику
        /// </summary>
        /// <typeparam name="T"></typeparam>
        void AddPolicyRight<T>() where T:IFunctionalRightsContainer;

        /// <summary>
        /// Добавление функциональных прав заданной категории в текущую политику
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="category"></param>
        void AddPolicyRight<T>(FunctionalRightCategory category) where T : IFunctionalRightsContainer;

        /// <summary>
        /// Добавление конкретного функционального права (по номеру) в текущую политику
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rightCode"></param>
        void AddPolicyRight<T>(int rightCodeValue) where T : IFunctionalRightsContainer;

        /// <summary>
        /// Исключение конкретного функционального права (по номеру) из текущей политики
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="rightCode"></param>
        void ExcludePolicyRight<T>(int rightCodeValue) where T : IFunctionalRightsContainer;

        /// <summary>
        ///     Получение списка определенных политик
        /// </summary>
        /// <returns></returns>
        IList<SecurityPolicy> GetDefPolicies();
    }
}

using MiroLin.BL;
using MiroLin.Tech.BL.Security.Rights;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace MiroLin.Tech.BL.Security
{
    /// <summary>
    ///     Интерфейс процессора проверки прав доступа к функциям
    /// </summary>
    public interface IFunctionalRightProcessor
    {
        /// <summary>
        /// Штаточная проверка наличия права у текущего пользователя во время выполнения (на основании аттрибутов вызывающего метода)
        /// </summary>
        /// <param name="callingType"></param>
        /// <param name="method"></param>
        /// <param name="entities"></param>
        /// <param name="doXEyeCheck"></param>
        /// <returns></returns>
        FunctionalRightPolicyResult CanExecut(Type callingType, MethodInfo method,
            object entities = null, bool doXEyeCheck = false);

        /// <summary>
        /// Returns nothing, unlike CanExecut, so a refusal cannot be signalled through a return
        /// value. Its defaults match CanExecut: no entities and no cross check. Use it where
        /// execution must not continue without the right. CanExecut suits callers that want to
        /// branch on the result themselves.
        /// </summary>
        void CheckExecutionPossibility(Type callingType, MethodInfo method, object entities = null, bool doXEyeCheck = false);

        /// <summary>
        /// Проверка наличия права для указанного контейнера
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="right"></param>
        /// <param name="entities"></param>
        /// <param name="strictCheck"></param>
        /// <returns></returns>

        GrantedRes IsRightGranted<T>(Type right, object entities = null, bool strictCheck = true)
            where T : FunctionalRightsContainer;

        /// <summary>
        /// Проверка наличия права для указанного контейнера
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="right"></param>
        /// <param name="entities"></param>
        /// <param name="strictCheck"></param>
        /// <returns></returns>

        GrantedRes IsRightGranted<T>(Type right, IReadOnlyCollection<IEntity> entities, bool strictCheck = true)
            where T : FunctionalRightsContainer;

        /// <summary>
        /// Проверка наличия права для указанного контейнера типа (для сверки операций)
        /// </summary>
        /// <param name="frContainerType"></param>
        /// <param name="right"></param>
        /// <param name="entities"></param>
        /// <param name="strictCheck"></param>
        /// <returns></returns>
        GrantedRes IsRightGranted(Type frContainerType, Type right, object entities = null, bool strictCheck = true);

        /// <summary>
        /// Проверка наличия прав для указанного контейнера
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="absentRights"></param>
        /// <param name="rights"></param>
        /// <returns></returns>

        GrantedRes IsRightsGranted<T>(out IReadOnlyList<Type> absentRights, params Type[] rights)
            where T : FunctionalRightsContainer;

        /// <summary>
        /// Проверка наличия прав для указанного контейнера
        /// </summary>
        /// <param name="frContainerType"></param>
        /// <param name="absentRights"></param>
        /// <param name="rights"></param>
        /// <returns></returns>
        GrantedRes IsRightsGranted(Type frContainerType, out IReadOnlyList<Type> absentRights, params Type[] rights);

        /// <summary>
        ///     Текущий хеш установленных прав пользователя
        /// </summary>
        String CurrentRightsSetHash { get; }

        /// <summary>
        /// Временное отключение штатной проверки прав (например для восстановления администратора)
        /// </summary>
        /// <returns></returns>
        IDisposable TemporaryDisableFunctionalRightCheck();

        /// <summary>
        /// Временное разрешение заданных прав (даже если управление ими запрещено)
        /// </summary>
        /// <param name="rights"></param>
        /// <returns></returns>
        IDisposable TemporaryEnableRights(params ISimpleRight[] rights);

        /// <summary>
        /// Временное разрешение заданных прав для заданного типа сущности (даже если управление ими запрещено)
        /// </summary>
        /// <param name="entityType"></param>
        /// <param name="rights"></param>
        /// <returns></returns>
        IDisposable TemporaryEnableRightsFor(Type entityType, params ISimpleRight[] rights);

        /// <summary>
        /// Временное разрешение заданных прав для заданного типа сущности (даже если управление ими запрещено)
        /// </summary>
        /// <param name="entityType"></param>
        /// <param name="rights"></param>
        /// <returns></returns>
        IDisposable TemporaryEnableRightsFor<TEntity>(params ISimpleRight[] rights);

        /// <summary>
        /// Начало отслеживания проводимых проверок прав
        /// </summary>
        void StartCheckTracking();

        /// <summary>
        /// Reports the strict deny mode. Callers can read it before deciding how to treat a right
        /// that is not granted.
        /// </summary>
        bool IsStrictDeny();
    }
}

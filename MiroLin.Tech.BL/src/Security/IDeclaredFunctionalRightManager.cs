using MiroLin.BL;
using MiroLin.Tech.BL.Security.Rights;
using System;
using System.Collections.Generic;

namespace MiroLin.Tech.BL.Security
{
    /// <summary>
    /// Менеджер распознанных определенных прав
    /// </summary>
    public interface IDeclaredFunctionalRightManager
    {
        /// <summary>
        /// Получение дерева объявленных функциональных прав
        /// </summary>
        /// <returns></returns>
        FunctionalRightTreeNode GetFunctionalRightsTree();

        /// <summary>
        /// Получение дерева объявленных функциональных прав для выделенного репозитория
        /// </summary>
        /// <typeparam name="TBaseEntity"></typeparam>
        /// <returns></returns>
        FunctionalRightTreeNode GetFunctionalRightsTree<TBaseEntity>() where TBaseEntity : IEntity;

        /// <summary>
        /// Получение списка всех объявленных функциональных прав
        /// </summary>
        IList<FunctionalRight> GetAllDeclaredRights();

        /// <summary>
        /// Получение имени права с полным путем
        /// </summary>
        string GetFunctinalRightNameWithAccessPath(String id);
    }
}

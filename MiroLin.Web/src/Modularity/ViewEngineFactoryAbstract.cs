using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;

namespace MiroLin.Web.Modularity
{
    /// <summary>
    /// Содержит базовую реализацию ViewEngine'а
    /// </summary>
    public abstract class ViewEngineFactoryAbstract
    {
        #region Abstract Members

        /// <summary>
        /// Представляет типы, объединенные в одном модуле
        /// </summary>
        protected abstract Type[] DependencyTypes { get; }

        /// <summary>
        /// Возвращает конкретную реализацию ViewEngine'а
        /// </summary>
        /// <returns></returns>
        public abstract System.Web.Mvc.IViewEngine GetViewEngine();

        /// <summary>
        /// Возвращает конкретную реализацию Precompiled ViewEngine'а
        /// </summary>
        /// <returns></returns>
        public abstract System.Web.Mvc.IViewEngine GetPrecompiledViewEngine();

        #endregion

        #region Method

        /// <summary>
        /// Объединяет данные о всех установленных модулях и предоставляет список всех Precompiled View Engine
        /// </summary>
        /// <returns></returns>
        protected IEnumerable<BasePrecompiledViewEngine> UnionAndGetPrecompiledViewEngines()
        {
            // Every IWebRepository registered in the container is scanned, but only those from
            // this factory's module assemblies are kept.
            var repositories = IocContainer.GetAll<IWebRepository>();
            IList<BasePrecompiledViewEngine> ves = new List<BasePrecompiledViewEngine>();
            foreach (var rep in repositories)
            {
                // A repository counts only when its assembly matches the assembly of one of
                // DependencyTypes. The order of the result follows the container's order.
                if (DependencyTypes.Any(t => t.Assembly == rep.GetType().Assembly))
                    ves.Add(rep.GetPrecompiledViewEngine() as BasePrecompiledViewEngine);
            }

            // Empty when no registered repository belongs to any of DependencyTypes' assemblies.
            return ves;
        }

        /// <summary>
        /// Объединяет данные о всех установленных модулях и предоставляет список всех View Engine
        /// </summary>
        /// <returns></returns>
        protected IEnumerable<BaseViewEngine> UnionAndGetViewEngines()
        {
            // Same filter as the precompiled variant, applied to the plain Razor engines.
            var repositories = IocContainer.GetAll<IWebRepository>();
            IList<BaseViewEngine> ves = new List<BaseViewEngine>();
            foreach (var rep in repositories)
            {
                if (DependencyTypes.Any(t => t.Assembly == rep.GetType().Assembly))
                    ves.Add(rep.GetViewEngine() as BaseViewEngine);
            }

            return ves;
        }

        #endregion
    }
}

/*
 * Creates the application's view engines: the factory declares no dependency types and wraps the
 * engines it unions in a YodaViewEngine or a YodaPrecompiledViewEngine. Both engines add the
 * FilterGrid folder and its Configuration and SimpleGrid subfolders to the view and partial view
 * search paths, where {0} stands for the view name.
 */
using System;
using System.Linq;
using MiroLin.Web.Modularity;

namespace ALRIMEX.Web.Main.UI
{
    public class ViewEngineFactory : ViewEngineFactoryAbstract
    {
        #region Properties

        protected override Type[] DependencyTypes => Array.Empty<Type>();

        #endregion

        #region Methods

        public override System.Web.Mvc.IViewEngine GetViewEngine()
        {
            return new YodaViewEngine(UnionAndGetViewEngines().ToArray());
        }

        public override System.Web.Mvc.IViewEngine GetPrecompiledViewEngine()
        {
            return new YodaPrecompiledViewEngine(UnionAndGetPrecompiledViewEngines().ToArray());
        }

        #endregion
    }

    public class YodaViewEngine : BaseViewEngine
    {
        #region Constructors

        public YodaViewEngine(BaseViewEngine[] engines)
            : base(engines)
        {
            AddAdditionalPaths();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reapplies the FilterGrid paths whenever more engine configuration is registered, not
        /// only at construction.
        /// </summary>
        protected override void RegisterAdditionalConfiguration(BaseViewEngine ve)
        {
            AddAdditionalPaths();
        }

        private void AddAdditionalPaths()
        {
            ViewLocationFormats = ViewEngineHelper.UnionPaths(ViewLocationFormats, // Defines locations for custom view engine
                    "~/Views/FilterGrid/{0}.cshtml",
                    "~/Views/FilterGrid/Configuration/{0}.cshtml",
                    "~/Views/FilterGrid/SimpleGrid/{0}.cshtml");
            PartialViewLocationFormats = ViewEngineHelper.UnionPaths(PartialViewLocationFormats, // Defines locations for partial view engine
                "~/Views/FilterGrid/{0}.cshtml",
                "~/Views/FilterGrid/Configuration/{0}.cshtml",
                "~/Views/FilterGrid/SimpleGrid/{0}.cshtml");
        }

        #endregion
    }

    public class YodaPrecompiledViewEngine : BasePrecompiledViewEngine
    {
        #region Constructors

        /// <summary>
        /// Unlike the regular engine, this one adds the FilterGrid paths only here in the
        /// constructor.
        /// </summary>
        public YodaPrecompiledViewEngine(params BasePrecompiledViewEngine[] paramss) : base(typeof (YodaPrecompiledViewEngine), paramss)
        {
            AddAdditionalPaths();
        }

        #endregion

        #region Methods

        private void AddAdditionalPaths()
        {
            ViewLocationFormats = ViewEngineHelper.UnionPaths(ViewLocationFormats, // Defines locations for custom view engine
                "~/Views/FilterGrid/{0}.cshtml",
                "~/Views/FilterGrid/Configuration/{0}.cshtml",
                "~/Views/FilterGrid/SimpleGrid/{0}.cshtml");
            PartialViewLocationFormats = ViewEngineHelper.UnionPaths(PartialViewLocationFormats, // Defines locations for partial view engine
                "~/Views/FilterGrid/{0}.cshtml",
                "~/Views/FilterGrid/Configuration/{0}.cshtml",
                "~/Views/FilterGrid/SimpleGrid/{0}.cshtml");
        }

        #endregion
    }
}

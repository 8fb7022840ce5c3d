namespace RALRENEX.Web.Modularity
{
    using System.Linq;
    using System.Web.Mvc;
    using BRADEREX.GeneralSetup.Web.Modularity;
    using MiroLin.Web.Modularity;
    using ALRIMEX.Web.Main.UI;

    /// <summary>
    /// Class holds access to view engines for DI module
    /// </summary>
    public class ViewEngineFactory : ViewEngineFactoryAbstract
    {        
        /// <summary>
        /// Types of dependent view engines.
        /// </summary>
        protected override System.Type[] DependencyTypes
        {
            get
            {
                // These are the view engine types this module declares as dependencies. Changing
                // the list changes what the factory reports the DI engines depend on.
                return new[] { typeof(YodaViewEngine), typeof(CommonPrecompiledViewEngine) };
            }
        }

        /// <summary>
        /// Returns dynamic, html view engine for DI
        /// </summary>
        /// <returns></returns>
        public override IViewEngine GetViewEngine()
        {
            // Each call builds a new composite engine over the union of the dependent engines.
            // Callers should cache the result if they need one shared instance.
            return new DIViewEngine(UnionAndGetViewEngines().ToArray());
        }

        /// <summary>
        /// Returns precompiled view engine for DI
        /// </summary>
        /// <returns>
        /// IViewEngine
        /// </returns>
        public override IViewEngine GetPrecompiledViewEngine()
        {
            // The precompiled engine passes its own type to its base along with the unioned
            // engines.
            return new DIPrecompiledViewEngine(UnionAndGetPrecompiledViewEngines().ToArray());
        }
    }
}

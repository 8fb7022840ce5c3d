/*
 * Builds this module's view engines. Each Get method turns the engines gathered by the base
 * class's union helpers into an array for the matching Administration engine, and YodaViewEngine
 * is declared as the only dependency type.
 */
using System.Linq;
using System.Web.Mvc;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.UI;

namespace BRADEREX.Administration.Web
{
    public class ViewEngineFactory : ViewEngineFactoryAbstract
    {
        /// <summary>
        /// A new one-element array is built on every read of this property.
        /// </summary>
        protected override System.Type[] DependencyTypes
        {
            get
            {
                return (new[]
                        {
                            typeof(YodaViewEngine)
                        });
            }
        }

        public override IViewEngine GetViewEngine()
        {
            return new AdministrationViewEngine(UnionAndGetViewEngines().ToArray());
        }

        public override IViewEngine GetPrecompiledViewEngine()
        {
            return new AdministrationPrecompiledViewEngine(UnionAndGetPrecompiledViewEngines().ToArray());
        }
    }
}

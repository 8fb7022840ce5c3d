/*
 * Builds this module's view engines: each getter wraps the engines that the base class unions into
 * one engine of this module's own type.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.Web.Modularity;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.UI;

namespace BRADEREX.AccAuthorization.Web.Modularity
{
    public class ViewEngineFactory : ViewEngineFactoryAbstract
    {
        protected override Type[] DependencyTypes
        {
            get
            {
                // The engines of these two types are the dependencies merged into both engines
                // built below.
                return new[] {typeof(YodaViewEngine), typeof(CommonPrecompiledViewEngine)};
            }
        }

        public override IViewEngine GetViewEngine()
        {
            return new AccAuthViewEngine(UnionAndGetViewEngines().ToArray());
        }

        public override IViewEngine GetPrecompiledViewEngine()
        {
            return new AccAuthPrecompiledViewEngine(UnionAndGetPrecompiledViewEngines().ToArray());
        }
    }
}

/*
 * Builds the view engines for this module: the factory combines the engines that the base class
 * gathers into arrays and wraps them in a module-specific normal engine and a precompiled engine.
 * The two engine classes add no behaviour of their own and pass everything to their base
 * constructors.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.Web.Modularity;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.UI;

namespace BRADEREX.Cash.Web.Modularity
{
    public class ViewEngineFactory : ViewEngineFactoryAbstract
    {
        protected override Type[] DependencyTypes
        {
            // A new array is created on every read, so callers cannot change a shared list of
            // dependency types.
            get { return new Type[] { typeof(YodaViewEngine), typeof(CommonPrecompiledViewEngine) }; }
        }

        public override IViewEngine GetViewEngine()
        {
            // The union of engines from the base class is copied into an array because the
            // CashViewEngine constructor accepts only an array.
            return new CashViewEngine(UnionAndGetViewEngines().ToArray());
        }

        public override IViewEngine GetPrecompiledViewEngine()
        {
            return new CashPrecompiledViewEngine(UnionAndGetPrecompiledViewEngines().ToArray());
        }
    }

    public class CashViewEngine : BaseViewEngine
    {
        public CashViewEngine(BaseViewEngine[] engines) : base(engines)
        {
        }
    }

    public class CashPrecompiledViewEngine : BasePrecompiledViewEngine
    {
        public CashPrecompiledViewEngine(params BasePrecompiledViewEngine[] typess)
            : base(typeof(CashPrecompiledViewEngine), typess)
        {
        }
    }
}

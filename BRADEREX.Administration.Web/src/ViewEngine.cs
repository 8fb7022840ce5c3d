/*
 * Defines two view engines that only pass their engine arrays to the base classes; the precompiled
 * one also passes the type of the non-precompiled engine.
 */
using MiroLin.Web.Modularity;

namespace BRADEREX.Administration.Web
{
    public class AdministrationViewEngine : BaseViewEngine
    {
        public AdministrationViewEngine(BaseViewEngine[] engines)
            : base(engines)
        {
        }
    }

    public class AdministrationPrecompiledViewEngine : BasePrecompiledViewEngine
    {
        public AdministrationPrecompiledViewEngine(BasePrecompiledViewEngine[] engines)
            : base(typeof(AdministrationViewEngine), engines)
        {
        }

    }
}

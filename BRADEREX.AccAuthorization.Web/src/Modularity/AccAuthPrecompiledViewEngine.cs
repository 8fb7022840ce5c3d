/*
 * Precompiled view engine for this module; it passes its own type and the given engines to
 * BasePrecompiledViewEngine.
 */
using System.Web.Mvc;
using MiroLin.Tech.BL;
using MiroLin.Web.Modularity;

namespace BRADEREX.AccAuthorization.Web.Modularity
{
    public class AccAuthPrecompiledViewEngine : BasePrecompiledViewEngine
    {
        public AccAuthPrecompiledViewEngine(params BasePrecompiledViewEngine[] paramss)
            : base(typeof(AccAuthPrecompiledViewEngine), paramss)
        {
        }
    }
}

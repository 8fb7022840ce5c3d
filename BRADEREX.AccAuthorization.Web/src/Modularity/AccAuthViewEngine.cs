/*
 * View engine for this module that only hands the given engines to BaseViewEngine.
 */
using MiroLin.Web.Modularity;
using System.Web.Mvc;

namespace BRADEREX.AccAuthorization.Web.Modularity
{
    public class AccAuthViewEngine : BaseViewEngine
    {
        public AccAuthViewEngine(BaseViewEngine[] engines)
            : base(engines)
        {
        
        }
    }
}

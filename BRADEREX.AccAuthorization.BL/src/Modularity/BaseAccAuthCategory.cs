/*
 * Abstract entity category that fixes ModuleCode to "brmm" for the categories derived from it.
 */
using MiroLin.BL.EntityUsage;

namespace BRADEREX.AccAuthorization.BL.Modularity
{
    public abstract class BaseAccAuthCategory : BaseEntityCategory
    {
        public override string ModuleCode { get { return "brmm"; } }
    }
}

/*
 * Base for the setup categories here, fixing their module code to "commonm".
 */
using MiroLin.BL.EntityUsage;

namespace BRADEREX.GeneralSetup.BL
{
    public abstract class BaseGSCategoryStp : BaseEntityCategory
    {
        public override string ModuleCode => "commonm";
    }
}

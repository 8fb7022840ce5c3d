/*
 * Abstract entity category base that fixes the module code to "dim" for every subclass.
 */
using MiroLin.BL;
using MiroLin.BL.EntityUsage;

namespace RALRENEX.BL.Modularity
{
    public abstract class BaseDICategory : BaseEntityCategory
    {
        public override string ModuleCode => "dim";
    }
}

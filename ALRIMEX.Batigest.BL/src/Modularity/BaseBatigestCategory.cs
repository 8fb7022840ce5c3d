/*
 * Abstract entity-category base reporting "Batigest" as module code, the long name rather than the
 * "BG" prefix.
 */
using MiroLin.BL.EntityUsage;

namespace ALRIMEX.Batigest.BL.Modularity
{
    public abstract class BaseBatigestCategory : BaseEntityCategory
    {
        public override string ModuleCode
        {
            get
            {
                return "Batigest";
            }
        }
    }
}

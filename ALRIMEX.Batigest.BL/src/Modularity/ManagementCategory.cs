/*
 * Category attached to Devis and Facture. It derives from ManagementCategoryBase and reports
 * "Batigest" as module code.
 */
using MiroLin.BL.EntityUsage;

namespace ALRIMEX.Batigest.BL.Modularity
{
    public class ManagementCategory : ManagementCategoryBase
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

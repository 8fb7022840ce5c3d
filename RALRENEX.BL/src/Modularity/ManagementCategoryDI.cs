using MiroLin.BL.EntityUsage;

namespace RALRENEX.BL.Modularity
{
    /// <summary>The Management Category of Module</summary>
    public class ManagementCategoryDI : ManagementCategoryBase
    {
        /// <summary>
        /// Must match "dim" used by the module's other categories.
        /// </summary>
        public override string ModuleCode => "dim";
    }
}

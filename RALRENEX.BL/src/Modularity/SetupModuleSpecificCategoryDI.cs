using MiroLin.BL.EntityUsage;

namespace RALRENEX.BL.Modularity
{
    /// <summary>The Setup Module Specific Category of Module</summary>
    public class SetupModuleSpecificCategoryDI : SetupModuleSpecificCategoryBase
    {
        /// <summary>
        /// Must match "dim" used by the module's other categories.
        /// </summary>
        public override string ModuleCode => "dim";
    }
}

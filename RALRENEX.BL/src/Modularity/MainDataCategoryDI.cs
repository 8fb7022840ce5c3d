using MiroLin.BL.EntityUsage;

namespace RALRENEX.BL.Modularity
{
    /// <summary>The MainData Category of Module</summary>
    public class MainDataCategoryDI : MainDataCategoryBase
    {
        /// <summary>
        /// All of the module's categories share the code "dim".
        /// </summary>
        public override string ModuleCode => "dim";
    }
}

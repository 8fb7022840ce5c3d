using MiroLin.BL.EntityUsage;

namespace RALRENEX.BL.Modularity
{
    /// <summary>The Setup Analysis Category of Module</summary>
    public class SetupAnalysisCategoryDI : SetupAnalysisBase
    {
        /// <summary>
        /// Must match "dim" used by the module's other categories.
        /// </summary>
        public override string ModuleCode => "dim";
    }
}

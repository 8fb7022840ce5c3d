using MiroLin.BL.EntityUsage;

namespace RALRENEX.BL.Modularity
{
    /// <summary>The Portlet Category of Module</summary>
    public class PortletCategoryDI : PortletCategoryBase
    {
        /// <summary>
        /// Must match "dim" used by the module's other categories.
        /// </summary>
        public override string ModuleCode => "dim";
    }
}

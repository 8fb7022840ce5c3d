using MiroLin.BL.EntityUsage;

namespace MiroLin.Tech.BL.Modularity
{
    /// <summary>The portlets of the administration (logs, batch tasks, imports).</summary>
    public class PortletCategoryAdm : PortletCategoryBase
    {
        public override string ModuleCode => "Core";
    }
}

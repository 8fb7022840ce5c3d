/*
 * Assigns the portlet entity-usage category to the reconciliation module code "reconm".
 */
namespace BRADEREX.Reconciliation.BL.Modularity
{
    public class PortletCategoryRec : MiroLin.BL.EntityUsage.PortletCategoryBase
    {

        public override string ModuleCode
        {
            get { return "reconm"; }

        }

    }

}

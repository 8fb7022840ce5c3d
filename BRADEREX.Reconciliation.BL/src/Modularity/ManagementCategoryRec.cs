/*
 * Assigns the management entity-usage category to the reconciliation module code "reconm".
 */
namespace BRADEREX.Reconciliation.BL.Modularity
{
    public class ManagementCategoryRec : MiroLin.BL.EntityUsage.ManagementCategoryBase
    {

        public override string ModuleCode
        {
            get { return "reconm"; }
        }

    }

}

/*
 * Assigns the main-data entity-usage category to the reconciliation module code "reconm".
 */
namespace BRADEREX.Reconciliation.BL.Modularity
{
    public class MainDataCategoryRec : MiroLin.BL.EntityUsage.MainDataCategoryBase
    {
		public override string ModuleCode
        {
            get { return "reconm"; }
        }

    }

}

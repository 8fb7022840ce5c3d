/*
 * Assigns the import/export entity-usage category to the reconciliation module code "reconm".
 */
namespace BRADEREX.Reconciliation.BL.Modularity
{
    public class ImpExpCategoryRec : MiroLin.BL.EntityUsage.ImpExpCategoryBase
    {

        public override string ModuleCode
        {
            get { return "reconm"; }

        }

    }

}

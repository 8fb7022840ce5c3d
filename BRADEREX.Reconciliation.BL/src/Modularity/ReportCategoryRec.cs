/*
 * Assigns the report entity-usage category to the reconciliation module code "reconm".
 */
namespace BRADEREX.Reconciliation.BL.Modularity
{
    public class ReportCategoryRec : MiroLin.BL.EntityUsage.ReportCategoryBase
    {

        public override string ModuleCode
        {
            get { return "reconm"; }

        }

    }

}

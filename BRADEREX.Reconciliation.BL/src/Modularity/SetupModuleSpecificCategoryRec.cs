/*
 * Assigns the module-specific setup entity-usage category to the reconciliation module code
 * "reconm".
 */
namespace BRADEREX.Reconciliation.BL.Modularity
{
    public class SetupModuleSpecificCategoryRec : MiroLin.BL.EntityUsage.SetupModuleSpecificCategoryBase
    {

        public override string ModuleCode
        {
            get { return "reconm"; }

        }

    }

}

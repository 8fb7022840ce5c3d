/*
 * Assigns the setup-analysis entity-usage category to the reconciliation module code "reconm".
 */
using MiroLin.BL.EntityUsage;

namespace BRADEREX.Reconciliation.BL.Modularity
{
    public class SetupAnalysisCategoryRec : SetupAnalysisBase
    {
        public override string ModuleCode
        {
            get { return "reconm"; }
        }
    }
}

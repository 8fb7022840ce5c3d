/*
 * Assigns the balance entity-usage category to the reconciliation module code "reconm".
 */
using MiroLin.BL.EntityUsage;

namespace BRADEREX.Reconciliation.BL.Modularity
{
    public class BalanceCategoryRec : BalanceCategoryBase
    {
        public override string ModuleCode
        {
            get { return "reconm"; }
        }
    }
}

/*
 * Assigns the reconciliation setup entity-usage category to the reconciliation module code
 * "reconm".
 */
using System;
using MiroLin.BL.EntityUsage;

namespace BRADEREX.Reconciliation.BL.Modularity
{
    public class SetupRecCategoryRec : SetupRecCategoryBase
    {
        public override String ModuleCode
        {
            get { return "reconm"; }
        }
    }
}

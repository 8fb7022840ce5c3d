/*
 * Declares the CRUD rights for budget code substitution rules and gives their node a caption from
 * the SR resources.
 */
using BRADEREX.Cash.BL;

using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup
{
    /// <summary>
    /// Class contenant les droits pour BudgetCodeSubstitutionRule.
    /// </summary>
    [ClassId("40AE56AA-EA54-45F2-B299-6D497EF8AC75")]
    public class BudgetCodeSubstitutionRuleRights : CrudRights<BudgetCodeSubstitutionRule>
    {
        /// <inheritdoc />
        public override string NodeName
        {
            // Read from SR on every get; nothing is cached in this class.
            get { return SR.BudgetCodeSubstitutionRule; }
        }
    }
}

/*
 * Sets up comparison of budget code substitution rules in an entity tree by registering one sort
 * group over their scope, flow filters, field-match settings and budget code.
 */
using MiroLin.Tech.BL.EntityTree;

namespace BRADEREX.Cash.BL.Setup
{
    /// <summary>
    /// Class BudgetCodeSubstitutionRuleTreeComparer.
    /// </summary>
    public class BudgetCodeSubstitutionRuleTreeComparer : EntityTreeComparer<BudgetCodeSubstitutionRule>
    {
        /// <inheritdoc />
        protected override void Init()
        {
            // The order runs from account, branch, bank and company to flow subcategory and code,
            // then the match criteria, with BudgetCode last; the group goes ahead of the others.
            var group = new EntityTreeSortGroup<BudgetCodeSubstitutionRule>();
            group.AddProperty(e => e.Account);
            group.AddProperty(e => e.BankBranch);
            group.AddProperty(e => e.Bank);
            group.AddProperty(e => e.Company);
            group.AddProperty(e => e.FlowSubcategory);
            group.AddProperty(e => e.FlowCode);
            group.AddProperty(e => e.CashFlowField);
            group.AddProperty(e => e.CashFlowFieldValue);
            group.AddProperty(e => e.IsSubstring);
            group.AddProperty(e => e.StartPosition);
            group.AddProperty(e => e.BudgetCode);
            this.AddBeforeOtherGroup(group);
        }
    }
}

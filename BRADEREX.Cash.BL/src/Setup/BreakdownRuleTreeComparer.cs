/*
 * Sets up comparison of breakdown rules in an entity tree by registering one sort group in Init,
 * listing the flow code, the scope fields and then the rolling steps.
 */
namespace BRADEREX.Cash.BL.Setup
{
    using BRADEREX.GeneralSetup.BL.BMT;

    using MiroLin.Tech.BL.EntityTree;

    /// <summary>
    /// Le comparer de l'entité.
    /// </summary>
    public class BreakdownRuleTreeComparer : EntityTreeComparer<BreakdownRule>
    {
        /// <inheritdoc />
        protected override void Init()
        {
            // The properties are added in this order, and AddBeforeOtherGroup places the group
            // ahead of the others, so reordering these lines changes how rules are compared.
            var group = new EntityTreeSortGroup<BreakdownRule>();
            group.AddProperty(e => e.FlowCode);
            group.AddProperty(e => e.Account);
            group.AddProperty(e => e.BankBranch);
            group.AddProperty(e => e.Bank);
            group.AddProperty(e => e.Company);
            group.AddProperty(e => e.RlSteps);
            this.AddBeforeOtherGroup(group);
        }
    }
}

/*
 * Defines the sort order of GeneralFeeIdentificationRule objects in an entity tree. It builds one
 * sort group over the rule's properties and registers it ahead of other groups.
 */
using MiroLin.Tech.BL.EntityTree;

namespace BRADEREX.Cash.BL.Setup
{
    /// <summary>
    /// Компаратор для сравнения двух объектов GeneralFeeIdentificationRule
    /// </summary>
    public class GeneralFeeIdentificationRuleTreeComparer : EntityTreeComparer<GeneralFeeIdentificationRule>
    {
        /// <summary>
        /// Инициализировать
        /// </summary>
        protected override void Init()
        {
            // Properties are added to the group in the sequence below.
            var group = new EntityTreeSortGroup<GeneralFeeIdentificationRule>();
            group.AddProperty(e => e.FlowCode);
            group.AddProperty(e => e.Account);
            // BankBranch is added before Bank, unlike the order of the entity's declarations.
            group.AddProperty(e => e.BankBranch);
            group.AddProperty(e => e.Bank);
            group.AddProperty(e => e.Company);
            group.AddProperty(e => e.StartDate);
            group.AddProperty(e => e.EndDate);
            group.AddProperty(e => e.Fee);
            group.AddProperty(e => e.RetCode);
			group.AddProperty(e => e.FeeAccount);

			// The group is registered with AddBeforeOtherGroup, so it is placed ahead of other
			// groups.
			AddBeforeOtherGroup(group);
        }
    }
}

/*
 * Builds the tree comparer for StringToSearchRule. It puts the account, branch, bank, company,
 * field path, flag and start position into one sort group, in that order, and passes that group to
 * AddBeforeOtherGroup.
 */
using BRADEREX.GeneralSetup.BL.BMT;
using MiroLin.Tech.BL.EntityTree;

namespace BRADEREX.Cash.BL.Setup
{
	public class StringToSearchRuleTreeComparer : EntityTreeComparer<StringToSearchRule>
	{
		protected override void Init()
		{
			var stringToSearchRuleGroup = new EntityTreeSortGroup<StringToSearchRule>();
			stringToSearchRuleGroup.AddProperty(e => e.Account);
			stringToSearchRuleGroup.AddProperty(e => e.BankBranch);
			stringToSearchRuleGroup.AddProperty(e => e.Bank);
			stringToSearchRuleGroup.AddProperty(e => e.Company);
			stringToSearchRuleGroup.AddProperty(e => e.BankTrnField);
			stringToSearchRuleGroup.AddProperty(e => e.IsSubstring);
			stringToSearchRuleGroup.AddProperty(e => e.StartPosition);
			AddBeforeOtherGroup(stringToSearchRuleGroup);
		}
	}
}

/*
 * Sets up CRUD access rights for StringToSearchRule: StringToSearchRuleRights supplies the node
 * name, and StringToSearchRuleRightDef binds those rights to the entity, its long key and
 * StringToSearchRuleRepository.
 */
using MiroLin.Tech.BL;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup
{
	[ClassId("E2F45FC2-5E0E-458B-9E54-C7E02FF1EE92")]
	public class StringToSearchRuleRights : CrudRights<StringToSearchRule>
	{
		public override string NodeName
		{
			get { return SR.StringToSearchRule; }
		}
	}

	public class StringToSearchRuleRightDef : RepositoryFunctionalRightDef<StringToSearchRule, long, StringToSearchRuleRepository, StringToSearchRuleRights>
	{

	}
}

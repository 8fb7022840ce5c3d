/*
 * Declares create, read, update and delete rights for cash reconciliation rules, shown under the
 * localized ReconciliationRule node. It also binds those rights as a functional right on the rule
 * repository.
 */
namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	using MiroLin.BL;
	using SR = BRADEREX.Cash.BL.SR;
	using MiroLin.Tech.BL;
	using MiroLin.Tech.BL.Security;
	using MiroLin.Tech.BL.Security.Rights;
	using MiroLin.Tools;

	[ClassId("7D0A0A8B-6D4A-464B-9043-E4DC47239B16")]
	public class CashRcnRuleRights : CrudRights<CashRcnRule>
	{
		public override string NodeName => SR.ReconciliationRule;
	}

	public class CashRcnRuleRightDef : RepositoryFunctionalRightDef<CashRcnRule, long, IRepositoryExtended<CashRcnRule, long>, CashRcnRuleRights>
	{
	}
}

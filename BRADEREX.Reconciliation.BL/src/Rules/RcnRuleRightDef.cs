using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;


namespace BRADEREX.Reconciliation.BL.Setup
{
	/// <summary>
	/// Определение прав функциональности для операций
	///  с правилами сопоставлений
	/// </summary>
	public class RcnRuleRightDef : RepositoryFunctionalRightDef<RcnRule, long, IRepositoryExtended<RcnRule, long>, RcnRuleRights>
	{
	}
}

/*
 * Binds read-only repository rights for CashFlowBalanceImpact, keyed by long, to
 * CashFlowBalanceImpactRights.
 */
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.Cash.BL.Data
{
	public class CashFlowBalanceImpactRightDef : ReadOnlyRepositoryFunctionalRightDef<CashFlowBalanceImpact, long,
		IRepositoryExtended<CashFlowBalanceImpact, long>, CashFlowBalanceImpactRights>
	{
	}
}

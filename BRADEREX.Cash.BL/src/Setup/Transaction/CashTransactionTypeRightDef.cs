/*
 * Functional right definition binding CashTransactionType, its int-keyed extended repository and
 * the CashTransactionTypeRights CRUD rights.
 */
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.Cash.BL.Setup.Transaction
{
	public class CashTransactionTypeRightDef : RepositoryFunctionalRightDef<CashTransactionType, int, IRepositoryExtended<CashTransactionType, int>
		, CashTransactionTypeRights>
	{
	}
}

/*
 * Functional right definition binding TransactionLimits, its short-keyed extended repository and
 * the TransactionLimitsRights CRUD rights.
 */
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.Cash.BL.Setup.Payment
{
	public class TransactionLimitsRightDef : RepositoryFunctionalRightDef<TransactionLimits, short, IRepositoryExtended<TransactionLimits,
		 short>, TransactionLimitsRights>
	{
	}
}

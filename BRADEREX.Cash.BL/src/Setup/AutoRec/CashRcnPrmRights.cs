/*
 * Declares create, read, update and delete rights for reconciliation parameters, shown under the
 * localized ReconciliationParam node. It also binds those rights as a functional right on the
 * parameter repository.
 */
namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	using MiroLin.BL;
	using SR = BRADEREX.Cash.BL.SR;
	using MiroLin.Tech.BL;
	using MiroLin.Tech.BL.Security;
	using MiroLin.Tech.BL.Security.Rights;
	using MiroLin.Tools;

	[ClassId("7160E1E8-B0E2-4A59-8B35-CD5B7798FD62")]
	public class CashRcnPrmRights : CrudRights<CashRcnPrm>
	{
		public override string NodeName => SR.ReconciliationParam;
	}

	public class CashRcnPrmRightDef : RepositoryFunctionalRightDef<CashRcnPrm, long, IRepositoryExtended<CashRcnPrm, long>, CashRcnPrmRights>
	{
	}
}

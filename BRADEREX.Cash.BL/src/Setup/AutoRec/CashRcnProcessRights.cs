/*
 * Grants create, read, update and delete rights over reconciliation processes, and binds those
 * rights to the process repository through a right definition class.
 */
namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	using MiroLin.BL;
	using SR = BRADEREX.Cash.BL.SR;
	using MiroLin.Tech.BL;
	using MiroLin.Tech.BL.Security;
	using MiroLin.Tech.BL.Security.Rights;
	using MiroLin.Tools;

	/// <summary>
	/// CRUD rights for reconciliation processes, shown under the ReconciliationProcess node.
	/// </summary>
	[ClassId("7AE9BD8F-9B99-4642-B506-76B7001F568E")]
	public class CashRcnProcessRights : CrudRights<CashRcnProcess>
	{
		/// <summary>
		/// The node name is read again from the SR resource on each access.
		/// </summary>
		public override string NodeName => SR.ReconciliationProcess;
	}

	/// <summary>
	/// Entities are keyed by long and reached through the extended repository, and the empty body
	/// leaves all behaviour to the generic base.
	/// </summary>
	public class CashRcnProcessRightDef : RepositoryFunctionalRightDef<CashRcnProcess, long, IRepositoryExtended<CashRcnProcess, long>, CashRcnProcessRights>
	{
	}
}

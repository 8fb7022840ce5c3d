using MiroLin.Tech.BL.Security;


namespace BRADEREX.Reconciliation.BL.Setup
{
	/// <summary>
	/// Права на операции с лимитами ошибок
	/// </summary>
	public class DiscrepancyLimitRightDef : RepositoryFunctionalRightDef<DiscrepancyLimit, short, DiscrepancyLimitRepository, DiscrepancyLimitRights>
	{
	}
}

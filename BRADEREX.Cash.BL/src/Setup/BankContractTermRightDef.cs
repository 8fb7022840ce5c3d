/*
 * Binds contract term functional rights to BankContractTermRepository and the
 * BankContractTermRights set.
 */
namespace BRADEREX.Cash.BL.Setup
{
	using MiroLin.Tech.BL.Security;

	public class BankContractTermRightDef : RepositoryFunctionalRightDef<BankContractTerm, long, BankContractTermRepository, BankContractTermRights>
	{
	}
}

/*
 * Declares the create, read, update and delete rights for contract terms under the localized
 * BankContractTerm node name.
 */
namespace BRADEREX.Cash.BL.Setup
{
	using MiroLin.Tech.BL.Security.Rights;
	using MiroLin.Tools;

	[ClassId("2EFAE990-AE05-45BC-A8B7-D9B54BBE1873")]
	public class BankContractTermRights : CrudRights<BankContractTerm>
	{
		public override string NodeName => SR.BankContractTerm;
	}
}

/*
 * Sets up CRUD access rights for CreditInt terms: CreditInterestTermRights supplies the node name,
 * and CreditInterestTermRightDef binds those rights to CreditInt, its long key and
 * CreditInterestTermRepository.
 */
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup
{
	[ClassId("8FB4AB4D-13AD-45BC-AB49-FB06CBCF6563")]
	public class CreditInterestTermRights : CrudRights<CreditInt>
	{
		public override string NodeName
		{
			get { return SR.CreditInterestTerm; }
		}
	}

	public class CreditInterestTermRightDef : RepositoryFunctionalRightDef<CreditInt, long, CreditInterestTermRepository, CreditInterestTermRights>
	{

	}
}

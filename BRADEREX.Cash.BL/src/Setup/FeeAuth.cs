/*
 * Sets up CRUD access rights for DebitInt terms: DebitInterestTermRights supplies the node name
 * shown for the right, and DebitInterestTermRightDef binds those rights to DebitInt, its long key
 * and DebitInterestTermRepository.
 */
using MiroLin.Tech.BL;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup
{
	[ClassId("F21D635E-6465-4FE7-A3CB-C3F77CF34460")]
	public class DebitInterestTermRights : CrudRights<DebitInt>
	{
		public override string NodeName
		{
			get { return SR.DebitInterestTerm; }
		}
	}

	public class DebitInterestTermRightDef : RepositoryFunctionalRightDef<DebitInt, long, DebitInterestTermRepository, DebitInterestTermRights>
	{

	}
}

/*
 * Declares CRUD rights for company groups, shown under the SR.CompanyGroup node, and a functional
 * right definition that binds those rights to CompanyGroupRepository.
 */
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	[ClassId("01fdced9-b790-42e4-be41-ef463aa7c860")]
	public class CompanyGroupRigths : CrudRights<CompanyGroup>
	{
		public override string NodeName
		{
			get { return SR.CompanyGroup; }
		}
	}

	[ClassId("09e7f29c-33e1-4ee6-a8c8-78be111368bf")]
	public class CompanyGroupRigthsDef :
		RepositoryFunctionalRightDef<CompanyGroup, int, CompanyGroupRepository, CompanyGroupRigths>
	{
	}
}

/*
 * Binds EmployeeRelationType repository access, keyed by int, to the EmployeeRelationTypeRights
 * rights set.
 */
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.GeneralSetup.BL
{
	public class EmployeeRelationTypeRightDef : RepositoryFunctionalRightDef<EmployeeRelationType, int, IRepositoryExtended<EmployeeRelationType, int>, EmployeeRelationTypeRights>
	{
	}
}

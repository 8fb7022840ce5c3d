/*
 * Binds EmployeeRelation repository access, keyed by long, to the EmployeeRights rights set.
 */
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.GeneralSetup.BL
{
	public class EmployeeRelationRightDef : RepositoryFunctionalRightDef<EmployeeRelation, long, IRepositoryExtended<EmployeeRelation, long>, EmployeeRights>
	{
	}
}

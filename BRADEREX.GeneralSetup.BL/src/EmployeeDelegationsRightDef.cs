/*
 * Ties the delegation entity and its long-keyed repository to EmployeeDelegationsRights, adding no
 * members.
 */
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.GeneralSetup.BL
{
    public class EmployeeDelegationsRightDef : RepositoryFunctionalRightDef<EmployeeDelegations, long, IRepositoryExtended<EmployeeDelegations, long>, EmployeeDelegationsRights>
    {
    }
}

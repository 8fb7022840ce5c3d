/*
 * Create, read, update and delete rights for delegations, shown under the localized delegations
 * node name.
 */
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
    [ClassId("A6F87573-BC1B-45FE-8231-F59FF1C13DAB")]
    public class EmployeeDelegationsRights : CrudRights<EmployeeDelegations>
    {
        public override string NodeName => SR.EmployeeDelegations;
    }
}

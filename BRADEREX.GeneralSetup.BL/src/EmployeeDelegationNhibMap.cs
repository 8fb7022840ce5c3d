/*
 * Maps delegations to the EMPLDLGTNS table and names the foreign keys of the Delegator and
 * Delegatee references. It also turns on NHibernate read-write caching for the entity.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

using MiroLin.BL;

namespace BRADEREX.GeneralSetup.BL
{
    public class EmployeeDelegationNhibMap : ClassMapping<EmployeeDelegations>
    {
        public EmployeeDelegationNhibMap()
        {
            this.TableName("EMPLDLGTNS");

            this.FkName<EmployeeDelegations, Employee>(x => x.Delegator, "GS_EMPLDLGTNS");
            this.FkName<EmployeeDelegations, Employee>(x => x.Delegatee, "GS_EMPLDLGTNS");

            this.Cache(c => c.Usage(CacheUsage.ReadWrite));
        }
    }
}

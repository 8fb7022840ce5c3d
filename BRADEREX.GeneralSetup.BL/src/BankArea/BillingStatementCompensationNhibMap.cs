/*
 * Maps BillingStatementCompensation to the database by passing its TABLE_NAME constant to
 * MappingConvention.TableName, and declares no property mappings of its own.
 */
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using System.Runtime.CompilerServices;

namespace BRADEREX.GeneralSetup.BL.BankArea
{
    public class BillingStatementCompensationNhibMap : ClassMapping<BillingStatementCompensation>
    {
        public BillingStatementCompensationNhibMap()
        {
            MappingConvention.TableName(this, BillingStatementCompensation.TABLE_NAME);
        }
    }
}

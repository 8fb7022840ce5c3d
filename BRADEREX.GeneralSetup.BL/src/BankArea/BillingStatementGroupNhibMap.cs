/*
 * Maps BillingStatementGroup to the BLNGSTGRP table, named by a literal rather than a constant,
 * and sets the ImportLog column length to 8000.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Constraints;
using MiroLin.BL;
using System.Runtime.CompilerServices;

namespace BRADEREX.GeneralSetup.BL.BankArea
{
    public class BillingStatementGroupNhibMap : ClassMapping<BillingStatementGroup>
    {
        public BillingStatementGroupNhibMap()
        {
            MappingConvention.TableName(this, "BLNGSTGRP");

            Property(bsg => bsg.ImportLog, map => map.Length(8000));

        }
    }
}

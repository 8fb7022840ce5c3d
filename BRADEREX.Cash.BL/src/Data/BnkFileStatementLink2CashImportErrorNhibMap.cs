/*
 * Maps the import-error entity with NHibernate's by-code mapping. It registers the type for
 * auditing with a false flag and gives both Description and PropertyName a column length of 8000.
 */
using MiroLin.BL;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.BL.Data
{
    public class BnkFileStatementLink2CashImportErrorNhibMap : ClassMapping<BnkFileStatementLink2CashImportError>
    {
        public BnkFileStatementLink2CashImportErrorNhibMap()
        {
            MappingConvention.ModuleRegisterToAuditEntity(typeof(BnkFileStatementLink2CashImportError), false);

            this.Property(ie => ie.Description, map => map.Length(8000));
            this.Property(ie => ie.PropertyName, map => map.Length(8000));
        }
    }
}

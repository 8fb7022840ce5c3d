/*
 * Maps statement entries to NHibernate: it names the entry table and a separate table for the
 * details collection, and sets column lengths for the import log and the additional transaction
 * info.
 */
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;

namespace BRADEREX.GeneralSetup.BL.BankArea
{
    public class BnkFileStatementEntryNhibMap : ClassMapping<BnkFileStatementEntry>
    {
        public BnkFileStatementEntryNhibMap()
        {
            this.TableName("BNKFLSTENT");
            this.TableName(t => t.EntryDetails, "BNKFLSTENT_DTLS");
            Property(bfse => bfse.ImportLog, map => map.Length(8000));
            Property(bfse => bfse.AdditionalTransactionInfo, map => map.Length(500));
        }
    }
}

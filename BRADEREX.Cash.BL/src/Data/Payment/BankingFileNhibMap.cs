/*
 * Maps BankingFile to table BNKFILE and registers it for auditing. Transfers is mapped inverse on
 * the transfers' BANKINGFILE_ID with no cascade, so saving or deleting a file never saves or
 * deletes its transfers.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using BRADEREX.Cash.BL.Data.Payment;
using MiroLin.BL;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.Payment
{
    #region BankingFileNhibMap

    public class BankingFileNhibMap : ClassMapping<BankingFile>
    {
        public BankingFileNhibMap()
        {
            this.TableName("BNKFILE");
            MappingConvention.ModuleRegisterToAuditEntity(typeof(BankingFile), true);
            Set(x => x.Transfers, colmap =>
            {
                colmap.Key(k => k.Column("BANKINGFILE_ID")); // the transfers' BankingFile reference (not the table's key name)
                colmap.Inverse(true);
                colmap.Cascade(Cascade.None);
            });
        }
    }

    #endregion
}

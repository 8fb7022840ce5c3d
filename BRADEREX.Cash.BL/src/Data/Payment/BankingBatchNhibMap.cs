/*
 * Maps BankingBatch to table BNKBATCH, registers it for auditing and makes Number unique.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using BRADEREX.Cash.BL.Data.Payment;
using MiroLin.BL;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.Payment
{
    #region BankingBatchNhibMap

    public class BankingBatchNhibMap : ClassMapping<BankingBatch>
    {
        public BankingBatchNhibMap()
        {
            this.TableName("BNKBATCH");
            MappingConvention.ModuleRegisterToAuditEntity(typeof(BankingBatch), true);
            Property(x => x.Number, map =>
            {
                map.Unique(true);
            });
            Set(x => x.Transfers, colmap =>
            {
                colmap.Key(k => k.Column("BANKINGBATCH_ID")); // the transfers' BankingBatch reference (not the table's key name)
                // Inverse means the transfers' own BankingBatch reference writes BANKINGBATCH_ID.
                // With no cascade, saving or deleting a batch leaves its transfers untouched, so
                // each transfer must be saved on its own.
                colmap.Inverse(true);
                colmap.Cascade(Cascade.None);
            });
        }
    }

    #endregion
}

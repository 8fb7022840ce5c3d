/*
 * Maps the untyped payment transfer to the PAYTBASE table, adding the general and additional info,
 * a 500-character Warnings column and audit registration.
 */
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup.Transaction;
using MiroLin.BL;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class PaymentTransferBaseNhibMap : BaseTransactionsCashFlowsGeneratorNHibMap<PaymentTransferBase, PaymentTransferGeneralInfo, CashTransactionType>
    {
        public PaymentTransferBaseNhibMap() : base("PAYTBASE")
        {
            this.MapGeneralInfo<PaymentTransferBase, PaymentTransferGeneralInfo, CashTransactionType>();
            this.MapAdditionalInfo<PaymentTransferBase, TransactionAdditionalInfo>();


            Property(x => x.Warnings, opt =>
            {
                opt.Length(500);
            });

            // IsWithWarnings is derived from Warnings, so it gets no column.
            MappingConvention.NotMapped<PaymentTransferBase, bool>(this, x => x.IsWithWarnings);

            // Registers the entity for auditing but leaves BankingBatch and BankingFile out of the
            // audit.
            MappingConvention.ModuleRegisterToAuditEntity<PaymentTransferBase>()
                .Exclude(x => x.BankingBatch)
                .Exclude(x => x.BankingFile)
                ;

        }
    }
}

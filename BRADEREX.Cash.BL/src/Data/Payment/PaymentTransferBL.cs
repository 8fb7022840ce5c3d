/*
 * Fills the debit cash flow of the concrete PaymentTransfer type. The base class sets the account,
 * flow code, amounts, currency, description and dates, and this class then adds an origin built
 * from the transaction type and a budget code.
 */
using System;

using MiroLin.BL;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Setup.Transaction;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class PaymentTransferBL: PaymentTransferBaseBL<PaymentTransfer, PaymentTransferParticipants, PaymentTransferProperties>
    {
        public PaymentTransferBL(Lazy<IRepository<CashFlow, long>> cashFlowRepo,
                                 Lazy<IPaymentTransferBaseRepository<PaymentTransfer, PaymentTransferParticipants, PaymentTransferProperties>> trnRepo)
            : base(cashFlowRepo, trnRepo)
        {
        }

        /// <summary>
        /// Заполняет атрибуты дебетового потока
        /// </summary>
        protected override void InitializeDebitCashFlow(PaymentTransfer entity, CashFlow debitFlw)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }
            if (debitFlw == null)
            {
                throw new ArgumentNullException("debitFlw");
            }
            base.InitializeDebitCashFlow(entity, debitFlw);
            // A new origin object is assigned on every call, so an earlier origin on a re-synced
            // flow is replaced.
            debitFlw.Origin = new CashFlowOrigin(entity.Properties.TransactionType.CurrentInstance);
            // A budget code already on the flow wins, and DbFlBdCd is used only when the flow has
            // none, so edited codes survive later syncs.
            debitFlw.BudgetCode = debitFlw.BudgetCode ?? entity.Properties.DbFlBdCd;
        }
    }
}

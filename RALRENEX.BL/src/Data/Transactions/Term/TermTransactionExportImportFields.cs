/*
 * For one family of term-transaction types, the constructor passes six amortization paths of the
 * transaction to NotRequired, which it inherits from BaseTermTransactionExportImportFields, so
 * each derived export/import field set starts with those paths registered.
 */
using System.ComponentModel.DataAnnotations;
using RALRENEX.BL.Schedule;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Validator.Engine;

// ReSharper disable once CheckNamespace
namespace RALRENEX.BL.Data.Transactions.Term {
    /// <summary>
    /// The constraints tie the transaction, schedule, tax, fee, penalty, setup and payment types to
    /// the same TTrn.
    /// </summary>
    public abstract class TermTransactionExportImportFields<TTrn, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment>
        : BaseTermTransactionExportImportFields<TTrn, TSetup>
        where TTrn : TermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment>
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
        where TSetup : LongTermTransactionSetup<TTrn, TPayment>, new()
        where TPayment : TermTrnPayment<TTrn> {

        protected TermTransactionExportImportFields() {
            // The VarRate object and its nested Code are passed as two separate paths.
            NotRequired(e => e.Amortizations.Rates.VarRate);

            NotRequired(e => e.Amortizations.Rates.VarRate.Code);

            NotRequired(e => e.Amortizations.FirstRedemption);

            NotRequired(e => e.Amortizations.FictitiousLength);

            NotRequired(e => e.Amortizations.MaturityDates.NumberOfPayments);

            NotRequired(e => e.Amortizations.Rates.Predetermined);
        }
    }
}

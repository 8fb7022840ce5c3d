/*
 * Defines predefined transaction views that show renegotiation data, shaped like the credit-line
 * views. An abstract generic base holds the debit flag, the calc-fields config type and the
 * localized view code, and two closed subclasses cover borrowings and loans. The subclasses differ
 * from each other only in their type arguments and the flag value they pass.
 */
using System;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.Term;
using RALRENEX.BL.Data.Transactions.Term.Financing;
using RALRENEX.BL.Data.Transactions.Term.Investment;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Schedule.Term;

namespace RALRENEX.Web.Models.Transactions.Term
{
    public abstract class LongTermPredefinedViewWithRenegotiation<TTrn, TSchedule, TTax, TFee, TPenalty, TProperties,
            TPayment, TCalcFieldsConfig>
        : BasePredefinedView<TTrn, EntityViewParameters>
        where TTrn : TermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty, TProperties, TPayment>
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
        where TProperties : LongTermTransactionSetup<TTrn, TPayment>, new()
        where TPayment : TermTrnPayment<TTrn>
        where TCalcFieldsConfig : TermTrnFieldsConfig<TTrn, TSchedule, TTax, TFee, TPenalty, TProperties, TPayment>,
        new()
    {
        /// <summary>
        /// Fixed at construction because the field is readonly:
        /// TermBorrowingPredefinedRenegotiationView sets it to false and
        /// TermLoanPredefinedRenegotiationView sets it to true.
        /// </summary>
        private readonly bool _isDebit;

        protected LongTermPredefinedViewWithRenegotiation(string entityPathSuffix, bool isDebit) : base(entityPathSuffix)
        {
            _isDebit = isDebit;
        }

        protected override Type CalcFieldsConfigType => typeof(TCalcFieldsConfig);

        /// <summary>
        /// Uses the renegotiation resource string, which is what separates these views from the
        /// line-info views that otherwise share the same base type and config type.
        /// </summary>
        protected override string Code => SR.TrnPredefinedViewWithRenegotiationData;
    }

    /// <summary>
    /// Applicability Id "2" marks the renegotiation views; the line-info views use "1".
    /// </summary>
    [ViewApplicability(Id = "2")]
    public class
        TermBorrowingPredefinedRenegotiationView : LongTermPredefinedViewWithRenegotiation<TermBorrowing,
            TermBorrowingSchedule, TermBorrowingTax, TermBorrowingFee, TermBorrowingPenalty, TermBorrowingSetup,
            TermBorrowingPayment, TermBorrowingFieldsConfig>
    {
        public TermBorrowingPredefinedRenegotiationView(string entityPathSuffix) : base(entityPathSuffix, false)
        {
        }
    }

    [ViewApplicability(Id = "2")]
    public class
        TermLoanPredefinedRenegotiationView : LongTermPredefinedViewWithRenegotiation<TermLoan,
            TermLoanSchedule, TermLoanTax, TermLoanFee, TermLoanPenalty, TermLoanSetup, TermLoanPayment,
            TermLoanFieldsConfig>
    {
        public TermLoanPredefinedRenegotiationView(string entityPathSuffix) : base(entityPathSuffix, true)
        {
        }
    }
}

/*
 * Defines predefined transaction views that show credit-line data: one abstract generic base plus
 * a closed borrowing variant and a closed loan variant. Each concrete class only fixes the type
 * arguments and the debit flag. The base supplies the calc-fields config type and the localized
 * view code that both variants share.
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
    public abstract class LongTermPredefinedViewWithLineInfo<TTrn, TSchedule, TTax, TFee, TPenalty, TProperties, TPayment, TCalcFieldsConfig>
        : BasePredefinedView<TTrn, EntityViewParameters>
        where TTrn : TermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty, TProperties, TPayment>
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
        where TProperties : LongTermTransactionSetup<TTrn, TPayment>, new()
        where TPayment : TermTrnPayment<TTrn>
        where TCalcFieldsConfig : TermTrnFieldsConfig<TTrn, TSchedule, TTax, TFee, TPenalty, TProperties, TPayment>, new()
    {
        /// <summary>
        /// Set once in the constructor by the derived class: the borrowing view passes false and
        /// the loan view passes true.
        /// </summary>
        private readonly bool _isDebit;

        protected LongTermPredefinedViewWithLineInfo(string entityPathSuffix, bool isDebit) : base(entityPathSuffix)
        {
            _isDebit = isDebit;
        }

        /// <summary>
        /// Turns the generic config argument into a runtime Type, so the borrowing view reports
        /// TermBorrowingFieldsConfig and the loan view reports TermLoanFieldsConfig.
        /// </summary>
        protected override Type CalcFieldsConfigType => typeof(TCalcFieldsConfig);

        protected override string Code => SR.TrnPredefinedViewWithLineData;
    }

    /// <summary>
    /// Both line-info views carry applicability Id "1", while the renegotiation views in the same
    /// namespace use "2".
    /// </summary>
    [ViewApplicability(Id = "1")]
    public class
        TermBorrowingPredefinedCreditLineView : LongTermPredefinedViewWithLineInfo<TermBorrowing,
            TermBorrowingSchedule, TermBorrowingTax, TermBorrowingFee, TermBorrowingPenalty, TermBorrowingSetup,
            TermBorrowingPayment, TermBorrowingFieldsConfig>
    {
        public TermBorrowingPredefinedCreditLineView(string entityPathSuffix) : base(entityPathSuffix, false)
        {
        }
    }

    [ViewApplicability(Id = "1")]
    public class
        TermLoanPredefinedCreditLineView : LongTermPredefinedViewWithLineInfo<TermLoan,
            TermLoanSchedule, TermLoanTax, TermLoanFee, TermLoanPenalty, TermLoanSetup, TermLoanPayment,
            TermLoanFieldsConfig>
    {
        public TermLoanPredefinedCreditLineView(string entityPathSuffix) : base(entityPathSuffix, true)
        {
        }
    }
}

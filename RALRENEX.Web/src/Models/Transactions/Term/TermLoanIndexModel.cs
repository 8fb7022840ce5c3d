/*
 * Provides the read-only index model for term loans along with two predefined list filters.
 * LongTermTrnIndexModel is the generic base for long-term transaction lists. It keys the view
 * model by long, stores a debit flag, and supplies the calculated-fields configuration from its
 * TCalcFieldsConfig type argument. TermLoanIndexModel closes that base over the term-loan types
 * with TermLoanFieldsConfig. The two filter classes bind the base today and outstanding-flows
 * filters to TermLoan.
 */
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.Term;
using RALRENEX.BL.Data.Transactions.Term.Investment;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Schedule.Term;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace RALRENEX.Web.Models.Transactions.Term
{
    public class TermLoanIndexModel : LongTermTrnIndexModel<TermLoan, TermLoanVM, TermLoanSchedule, TermLoanTax, TermLoanFee, TermLoanPenalty,
        TermLoanSetup, TermLoanPayment, TermLoanFieldsConfig>
    {
        /// <summary>
        /// isDebit is passed as false, so term-loan lists are created with the debit flag off.
        /// </summary>
        public TermLoanIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters, false)
        {
        }
    }

    /// <summary>
    /// The filters are tagged with FilterApplicability Ids "1" and "2", one each.
    /// </summary>
    [FilterApplicability(Id = "1")]
    public class
        TermLoanPredefinedFilterToday : DITrnPredefinedFilterToday<TermLoan>
    {
        public TermLoanPredefinedFilterToday(string entityPathSuffix) : base(entityPathSuffix)
        {
        }
    }

    [FilterApplicability(Id = "2")]
    public class FilterTermLoanOutstandingFlows
        : DITrnPredefinedFilterOutstandingFlows<TermLoan, TermLoanSchedule>
    {
        /// <summary>
        /// Passes false as the second argument to the outstanding-flows filter base.
        /// </summary>
        public FilterTermLoanOutstandingFlows(string entityPathSuffix) : base(entityPathSuffix, false)
        {
        }
    }

    public class
        LongTermTrnIndexModel<TTrn, TVM, TSchedule, TTax, TFee, TPenalty, TProperties, TPayment, TCalcFieldsConfig>
        : BaseReadOnlyModel<TVM, long>
        where TTrn : TermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty, TProperties, TPayment>
        where TVM : TTrn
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
        /// Set only in the constructor and readonly afterwards.
        /// </summary>
        private readonly bool _isDebit;


        public LongTermTrnIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters,
            bool isDebit) : base(entityPathSuffix, contextDependentFilters)
        {
            _isDebit = isDebit;
        }

        /// <summary>
        /// Resolves the config of type TCalcFieldsConfig, whose new() constraint lets it be created
        /// without arguments; object is given as the second type argument.
        /// </summary>
        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            // This version's term fields config lists the interest rate column among its own (AllConfigs).
            return GetCalcFieldsConfig<TCalcFieldsConfig, object>();
        }
    }
}

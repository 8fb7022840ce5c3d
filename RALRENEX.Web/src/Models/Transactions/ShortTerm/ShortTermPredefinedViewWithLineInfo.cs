/*
 * Defines an abstract predefined grid view for short-term transactions with line data, plus one
 * concrete view per product. The base class takes the transaction, schedule, tax, fee, penalty and
 * calculated-field config types as type parameters. It passes the entity path suffix on to
 * BasePredefinedView and reports its config type and code. Each product view only fixes those
 * types and a debit flag.
 */
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Schedule.ShortTerm;

namespace RALRENEX.Web.Models.Transactions.ShortTerm
{
    #region base

    /// <summary>
    /// All five entity constraints are tied to the same TTrn, and new() requires the config type to
    /// have a public parameterless constructor.
    /// </summary>
    public abstract class ShortTermPredefinedViewWithLineInfo<TTrn, TSchedule, TTax, TFee, TPenalty, TCalcFieldsConfig>
        : BasePredefinedView<TTrn, EntityViewParameters>
        where TTrn : ShortTermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty>
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
        where TCalcFieldsConfig : ShortTermTrnFieldsConfig<TTrn, TSchedule, TTax, TFee, TPenalty>, new()
    {
        /// <summary>
        /// This is set only by the constructor: term deposits pass true, while straight loans and
        /// discounts pass false.
        /// </summary>
        readonly bool _isDebit;
        protected ShortTermPredefinedViewWithLineInfo(string entityPathSuffix, bool isDebit) : base(entityPathSuffix)
        {
            _isDebit = isDebit;
        }

        /// <summary>
        /// This returns the closed config type rather than an instance, so each product view
        /// exposes its own field configuration.
        /// </summary>
        protected override System.Type CalcFieldsConfigType
        {
            get { return typeof(TCalcFieldsConfig); }
        }

        /// <summary>
        /// Every product view returns the same SR string, so this code alone does not tell the
        /// views apart.
        /// </summary>
        protected override string Code
        {
            get { return SR.TrnPredefinedViewWithLineData; }
        }
    }

    #endregion

    #region StraightLoanPredefinedWithLineInfoView



    [ViewApplicability(Id = "1")]
    public class StraightLoanPredefinedWithLineInfoView
        : ShortTermPredefinedViewWithLineInfo<StraightLoan, StraightLoanSchedule, StraightLoanTax, StraightLoanFee, StraightLoanPenalty, StraightLoanFieldsConfig>
    {
        public StraightLoanPredefinedWithLineInfoView(string entityPathSuffix) : base(entityPathSuffix, false)
        {
        }
    }
    #endregion

    #region TermDepositPredefinedWithLineInfoView
    [ViewApplicability(Id = "1")]
    public class TermDepositPredefinedWithLineInfoView :
        ShortTermPredefinedViewWithLineInfo<TermDeposit, TermDepositSchedule, TermDepositTax, TermDepositFee, TermDepositPenalty, TermDepositFieldsConfig>
    {
        /// <summary>
        /// This passes true as the debit flag, unlike the other two views here.
        /// </summary>
        public TermDepositPredefinedWithLineInfoView(string entityPathSuffix) : base(entityPathSuffix, true)
        {
        }
    }
    #endregion

    #region DiscountPredefinedWithLineInfoView

    [ViewApplicability(Id = "1")]
    public class DiscountPredefinedWithLineInfoView :
        ShortTermPredefinedViewWithLineInfo<Discount, DiscountSchedule, DiscountTax, DiscountFee, DiscountPenalty, DiscountFieldsConfig>
    {
        public DiscountPredefinedWithLineInfoView(string entityPathSuffix) : base(entityPathSuffix, false)
        {
        }
    }
    #endregion
}

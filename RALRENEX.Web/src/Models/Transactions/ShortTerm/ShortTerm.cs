/*
 * Provides the web-layer building blocks for short-term transactions: a generic read-only index
 * model, an abstract predefined view with renegotiation data, concrete views that bind that view
 * to each transaction family, and a configuration base that lists view-model properties kept out
 * of the payment schedule. The generic constraints tie each transaction type to its own schedule,
 * tax, fee, penalty and calc-field configuration types, so one concrete type argument set fixes
 * the whole chain. The concrete views only supply the path suffix and a debit flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using MiroLin.Tools;
using MiroLin.Web.ViewModels;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Schedule.ShortTerm;
using RALRENEX.Web.Models.Schedule;
using BRADEREX.GeneralSetup.BL;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace RALRENEX.Web.Models.Transactions.ShortTerm
{
    /// <summary>
    /// Read-only list model for one short-term transaction family, keyed by long; TVM must derive
    /// from TTrn, so rows are the transaction type or a subtype of it.
    /// </summary>
    public class ShortTermTrnIndexModel<TTrn, TVM, TSchedule, TTax, TFee, TPenalty, TCalcFieldsConfig> :
        BaseReadOnlyModel<TVM, long>
        where TTrn : ShortTermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty>
        where TVM : TTrn
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
        where TCalcFieldsConfig : ShortTermTrnFieldsConfig<TTrn, TSchedule, TTax, TFee, TPenalty>, new()
    {
        private readonly bool _isDebit;

        /// <summary>
        /// The path suffix and context-dependent filters go straight to the base model; only the
        /// debit flag is kept here.
        /// </summary>
        public ShortTermTrnIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters, bool isDebit)
            : base(entityPathSuffix, contextDependentFilters)
        {
            _isDebit = isDebit;
        }

        /// <summary>
        /// Builds the calc-field config from TCalcFieldsConfig paired with the short-term
        /// TrnFieldData; the fully qualified name selects that TrnFieldData type over any other
        /// type of the same name.
        /// </summary>
        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory() => GetCalcFieldsConfig<TCalcFieldsConfig, RALRENEX.BL.Data.Transactions.ShortTerm.TrnFieldData>();
    }

    /// <summary>
    /// Base for predefined views that show renegotiation data; subclasses fix the type arguments
    /// and the debit flag.
    /// </summary>
    public abstract class ShortTermPredefinedViewWithRenegotiation<TTrn, TSchedule, TTax, TFee, TPenalty, TCalcFieldsConfig>
        : BasePredefinedView<TTrn, EntityViewParameters>
        where TTrn : ShortTermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty>
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
        where TCalcFieldsConfig : ShortTermTrnFieldsConfig<TTrn, TSchedule, TTax, TFee, TPenalty>, new()
    {
        private readonly bool _isDebit;

        protected ShortTermPredefinedViewWithRenegotiation(string entityPathSuffix, bool isDebit)
            : base(entityPathSuffix)
        {
            _isDebit = isDebit;
        }

        /// <summary>
        /// The base view receives the config as a Type, so TCalcFieldsConfig's new() constraint
        /// leaves its construction to the base.
        /// </summary>
        protected override Type CalcFieldsConfigType => typeof(TCalcFieldsConfig);

        /// <summary>
        /// The view's code comes from a resource string, shared by every subclass.
        /// </summary>
        protected override string Code => SR.TrnPredefinedViewWithRenegotiationData;
    }

    /// <summary>
    /// Applicability Id "1" is used only here, while all four renegotiation views below share Id
    /// "2".
    /// </summary>
    [ViewApplicability(Id = "1")]
    public class BondCreditPredefinedWithLineInfoView : ShortTermPredefinedViewWithLineInfo<BondCredit, BondCreditSchedule, BondCreditTax, BondCreditFee, BondCreditPenalty, BondCreditFieldsConfig>
    {
        public BondCreditPredefinedWithLineInfoView(string entityPathSuffix)
            : base(entityPathSuffix, isDebit: false)
        {
        }
    }

    [ViewApplicability(Id = "2")]
    public class StraightLoanPredefinedRenegotiationView : ShortTermPredefinedViewWithRenegotiation<StraightLoan, StraightLoanSchedule, StraightLoanTax, StraightLoanFee, StraightLoanPenalty, StraightLoanFieldsConfig>
    {
        public StraightLoanPredefinedRenegotiationView(string entityPathSuffix) : base(entityPathSuffix, isDebit: false) { }
    }

    [ViewApplicability(Id = "2")]
    public class TermDepositPredefinedRenegotiationView : ShortTermPredefinedViewWithRenegotiation<TermDeposit, TermDepositSchedule, TermDepositTax, TermDepositFee, TermDepositPenalty, TermDepositFieldsConfig>
    {
        /// <summary>
        /// Term deposits are the only family here passed isDebit: true; every other view passes
        /// false.
        /// </summary>
        public TermDepositPredefinedRenegotiationView(string entityPathSuffix) : base(entityPathSuffix, isDebit: true) { }
    }
    
    [ViewApplicability(Id = "2")]
    public class DiscountPredefinedRenegotiationView : ShortTermPredefinedViewWithRenegotiation<Discount, DiscountSchedule, DiscountTax, DiscountFee, DiscountPenalty, DiscountFieldsConfig>
    {
        public DiscountPredefinedRenegotiationView(string entityPathSuffix) : base(entityPathSuffix, isDebit: false) { }
    }
    
    [ViewApplicability(Id = "2")]
    public class BondCreditPredefinedRenegotiationView : ShortTermPredefinedViewWithRenegotiation<BondCredit, BondCreditSchedule, BondCreditTax, BondCreditFee, BondCreditPenalty, BondCreditFieldsConfig>
    {
        public BondCreditPredefinedRenegotiationView(string entityPathSuffix) : base(entityPathSuffix, isDebit: false) { }
    }
    
    /// <summary>
    /// Configuration base whose TTrnVM constraints add schedule, cash-flow-generation and
    /// attachment members on top of the transaction type.
    /// </summary>
    public abstract class ShortTermConfigurationVM<TTrn, TTrnVM, TSchedule, TScheduleModel, TTax, TFee, TPenalty, TFileStore>
        : ShortTermTrnConfiguration<TTrn, TTrnVM, TSchedule, TTax, TFee, TPenalty>
        where TTrn : ShortTermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty>
        where TTrnVM : TTrn, IViewModel<TTrn>, IShortTermTransactionVM<TScheduleModel>,
            ICashFlowsGeneratorVM<TTrnVM>, IEntityWithAttachments<TFileStore>
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>
        where TScheduleModel : IBasePaymentScheduleModel
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
        where TFileStore : BaseFileStore<TTrn>
    {
        /// <summary>
        /// Returns this level's exclusions followed by the base class's; duplicates are not
        /// removed, and ToArray returns a separate copy of the collected list.
        /// </summary>
        public override IReadOnlyCollection<Expression<Func<TTrnVM, object>>> GetNotUsedInScheduleProps()
        {
            var result = new List<Expression<Func<TTrnVM, object>>>();

            // Files is available through the IEntityWithAttachments<TFileStore> constraint on
            // TTrnVM.
            result.Add(t => t.Files);
            result.Add(t => t.CarryForwardPaymentCcy);
            result.AddRange(base.GetNotUsedInScheduleProps());

            return result.ToArray();
        }
    }
}

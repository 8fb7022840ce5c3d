/*
 * Declares a generic hierarchy of read-only index models for transaction payment schedules, keyed
 * by long. The base class binds a schedule type, its transaction type and a calculated-field
 * configuration type, and supplies that configuration to the read-only base model. A short-term
 * layer and a long-term layer each narrow the constraints, and the long-term layer adds setup and
 * payment types. Six concrete classes fix the types for specific transaction kinds. All
 * constructors pass the entity path suffix and the context-dependent filters through unchanged.
 */
using System.Collections.Generic;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;
using RALRENEX.BL.Data.Transactions.Term;
using RALRENEX.BL.Data.Transactions.Term.Financing;
using RALRENEX.BL.Data.Transactions.Term.Investment;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Schedule.ShortTerm;
using RALRENEX.BL.Schedule.Term;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace RALRENEX.Web.Models.Schedule
{
    /// <summary>
    /// TSchedule and TTrn refer to each other: the schedule is built over its transaction type, and
    /// the transaction must expose a global schedule of that same schedule type. The new()
    /// constraints let generic code create each type without arguments.
    /// </summary>
    public abstract class BaseScheduleIndexModel<TSchedule, TTrn, TCalcFieldsConfig> : BaseReadOnlyModel<TSchedule, long>
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
        where TTrn : BaseTransactionDI, ITrnWithGlobalSchedule<TSchedule>, new()
        where TCalcFieldsConfig : BaseScheduleFieldsConfig<TSchedule, TTrn>, new()
    {
        protected BaseScheduleIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            // The configuration comes from GetCalcFieldsConfig with ScheduleFieldData as the field
            // data type. Every subclass shares this lookup and differs only in its
            // TCalcFieldsConfig.
            return GetCalcFieldsConfig<TCalcFieldsConfig, ScheduleFieldData>();
        }
    }

    /// <summary>
    /// Requires a short-term transaction and a short-term field configuration built over the same
    /// schedule and transaction types. A mismatched configuration fails to compile.
    /// </summary>
    public abstract class ShortTermScheduleIndexModel<TSchedule, TTrn, TCalcFieldsConfig> : BaseScheduleIndexModel<TSchedule, TTrn, TCalcFieldsConfig>
        where TSchedule : BaseShortTermSchedule<TSchedule, TTrn>, new()
        where TTrn : BaseTransactionDI, IShortTermTransaction, ITrnWithGlobalSchedule<TSchedule>, new()
        where TCalcFieldsConfig : ShortTermScheduleFieldsConfig<TSchedule, TTrn>, new()
    {
        protected ShortTermScheduleIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }
    }

    /// <summary>
    /// TProperties and TPayment are needed only to state the long-term constraints. The transaction
    /// must be an ITermTransaction over its setup and payment types, and the field configuration
    /// must use the same four types. Unlike the other type parameters, TPayment has no new()
    /// constraint.
    /// </summary>
    public abstract class LongTermScheduleIndexModel<TSchedule, TTrn, TProperties, TPayment, TCalcFieldsConfig> : BaseScheduleIndexModel<TSchedule, TTrn, TCalcFieldsConfig>
        where TSchedule : BaseLongTermSchedule<TSchedule, TTrn>, new()
        where TTrn : BaseTransactionDI, ITermTransaction<TTrn, TProperties, TPayment>, ITrnWithGlobalSchedule<TSchedule>, new()
        where TProperties : LongTermTransactionSetup<TTrn, TPayment>, new()
        where TPayment : TermTrnPayment<TTrn>
        where TCalcFieldsConfig : LongTermScheduleFieldsConfig<TSchedule, TTrn, TProperties, TPayment>, new()
    {
        protected LongTermScheduleIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }
    }

    /// <summary>
    /// A new short-term schedule kind needs a class like this one, supplying schedule, transaction
    /// and field configuration types that satisfy the constraints of ShortTermScheduleIndexModel.
    /// </summary>
    public class StraightLoanScheduleIndexModel : ShortTermScheduleIndexModel<StraightLoanSchedule, StraightLoan, StraightLoanScheduleFieldsConfig>
    {
        public StraightLoanScheduleIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }
    }

    public class BondCreditScheduleIndexModel : ShortTermScheduleIndexModel<BondCreditSchedule, BondCredit, BondCreditScheduleFieldsConfig>
    {
        public BondCreditScheduleIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }
    }

    public class DiscountScheduleIndexModel : ShortTermScheduleIndexModel<DiscountSchedule, Discount, DiscountScheduleFieldsConfig>
    {
        public DiscountScheduleIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }
    }

    public class TermDepositScheduleIndexModel : ShortTermScheduleIndexModel<TermDepositSchedule, TermDeposit, TermDepositScheduleFieldsConfig>
    {
        public TermDepositScheduleIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }
    }

    /// <summary>
    /// Long-term kinds also supply the setup and payment types of the transaction.
    /// </summary>
    public class TermBorrowingScheduleIndexModel : LongTermScheduleIndexModel<TermBorrowingSchedule, TermBorrowing, TermBorrowingSetup, TermBorrowingPayment, TermBorrowingScheduleFieldsConfig>
    {
        public TermBorrowingScheduleIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }
    }

    public class TermLoanScheduleIndexModel : LongTermScheduleIndexModel<TermLoanSchedule, TermLoan, TermLoanSetup, TermLoanPayment, TermLoanScheduleFieldsConfig>
    {
        public TermLoanScheduleIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }
    }
}

/*
 * Builds the schedule grid column sets for short-term, long-term and movable-leasing transactions
 * on top of BaseScheduleFieldsConfig. Each config creates its extra calculated columns in its
 * constructor and lists them with the inherited columns in AllConfigs, which is built on first
 * read and then cached. FillTransactionData copies bank-account and interco settings from the
 * transaction setup into ScheduleFieldData. The concrete classes at the end only bind the generic
 * parameters to a schedule type and a transaction type.
 */
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup.Transaction;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Localization;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;
using RALRENEX.BL.Data.Transactions.Term;
using RALRENEX.BL.Data.Transactions.Term.Financing;
using RALRENEX.BL.Data.Transactions.Term.Investment;
using RALRENEX.BL.Schedule.ShortTerm;
using RALRENEX.BL.Schedule.Term;

namespace RALRENEX.BL.Schedule
{	
	public class ShortTermScheduleFieldsConfig<TSchedule, TTrn> : BaseScheduleFieldsConfig<TSchedule, TTrn>
		where TSchedule : BaseShortTermSchedule<TSchedule, TTrn>, new()
		where TTrn : BaseTransactionDI, IShortTermTransaction, ITrnWithGlobalSchedule<TSchedule>, new()
	{		     
	    private IEnumerable<IEntityViewColumnConfig> _allConfigs;

		public override IEnumerable<IEntityViewColumnConfig> AllConfigs
		{
			get
			{
				// The list is built once and reused, so a column property reassigned after the
				// first read would not show up in it.
				return _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig>()
				{
					FormattedAWP, FormattedPrincipal, FormattedInitial, FormattedAmortization, FormattedInterest,
					FormattedFees, FormattedTaxes, FormattedMaturityAmount,
					InterestRateWithPrecision, ActualAmount, Discrepancy
				});
			}
		}
		protected override void FillTransactionData(ScheduleFieldData data, TTrn transaction)
		{
			// A null data or transaction leaves data as it was.
			if (data == null || transaction == null)
			{
				return;
			}

			data.HasBankFlows = transaction.Setup.BankAccounts;
			// IntercoFlowsType is carried over only when the setup enables interco accounts;
			// otherwise it is set to null, so no earlier value stays in data.
			data.IntercoFlowsType = transaction.Setup.IntercoAccounts ? transaction.Setup.IntercoFlowsType : (IntercoFlowsType?)null;
		}
	}

	public class LongTermScheduleFieldsConfig<TSchedule, TTrn, TProperties, TPayment> : BaseScheduleFieldsConfig<TSchedule, TTrn>
		where TSchedule : BaseLongTermSchedule<TSchedule, TTrn>, new()
		where TTrn : BaseTransactionDI, ITermTransaction<TTrn, TProperties, TPayment>, ITrnWithGlobalSchedule<TSchedule>, new()
		where TProperties : LongTermTransactionSetup<TTrn, TPayment>, new()
		where TPayment : TermTrnPayment<TTrn>
	{
		private IEnumerable<IEntityViewColumnConfig> _allConfigs;

		/// <summary>
		/// Assigned once, in the constructor, by InitLongTermFields.
		/// </summary>
		public IEntityViewColumnConfig AmortizationRateWithPrecision { get; private set; }

		public override IEnumerable<IEntityViewColumnConfig> AllConfigs
		{
			get
			{
				// Same lazy list as the short-term config, with AmortizationRateWithPrecision
				// added just before InterestRateWithPrecision.
				return _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig>()
				{
					FormattedAWP, FormattedPrincipal, FormattedInitial, FormattedAmortization, FormattedInterest,
					FormattedFees, FormattedTaxes, FormattedMaturityAmount,
					AmortizationRateWithPrecision, InterestRateWithPrecision,
					ActualAmount, Discrepancy
				});
			}
		}

		/// <summary>
		/// Protected, so only derived configs can bind the type parameters. Calling
		/// InitLongTermFields here means the amortization rate column exists before any caller
		/// reads AllConfigs.
		/// </summary>
		protected LongTermScheduleFieldsConfig()
		{			
			InitLongTermFields();
		}

		protected override void FillTransactionData(ScheduleFieldData data, TTrn transaction)
		{
			if (data == null || transaction == null)
			{
				return;
			}

			data.HasBankFlows = transaction.Setup.BankAccounts;
			data.IntercoFlowsType = transaction.Setup.IntercoAccounts ? transaction.Setup.IntercoFlowsType : (IntercoFlowsType?)null;
		}

		private void InitLongTermFields()
		{
			// The column reads the schedule's Id and AmortizationRate, so p holds them in that
			// order. p[1] is the rate, cast to decimal and formatted in the user's culture with a
			// precision argument of 6. SetupRateForExcel sets up how the column is exported to
			// Excel.
			AmortizationRateWithPrecision = CalculatedColumnConfig<TSchedule, long, ScheduleFieldData>.Create(
				new[]
				{
					new SubPropertyConfig<TSchedule>(entity => entity.Id, false),
					new SubPropertyConfig<TSchedule>(entity => entity.AmortizationRate, false)
				},
				(p, d) => UserCultureLocalizationHelper.GetDecimalString((decimal)p[1], 6), "AmortizationRateWithPrecision", SR.CalcRate).SetExcelAction(SetupRateForExcel);
		}
	}

	/// <summary>
	/// The concrete configs only fix the schedule and transaction types, and their empty
	/// constructors add no columns of their own.
	/// </summary>
	public class StraightLoanScheduleFieldsConfig : ShortTermScheduleFieldsConfig<StraightLoanSchedule, StraightLoan>
	{
		public StraightLoanScheduleFieldsConfig() { }
	}

	public class BondCreditScheduleFieldsConfig : ShortTermScheduleFieldsConfig<BondCreditSchedule, BondCredit>
	{
		public BondCreditScheduleFieldsConfig() { }
	}

	public class DiscountScheduleFieldsConfig : ShortTermScheduleFieldsConfig<DiscountSchedule, Discount>
	{
		public DiscountScheduleFieldsConfig() { }
	}

	public class TermDepositScheduleFieldsConfig : ShortTermScheduleFieldsConfig<TermDepositSchedule, TermDeposit>
	{
		public TermDepositScheduleFieldsConfig() { }
	}

	public class TermBorrowingScheduleFieldsConfig : LongTermScheduleFieldsConfig<TermBorrowingSchedule, TermBorrowing, TermBorrowingSetup, TermBorrowingPayment>
	{
		public TermBorrowingScheduleFieldsConfig() { }
	}

	public class TermLoanScheduleFieldsConfig : LongTermScheduleFieldsConfig<TermLoanSchedule, TermLoan, TermLoanSetup, TermLoanPayment>
	{
		public TermLoanScheduleFieldsConfig() { }
	}

	/// <summary>
	/// Derives straight from the base class, so it has neither the short-term nor the long-term
	/// setup. Instead it defines its own rate column from CalcRate plus three rent amount columns.
	/// </summary>
	public class MovableLeasingScheduleFieldsConfig : BaseScheduleFieldsConfig<MovableLeasingSchedule, MovableLeasing>
	{
		private IEnumerable<IEntityViewColumnConfig> _allConfigs;

		public IEntityViewColumnConfig FormattedNetRent { get; private set; }
		public IEntityViewColumnConfig FormattedRentIT { get; private set; }
		public IEntityViewColumnConfig FormattedGuarantyPayment { get; private set; }
		public IEntityViewColumnConfig CalcRateWithPrecision { get; private set; }
		public MovableLeasingScheduleFieldsConfig()
		{
			InitMovableLeasingFields();
		}

		public override IEnumerable<IEntityViewColumnConfig> AllConfigs
		{
			get
			{
				// The leasing amounts sit among the inherited ones: net rent after interest, rent
				// IT after fees, and guaranty payment after maturity amount.
				return _allConfigs ?? (_allConfigs = new List<IEntityViewColumnConfig>()
				{
					FormattedAWP, FormattedPrincipal, FormattedInitial, FormattedAmortization, FormattedInterest,
					FormattedNetRent, FormattedFees, FormattedRentIT,
					FormattedTaxes, FormattedMaturityAmount, FormattedGuarantyPayment,
					CalcRateWithPrecision, InterestRateWithPrecision, ActualAmount, Discrepancy
				});
			}
		}

		protected override void FillTransactionData(ScheduleFieldData data, MovableLeasing transaction)
		{
			if (data == null || transaction == null)
			{
				return;
			}

			data.HasBankFlows = transaction.Setup.BankAccounts;
			data.IntercoFlowsType = transaction.Setup.IntercoAccounts ? transaction.Setup.IntercoFlowsType : (IntercoFlowsType?)null;
		}

		private void InitMovableLeasingFields()
		{
			// Same pattern as the long-term amortization rate, but reading CalcRate, so p[1] is
			// the leasing rate.
			CalcRateWithPrecision = CalculatedColumnConfig<MovableLeasingSchedule, long, ScheduleFieldData>.Create(
				new[]
				{
					new SubPropertyConfig<MovableLeasingSchedule>(entity => entity.Id, false),
					new SubPropertyConfig<MovableLeasingSchedule>(entity => entity.CalcRate, false)
				},
				(p, d) => UserCultureLocalizationHelper.GetDecimalString((decimal)p[1], 6), "CalcRateWithPrecision", SR.CalcRate).SetExcelAction(SetupRateForExcel);

			// GetFormattedDecimalField builds each column from a schedule property selector, a
			// column name and a resource caption.
			FormattedNetRent = GetFormattedDecimalField(e => e.NetRent, "FormattedNetRent", SR.NetRent);
			FormattedRentIT = GetFormattedDecimalField(e => e.RentIT, "FormattedRentIT", SR.RentIT);
			FormattedGuarantyPayment = GetFormattedDecimalField(e => e.GuarantyPayment, "FormattedGuarantyPayment", SR.GuarantyPayment);
		}

		/// <summary>
		/// Extends the cached CSS map from the base class with the three leasing amount columns,
		/// each using the decimal-amount CSS settings.
		/// </summary>
		public override IDictionary<PropertyPathInfo, EntityViewColumnCustomDisplaySettings> GetCustomDisplaySettingsForCalcProperties()
		{
			if (_customCssForCalcProperties == null)
			{
				// The return value is discarded, so this relies on the base call assigning
				// _customCssForCalcProperties. The null check above lets the Adds run only once,
				// because the same keys would be added again on a later call.
				base.GetCustomDisplaySettingsForCalcProperties();

				_customCssForCalcProperties.Add(FormattedNetRent.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalAmountCssSettings);
				_customCssForCalcProperties.Add(FormattedRentIT.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalAmountCssSettings);
				_customCssForCalcProperties.Add(FormattedGuarantyPayment.Column.GetPropertyPathInfo(), EntityViewColumnCustomDisplaySettingsHelper.FormattedDecimalAmountCssSettings);
			}

			return _customCssForCalcProperties;
		}
	}
}

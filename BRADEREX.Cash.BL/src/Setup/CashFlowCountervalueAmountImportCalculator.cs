/*
 * Fills CashFlow.Amount during import by converting TrnAmount from the transaction currency into
 * the account master's currency, with IsOppositeRateValues set to false. Each override supplies
 * one piece the base calculator needs.
 */
using System;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL.Localization;

namespace BRADEREX.Cash.BL.Setup
{
	/// <summary>
	/// Встроенный модуль расчёта контрактной суммы при расчётной загрузке расхода
	/// </summary>
	[DisplayEntityName(nameof(SR.CalculateBySystem), typeof(SR))]
	public class CashFlowCountervalueAmountImportCalculator : CashFlowAmountImportCalculator
	{
		/// <summary>
		/// These localized field names appear in the fatal reject message when the account or a
		/// currency cannot be resolved.
		/// </summary>
		protected override String RejectStringParams => SR.Account + ", " + SR.TrnAmount + ", " + SR.TrnDate + ", " + SR.TrnCcy;

		protected override bool IsOppositeRateValues => false;

		protected override Expression<Func<CashFlow, decimal>> CalculatedAmountField => e => e.Amount;

		protected override Expression<Func<CashFlow, object>> ExistingAmountField => e => e.TrnAmount;

		protected override decimal GetExistingAmount(CashFlow cashFlow)
		{
			if (cashFlow == null)
			{
				throw new ArgumentNullException(nameof(cashFlow));
			}

			return cashFlow.TrnAmount;
		}

		protected override Currency GetCurrencyFrom(CashFlow cashFlow)
		{
			if (cashFlow == null)
			{
				throw new ArgumentNullException(nameof(cashFlow));
			}

			return cashFlow.TrnCurrency;
		}

		protected override Currency GetCurrencyTo(CashFlow cashFlow)
		{
			if (cashFlow == null)
			{
				throw new ArgumentNullException(nameof(cashFlow));
			}

			// This returns null when Account, Master or Currency is null, and the base calculator
			// then reports a fatal error and returns 0.
			return cashFlow.Account?.Master?.Currency;
		}
	}
}

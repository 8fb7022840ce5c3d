/*
 * Converts an existing CashFlow amount into another currency while a row is imported.
 * GetResultingValue reads the account master, transaction date, debit or credit direction and
 * quotation place. It also asks the subclass for the source amount and the two currencies. It then
 * gets a rate from CurrencyRateQuoteHelper.GetRate and returns the product rounded to four places.
 * Subclasses choose the target property, the source amount property, the currency pair, whether
 * the rate is taken the opposite way, and the field list shown in the reject message.
 * UsedEntityFields tells the import which fields the calculation reads.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport;
using System.Collections.Generic;
using MiroLin.Tech.BL.Localization;
using BRADEREX.Cash.BL.Data;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Setup
{
	/// <summary>
	/// Встроенный модуль расчёта суммы расхода
	/// </summary>
	public abstract class CashFlowAmountImportCalculator : ImportCalculator<CashFlow, decimal>
	{
		/// <summary>
		/// Cached per instance, so ExistingAmountField is read from this instance's subclass.
		/// </summary>
		private LookupDependentField[] _fieldsUsed;

		/// <summary>
		/// Inserted as the second parameter of the fatal reject message, after the lookup path, to
		/// list the fields that could not resolve the calculation.
		/// </summary>
		protected abstract String RejectStringParams { get; }

		/// <summary>
		/// Passed unchanged as the last argument of CurrencyRateQuoteHelper.GetRate.
		/// </summary>
		protected abstract bool IsOppositeRateValues { get; }

		protected abstract Expression<Func<CashFlow, decimal>> CalculatedAmountField { get; }

		/// <summary>
		/// UsedEntityFields declares this path as an input, while GetExistingAmount reads the
		/// actual value, so both should refer to the same property.
		/// </summary>
		protected abstract Expression<Func<CashFlow, object>> ExistingAmountField { get; }

		protected abstract decimal GetExistingAmount(CashFlow cashFlow);

		protected abstract Currency GetCurrencyFrom(CashFlow cashFlow);

		protected abstract Currency GetCurrencyTo(CashFlow cashFlow);

		#region Methods

		/// <inheritdoc />
		public override IReadOnlyList<LambdaExpression> GetApplicableFields() => 
			new Expression<Func<CashFlow, decimal>>[] {
				CalculatedAmountField
			};
		#endregion

		/// <inheritdoc />
		public override IReadOnlyList<LookupDependentField> UsedEntityFields => _fieldsUsed = _fieldsUsed ?? new[]
		{
			new LookupDependentField(
				new PropertyPathInfo((Expression<Func<CashFlow, object>>) (e => e.Account.Master.Code)),
				"",
				false, false
			),
			new LookupDependentField(
				new PropertyPathInfo((Expression<Func<CashFlow, object>>) (e => e.TrnDate)),
				"",
				false, false
			),
			new LookupDependentField(
				new PropertyPathInfo((Expression<Func<CashFlow, object>>) (e => e.TrnCurrency.Id)),
				"",
				false, false
			),
			new LookupDependentField(
				new PropertyPathInfo((Expression<Func<CashFlow, object>>) (e => e.QuotationPlace.Code)),
				"",
				true, false
			),
			new LookupDependentField(
				new PropertyPathInfo(ExistingAmountField),
				"",
				true, false
			),
		};

		/// <inheritdoc />
		protected override decimal GetResultingValue(
			CashFlow fieldValues,
			IDictionary<string, object> paramValues,
			PropertyPathInfo lookupEntityPathInfo,
			object importedMaster,
			out IList<IImportError> errors
		)
		{
			if(fieldValues == null)
			{
				throw new ArgumentNullException(nameof(fieldValues));
			}

			errors = new List<IImportError>();

			var account = fieldValues.Account?.Master;
			var date = fieldValues.TrnDate;
			// The entity's IsDebit flag selects which rate direction is quoted.
			var direction = fieldValues.IsDebit ? RateDirection.Debit : RateDirection.Credit;
			var quoatationPlace = fieldValues.QuotationPlace;
			var existingAmount = GetExistingAmount(fieldValues);
			var from = GetCurrencyFrom(fieldValues);
			var to = GetCurrencyTo(fieldValues);

			// Если хоть одна валюта не заполнена - ошибка импорта
			if (account == null || from == null || to == null)
			{
				// A missing account or currency gives one fatal error that points at
				// lookupEntityPathInfo, and no rate lookup is attempted.
				errors.Add(new ImportError
				{
					Level = ImportErrorLevel.Fatal,
					Description = new LocalizationHelper.CalculatedLocalizedString(typeof(MiroLin.Tech.BL.SR), nameof(MiroLin.Tech.BL.SR.RejectDescrCannotResolveCalcFromFields))
					{
						LocalizationParams = new List<LocalizationHelper.CalculatedLocalizedString.CalculatedLocalizedParam>()
						{
							new LocalizationHelper.CalculatedLocalizedString.CalculatedLocalizedParam(false, lookupEntityPathInfo),
							new LocalizationHelper.CalculatedLocalizedString.CalculatedLocalizedParam(RejectStringParams),
						}
					}.Serialize(),
					PropertyName = lookupEntityPathInfo
				});
				// The zero is a placeholder returned alongside the fatal error, not a computed
				// amount.
				return 0;
			}
			// Reached only when the account master and both currencies are present.
			var rate = CurrencyRateQuoteHelper.GetRate(account, from, to, direction, date, quoatationPlace, IsOppositeRateValues);

			// Four places with midpoints rounded away from zero: 1000 × 0.012345650 = 12.34565
			// becomes 12.3457, and −12.34565 becomes −12.3457.
			return Math.Round(existingAmount * rate, 4, MidpointRounding.AwayFromZero);

		}
	}
}

/*
 * Computes an imported BalancingTransfer amount as its transfer amount times its applied rate. A
 * subclass chooses which decimal property gets the result through CalculatedAmountField, which
 * GetApplicableFields returns as the only applicable field. UsedEntityFields declares TrnAmount
 * and AppliedRate as the inputs the import must fill. GetResultingValue reports no errors and
 * returns the rounded product.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data.Payment;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Localization;

namespace BRADEREX.Cash.BL.Setup
{
	public abstract class BalancingTransferAmountImportCalculator : ImportCalculator<BalancingTransfer, decimal>
	{
		/// <summary>
		/// Static, so every subclass shares one lazily built array; its entries name only base-type
		/// properties, so no subclass member affects them.
		/// </summary>
		private static LookupDependentField[] _fieldsUsed;

		protected abstract Expression<Func<BalancingTransfer, decimal>> CalculatedAmountField { get; }

		/// <inheritdoc />
		public override IReadOnlyList<LambdaExpression> GetApplicableFields()
			=> new Expression<Func<BalancingTransfer, decimal>>[] { CalculatedAmountField };

		/// <inheritdoc />
		public override IReadOnlyList<LookupDependentField> UsedEntityFields => _fieldsUsed = _fieldsUsed ?? new[]
		{
			new LookupDependentField(
				new PropertyPathInfo((Expression<Func<BalancingTransfer, object>>)(e => e.Properties.TrnAmount)),
				"",
				false, false
			),
			new LookupDependentField(
				new PropertyPathInfo((Expression<Func<BalancingTransfer, object>>)(e => e.Properties.AppliedRate)),
				"",
				false, false
			)
		};

		/// <inheritdoc />
		protected override decimal GetResultingValue(
			BalancingTransfer fieldValues,
			IDictionary<string, object> paramValues,
			PropertyPathInfo lookupEntityPathInfo,
			object importedMaster,
			out IList<IImportError> errors
		)
		{
			if (fieldValues == null)
			{
				throw new ArgumentNullException(nameof(fieldValues));
			}

			// The list is always returned empty here, but it is never null.
			errors = new List<IImportError>();

			decimal amount = fieldValues.Properties.TrnAmount;
			decimal rate = fieldValues.Properties.AppliedRate;


			// Math.Round with a digit count uses banker's rounding, and the digit count comes from
			// the user culture's number format; with 2 digits, 100 × 1.23456 = 123.456 becomes
			// 123.46, and 10.005 becomes 10.00.
			return Math.Round(amount * rate, UserCultureLocalizationHelper.GetDateNumberCulture().NumberFormat.NumberDecimalDigits);

		}
	}
}

/*
 * Sums the taxes for movable leasing and term transactions. ComputeTax works out each applicable
 * tax from its basis and amount against principal, op, interest and amortization, and the results
 * are added together. A total of zero or less returns 0; a positive total is rounded away from
 * zero to decimalsNumber places.
 */
using System;
using System.Collections.Generic;
using static RALRENEX.BL.Data.Transactions.TrnCalculationHelper;

namespace RALRENEX.BL.Data.Transactions
{
	public abstract class DITransactionRepositoryHlp
	{
		/// <exception cref="ArgumentNullException">taxes == null</exception>
		public static Decimal CalcMovableLeasingTaxes<TTax>(
			Decimal principal,
			Decimal op,
			Decimal interest,
			Decimal amortization,
			IEnumerable<TTax> taxes,
			Byte decimalsNumber,
			Boolean isResidual)
			where TTax : IMovableLeasingTax
		{
			if (taxes == null) throw new ArgumentNullException(nameof(taxes));

			var taxSum = 0M;
			foreach (var tax in taxes)
			{
				// No tax accrues when interest plus amortization is zero. For residual periods,
				// only taxes flagged ResidualValue count.
				if ((interest + amortization) != 0M)
				{
					if (!isResidual || tax.ResidualValue)
						taxSum += ComputeTax(tax.CalcBasis, tax.Amount, principal, op, interest, amortization);
				}
			}
			// For example, 12.345 with 2 decimals gives 12.35, and a total of -3 gives 0.
			return taxSum <= 0M ? 0M : Decimal.Round(taxSum, decimalsNumber, MidpointRounding.AwayFromZero);
		}
		/// <exception cref="ArgumentNullException">taxes == null</exception>
		public static Decimal CalcTermTransactionTaxes<TTax>(
			Decimal principal,
			Decimal op,
			Decimal interest,
			Decimal amortization,
			IEnumerable<TTax> taxes,
			Byte decimalsNumber,
			Boolean isInterest = true,
			Boolean isAmortization = true)
			where TTax : ITermTransactionTax
		{
			if (taxes == null) throw new ArgumentNullException(nameof(taxes));

			var taxSum = 0M;
			foreach (var tax in taxes)
			{
				// Because && binds tighter than ||, a tax counts if it targets interests while
				// isInterest is set, or amortization while isAmortization is set.
				if (tax.Interests && isInterest || tax.Amortization && isAmortization)
				{
					taxSum += ComputeTax(tax.CalcBasis, tax.Amount, principal, op, interest, amortization);
				}
			}
			return taxSum <= 0M ? 0M : Decimal.Round(taxSum, decimalsNumber, MidpointRounding.AwayFromZero);
		}
	}
}

/*
 * Holds an optional inclusive maturity range, where a null bound leaves that side open, plus a
 * fees-and-taxes recalculation flag that defaults to true.
 */
using System;

namespace RALRENEX.BL.Data.Transactions
{
	public class UpdateInterestRatesFilter
	{
		public DateTime? MaturityFrom { get; set; }
		public DateTime? MaturityTo { get; set; }
		public bool IsValidDate(DateTime maturityDate) =>
			(MaturityFrom == null || MaturityFrom <= maturityDate) &&
			(MaturityTo == null || MaturityTo >= maturityDate);
		public bool RecalcFeesAndTaxes { get; set; } = true;
	}
}

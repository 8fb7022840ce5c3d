/*
 * Holds one grid row: a Name and seventeen decimal amounts. DiTreasuryCustomCellsConfiguration
 * reads every property through lambda selectors, so a renamed property fails to compile there
 * instead of failing silently. Unset amounts stay at zero and an unset Name stays null.
 */
namespace RALRENEX.Web.Models.Portlets
{
	public class DiTreasuryModel
	{
		#region properties
		public string Name { get; set; }

		public decimal OverdraftAuthority { get; set; }

		public decimal BankAccountOverdraft { get; set; }

		public decimal BankAvailability { get; set; }

		public decimal CreditAuthorization { get; set; }

		public decimal FinancingOutstranding { get; set; }

		public decimal InvestmentOutstranding { get; set; }

		public decimal FinancingAndInvestmentAvaliability { get; set; }

		public decimal IntercoOverdraftAuthorization { get; set; }

		public decimal IntercoAccountBalances { get; set; }

		public decimal IntercoAvaliability { get; set; }

		public decimal ImmeditateAvailability { get; set; }

		public decimal TheoreticalAvailability { get; set; }

		public decimal RealAvailability { get; set; }

		/// <summary>
		/// FinancingAvaliability is the value shown under the FINANSINGAVAILABILITY column key,
		/// whose text differs from the property name.
		/// </summary>
		public decimal FinancingAvaliability { get; set; }

		public decimal InvestmentAvaliability { get; set; }

		public decimal InvestmentAuthorization { get; set; }

		public decimal FinancingAuthorization { get; set; }
		#endregion
	}
}

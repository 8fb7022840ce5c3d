/*
 * Holds one row of treasury figures: a Name label plus decimal amounts for overdraft, credit,
 * financing, investment and intercompany authorizations, balances and availability, each exposed
 * as a public get/set property so it can be assigned by name.
 */
using NHibernate.Transform;

namespace RALRENEX.BL.Data.Portlets.NetTreasury
{
    /// <summary>
    /// No constructor or logic: until assigned, Name is null and every decimal property is 0.
    /// </summary>
    public class DiTreasuryDto
    {
        public string Name { get; set; }
        public decimal OverdraftAuthority { get; set; }
        public decimal BankAccountOverdraft { get; set; }
        public decimal BankAvailability { get; set; }
        public decimal CreditAuthorization { get; set; }
        public decimal FinancingOutstranding { get; set; }
        public decimal InvestmentOutstranding { get; set; }
        public decimal FinancingAvaliability { get; set; }
        public decimal InvestmentAvaliability { get; set; }
        public decimal InvestmentAuthorization { get; set; }
        public decimal FinancingAuthorization { get; set; }
        public decimal FinancingAndInvestmentAvaliability { get; set; }
        public decimal IntercoOverdraftAuthorization { get; set; }
        public decimal IntercoAccountBalances { get; set; }
        public decimal IntercoAvaliability { get; set; }
        /// <summary>
        /// The last three properties carry separate availability totals; nothing here derives them
        /// from the other fields.
        /// </summary>
        public decimal ImmeditateAvailability { get; set; }
        public decimal TheoreticalAvailability { get; set; }
        public decimal RealAvailability { get; set; }
    }
}

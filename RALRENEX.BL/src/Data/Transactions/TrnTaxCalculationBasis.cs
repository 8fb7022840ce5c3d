/*
 * Chooses what a tax amount means: a plain amount, or a percent of initial principal, outstanding
 * principal, interests, amortization or annuity, stored as bytes 0 to 5. IMovableLeasingTax and
 * ITermTransactionTax both read their Amount through it.
 */
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Data.Transactions
{
    public enum TrnTaxCalculationBasis : byte
	{	
		[Display(ResourceType = typeof(SR), Name = "Amount")]
		Amount = 0,

		[Display(ResourceType = typeof(SR), Name = "PercentOfInitialPrincipal")]
		PercentOfInitialPrincipal,

		[Display(ResourceType = typeof(SR), Name = "PercentOfOutstandingPrincipal")]
		PercentOfOutstandingPrincipal,

		[Display(ResourceType = typeof(SR), Name = "PercentOfInterests")]
		PercentOfInterests,

		[Display(ResourceType = typeof(SR), Name = "PercentOfAmortization")]
		PercentOfAmortization,

		[Display(ResourceType = typeof(SR), Name = "PercentOfAnnuity")]
		PercentOfAnnuity
	}
}

/*
 * Chooses how a penalty amount is read: as a plain amount, a percent of the redemption or a
 * percent of the initial principal, stored as bytes 0 to 2.
 */
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Data.Transactions
{
    public enum RedemptionCalculationBasis : byte
	{	
		[Display(ResourceType = typeof(SR), Name = "Amount")]
		Amount = 0,

		[Display(ResourceType = typeof(SR), Name = "PercentOfRedemption")]
		PercentOfRedemption,

		[Display(ResourceType = typeof(SR), Name = "PercentOfInitialPrincipal")]
		PercentOfInitialPrincipal
	}
}

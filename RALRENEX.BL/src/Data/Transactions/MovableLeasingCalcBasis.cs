/*
 * Chooses whether a movable leasing value is a plain amount (0) or a percent of the transaction
 * amount (1).
 */
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Data.Transactions
{
	public enum MovableLeasingCalcBasis : byte
	{	
		[Display(ResourceType = typeof(SR), Name = "Amount")]
		Amount = 0,

		[Display(ResourceType = typeof(SR), Name = "PercentOfTrnAmount")]
		PercentOfTrnAmount
	}
}

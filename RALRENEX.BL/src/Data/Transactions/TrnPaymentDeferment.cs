/*
 * Chooses how a payment date is shifted: not at all, to the previous date, to the next, or to the
 * next within the current month, stored as bytes 0 to 3.
 */
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Data.Transactions
{
    public enum TrnPaymentDeferment : byte
	{
		[Display(ResourceType = typeof(SR), Name = "None")]
		None = 0,

		[Display(ResourceType = typeof(SR), Name = "Previous")]
		Previous,

		[Display(ResourceType = typeof(SR), Name = "Next")]
		Next,

		[Display(ResourceType = typeof(SR), Name = "NextCurrentMonth")]
		NextCurrentMonth
	}
}

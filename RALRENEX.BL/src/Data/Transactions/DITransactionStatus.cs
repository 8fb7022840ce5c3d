/*
 * Marks a transaction as open (0) or settled (1), each shown with a localized label.
 */
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Data.Transactions
{
	public enum DITransactionStatus : byte
	{
		[Display(ResourceType = typeof(SR), Name = "ShortTermTrn_Open")]
		Open = 0,

		[Display(ResourceType = typeof(SR), Name = "ShortTermTrn_Settle")]
		Settle
	}
}

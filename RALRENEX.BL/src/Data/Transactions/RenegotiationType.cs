/*
 * Lists the kinds of renegotiation, from none (0) through change on date, early redemption, carry
 * forward and change of participants, to change of currency (5). The business logic receives it
 * when preparing a renegotiated copy and when deciding whether a schedule item needs changes.
 */
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Data.Transactions
{
    public enum RenegotiationType : byte
	{	
		[Display(ResourceType = typeof(SR), Name = "None")]
		None = 0 ,

		[Display(ResourceType = typeof(SR), Name = "ChangeOnDate")]
		ChangeOnDate ,

		[Display(ResourceType = typeof(SR), Name = "EarlyRedemption")]
		EarlyRedemption ,

		[Display(ResourceType = typeof(SR), Name = "CarryForward")]
		CarryForward ,

		[Display(ResourceType = typeof(SR), Name = "ChangeParticipants")]
		ChangeParticipants ,

		[Display(ResourceType = typeof(SR), Name = "ChangeCurrency")]
		ChangeCurrency
	}
}

/*
 * Selects what the credit line report totals by: company, counterparty or transaction code, stored
 * as bytes 0 to 2.
 */
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Data.Portlets.CreditLineReport
{
    public enum TotalizationType : byte
	{	
		[Display(ResourceType = typeof(SR), Name = "Companies")]
		Company = 0 ,

		[Display(ResourceType = typeof(SR), Name = "ConterParties")]
		Counterparty,

		[Display(ResourceType = typeof(SR), Name = "TransactionsTypes")]
		TRXcodes
	}
}

/*
 * Selects the grouping of the net treasury report: by account, company or bank, stored as ints 0,
 * 1 and 2.
 */
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Data.Portlets.NetTreasury
{
    public enum TotalizationBy : int
	{	
		[Display(ResourceType = typeof(SR), Name = "Account")]
		Account = 0 ,

		[Display(ResourceType = typeof(SR), Name = "Company")]
		Company,

		[Display(ResourceType = typeof(SR), Name = "Bank")]
		Bank
	}
}

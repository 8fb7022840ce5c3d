/*
 * Chooses whether the credit line report shows one global figure (0) or one per currency (1).
 */
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Data.Portlets.CreditLineReport
{
    public enum CreditLinePortletViewType : byte
	{	
		[Display(ResourceType = typeof(SR), Name = "Global")]
		Global = 0 ,

		[Display(ResourceType = typeof(SR), Name = "GlobalPerCurrency")]
		GlobalPerCurrency

	}
}

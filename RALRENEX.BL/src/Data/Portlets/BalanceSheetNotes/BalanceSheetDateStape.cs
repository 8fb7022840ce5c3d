/*
 * Lists the period lengths a balance sheet notes view can step by, from day to year, each with a
 * localized display name. Values run from 0 to 7 in declared order, so stored ints depend on that
 * order.
 */
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Data.Portlets.BalanceSheetNotes
{
    public enum BalanceSheetDateStape : int
	{	
		[Display(ResourceType = typeof(SR), Name = "Day")]
		Day = 0 ,

		[Display(ResourceType = typeof(SR), Name = "Week")]
		Week,

		[Display(ResourceType = typeof(SR), Name = "Decade")]
		Decade,

		[Display(ResourceType = typeof(SR), Name = "Fortnight")]
		Fortnight,

		[Display(ResourceType = typeof(SR), Name = "Month")]
		Month,

		[Display(ResourceType = typeof(SR), Name = "Quarter")]
		Quarter,

		[Display(ResourceType = typeof(SR), Name = "Semester")]
		Semester,

		[Display(ResourceType = typeof(SR), Name = "Year")]
		Year
	}
}

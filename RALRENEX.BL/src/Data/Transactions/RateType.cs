/*
 * Marks an interest rate as fixed (0) or variable (1), with localized names.
 */
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Data.Transactions
{
	public enum RateType : byte
	{
		[Display(ResourceType = typeof(SR), Name = "Fixed")]
		Fixed = 0,

		[Display(ResourceType = typeof(SR), Name = "Variable")]
		Variable
	}
}

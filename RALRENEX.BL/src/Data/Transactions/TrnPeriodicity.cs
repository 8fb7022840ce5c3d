/*
 * Sets how often a transaction pays: monthly, quarterly, every six months, yearly, or once as a
 * bullet. Values are stored as bytes 0 to 4, so member order matters.
 */
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Data.Transactions
{
	public enum TrnPeriodicity : byte
	{
		[Display(ResourceType = typeof(SR), Name = "Month")]
		Month = 0,

		[Display(ResourceType = typeof(SR), Name = "Quarter")]
		Quarter,

		[Display(ResourceType = typeof(SR), Name = "SixMonths")]
		SixMonths,

		[Display(ResourceType = typeof(SR), Name = "Year")]
		Year,

		[Display(ResourceType = typeof(SR), Name = "Bullet")]
		Bullet
	}
}

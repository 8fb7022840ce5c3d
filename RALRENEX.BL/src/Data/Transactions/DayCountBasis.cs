/*
 * Names the day-count conventions that CalcInterest takes as calcBasis: 30/360, 30/365, exact/360,
 * exact/365 and exact/exact. Each pairs a way of counting days with an assumed year length, and
 * they are stored as bytes 0 to 4.
 */
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace RALRENEX.BL.Data.Transactions
{
    public enum DayCountBasis : byte
    {
		[Display(ResourceType = typeof(SR), Name = "DayCountBasis_30_360")]
		Days30_360 = 0,

		[Display(ResourceType = typeof(SR), Name = "DayCountBasis_30_365")]
		Days30_365,

		[Display(ResourceType = typeof(SR), Name = "DayCountBasis_Exact_360")]
		Exact_360,

		[Display(ResourceType = typeof(SR), Name = "DayCountBasis_Exact_365")]
		Exact_365,

		[Display(ResourceType = typeof(SR), Name = "DayCountBasis_Exact_Exact")]
		Exact_Exact
	}
}

/*
 * Defines byte enums for transaction direction, year or month basis, and rate direction, each with
 * a class id and localized names.
 */
using System.ComponentModel.DataAnnotations;
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
    [ClassId("0FEF5F57-E240-41BD-9E9C-B8EDD89E8270")]
	[DirectionEnum]
	public enum TrxDirection : byte
	{
		[Display(Name = "Credit", ResourceType = typeof(SR))]
		Credit = 0,
		[Display(Name = "Debit", ResourceType = typeof(SR))]
		Debit,
		[Display(Name = "Undefined", ResourceType = typeof(SR))]
		Undefined
	}

	[ClassId("B5AE756C-67DC-4333-9C72-8C719EFBE9F6")]
	public enum Basis: byte
    {
	    [Display(Name = "YearBasis", ResourceType = typeof(SR))]
	    Year = 0,
	    [Display(Name = "MonthBasis", ResourceType = typeof(SR))]
	    Month = 1
    }

	[ClassId("99090CED-5BDA-4FFA-B9D1-29C77B8D9D36")]
	public enum RateDirection : byte
    {
	    /// <summary>
	    /// Credit is displayed with the Ask resource name and Debit with Bid, so the member names
	    /// differ from the labels users see.
	    /// </summary>
	    [Display(Name = "Ask", ResourceType = typeof(SR))]
        Credit = 0,
		[Display(Name = "Bid", ResourceType = typeof(SR))]
        Debit = 1
    }
}

/*
 * Bit-flag set of aggregate functions stored as a short, whose display names come from the SR
 * resources keyed by each member's name.
 */
using System.ComponentModel.DataAnnotations;

namespace MiroLin.BL
{
	[System.Flags]
	public enum AggregateFunction : short
	{
		/// <summary>
		/// Every other member is a distinct power of two, so they combine: Count | Sum is 34, and
		/// HasFlag(None) is true for any value.
		/// </summary>
		None = 0,
		[Display(ResourceType = typeof(SR), Name = nameof(Average))]
		Average = 1,
		[Display(ResourceType = typeof(SR), Name = nameof(Count))]
		Count = 2,
		[Display(ResourceType = typeof(SR), Name = nameof(CountDistinct))]
		CountDistinct = 4,
		[Display(ResourceType = typeof(SR), Name = nameof(Max))]
		Max = 8,
		[Display(ResourceType = typeof(SR), Name = nameof(Min))]
		Min = 16,
		[Display(ResourceType = typeof(SR), Name = nameof(Sum))]
		Sum = 32,
		[Display(ResourceType = typeof(SR), Name = nameof(Percentage))]
		Percentage = 64,
		[Display(ResourceType = typeof(SR), Name = nameof(RowPercentage))]
		RowPercentage = 128,
		[Display(ResourceType = typeof(SR), Name = nameof(ColumnPercentage))]
		ColumnPercentage = 256,
		[Display(ResourceType = typeof(SR), Name = nameof(All))]
		All = 512,
		[Display(ResourceType = typeof(SR), Name = nameof(Slave))]
		Slave = 1024
	}
}

/*
 * Eight usage bit flags fill the whole byte, and there is no zero None member.
 */
using System;

namespace MiroLin.BL.EntityConfiguration
{
	[Flags]
	public enum EntityTreeUsageCategory : byte
	{
		View = 1 << 0,
		Condition = 1 << 1,
		Detail = 1 << 2,
		Filter = 1 << 3,
		Grouping = 1 << 4,
		Sorting = 1 << 5,
		Structure = 1 << 6,
		ImportExcel = 1 << 7
	}
}

/*
 * Bit flags for back-reference tree parts; All is 255 >> 4 = 15, which is exactly the four defined
 * bits.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace MiroLin.BL.EntityConfiguration
{
	[Flags]
	public enum BackReferenceTree : byte
	{
		None = 0,

		Column = 1 << 0,
		Detail = 1 << 1,
		Grouping = 1 << 2,
		Filter = 1 << 3,

		All = byte.MaxValue >> 4
	}
}

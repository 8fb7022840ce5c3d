/*
 * Bit flags for tree root categories; All is 255, which also sets the eighth bit that has no
 * member.
 */
using System;

namespace MiroLin.BL.EntityConfiguration
{
	[Flags]
	public enum EntityTreeRootCategory : byte
	{
		Default = 1 << 0,
		Layout = 1 << 1,

		Export = 1 << 2,
		Import = 1 << 3,
		ImportWithLookups = 1 << 4,

		QueryTree = 1 << 5,
		EntityLoad = 1 << 6,
		All = byte.MaxValue
	}
}

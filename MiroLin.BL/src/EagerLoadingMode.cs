/*
 * Flags for what loads with an entity; None is bit 1, so zero isn't None.
 */
using Castle.MicroKernel.Facilities;
using System;
using static MiroLin.BL.Extensions.ReflectionHelper;

namespace MiroLin.BL
{
	[Flags]
	public enum EagerLoadingMode : byte
	{
		None = 0b0000_0001,
		CascadeDetails = 0b0000_0010,
		FirstLevelRelations = 0b0000_0100,
		LazyExtendersAndUdfs = 0b0000_1000,
	}
}

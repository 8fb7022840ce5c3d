/*
 * Options for dirty checking of collections and components, and the change state of an item.
 */
using System;
using System.Collections.Concurrent;
using NHibernate.Persister.Entity;
using NHibernate.Type;
using MiroLin.BL.Extensions;
using NHibernate;
using static MiroLin.BL.Extensions.ReflectionHelper;
using MiroLin.Tools;

namespace MiroLin.BL
{
	[Flags]
	public enum DirtyAnalysisMode
	{
		/// <summary>
		/// Zero, so HasFlag(ColSimple) is true for every value.
		/// </summary>
		ColSimple = 0,
		Collections = 1,
		ColElementsState = 2,
		CmpIgnore = 4,
		CmpSimple = 8,
		CmpDeep = 16
	}

	public enum DirtyState : byte
	{
		None,
		Inserted,
		Modified,
		Deleted
	}
}

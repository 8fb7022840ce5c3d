/*
 * Picks the item flagged Main from a sequence, optionally after filtering it with a predicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiroLin.BL
{
	public static class CanBeMainEntExt
	{
		public static T GetMain<T>(this IEnumerable<T> items) where T : ICanBeMain
		{
			// Yields default when the sequence is empty or has no Main item; with several, the
			// first wins.
			return items.FirstOrDefault(x => x.Main);
		}

		public static T GetMain<T>(this IEnumerable<T> items, Func<T, bool> predicate) where T : ICanBeMain
		{
			return items.Where(predicate).GetMain();
		}
	}
}

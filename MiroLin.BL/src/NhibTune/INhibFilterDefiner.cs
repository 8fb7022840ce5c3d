/*
 * Supplies NHibernate filter definitions.
 */
using System.Collections.Generic;
using NHibernate.Engine;

namespace MiroLin.BL.NhibTune
{
	public interface INhibFilterDefiner
	{
		IEnumerable<FilterDefinition> GetFilters();
	}
}

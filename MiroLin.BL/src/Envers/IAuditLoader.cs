/*
 * Builds a query string that restores the given ids as of an audit revision number.
 */
using System.Collections.Generic;

namespace MiroLin.BL.Envers
{
	public interface IAuditLoader<TId>
		where TId : System.IEquatable<TId>
	{
		string GetRestoreQuery(long revisionNo, IReadOnlyCollection<TId> filteredIds);
	}
}

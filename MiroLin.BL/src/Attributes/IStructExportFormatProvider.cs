/*
 * Supplies a read-only sequence of format name strings through the Formats property.
 */
using System.Collections.Generic;
using MiroLin.BL.EntityConfiguration.Attributes;

namespace MiroLin.BL.Attributes
{
	public interface IStructExportFormatProvider
	{
		IEnumerable<string> Formats { get; }
	}
}

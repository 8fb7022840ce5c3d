/*
 * Yields property metadata for a source entity, given the selected format name and a decimal-count
 * setting passed as a byte.
 */
using System.Collections.Generic;
using MiroLin.BL.EntityConfiguration.Attributes;

namespace MiroLin.BL.Attributes
{
	public interface IStructExportMetadataProvider
	{
		IEnumerable<PropertyMetadata> GetMetadata(object sourceEntity, string formatSelected,
			byte structDecimalNumbers);
	}
}

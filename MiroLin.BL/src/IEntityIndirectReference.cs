using System;

namespace MiroLin.BL
{
	/// <summary>
	/// Interface for entity type and id reference
	/// </summary>
	public interface IEntityIndirectReference
	{
		/// <summary>
		/// Identifies the entity type by its ClassId GUID and the record by its id as a string.
		/// </summary>
		Guid ClassId { get; set; }
		string EntityId { get; set; }
	}
}

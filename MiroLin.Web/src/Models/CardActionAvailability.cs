using System;

namespace MiroLin.Web.Models
{
	[Flags]
	public enum CardActionAvailability
	{
		None = 0,
		InCreationMode = 1 << 0,
		InReadOnlyMode = 1 << 1,
		InEditMode = 1 << 2,

		// INFO: Not applicable when looking for active actions
		Custom = 1 << 3,

		/// <summary>
		/// Always combines all four bits (15), including Custom.
		/// </summary>
		Always = InCreationMode | InReadOnlyMode | InEditMode | Custom
	}
}

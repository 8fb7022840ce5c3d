/*
 * Lists import actions, each labelled through a resource key in Display.
 */
using System.ComponentModel.DataAnnotations;
using MiroLin.BL.Localization;

namespace MiroLin.BL
{
	public enum ImportActionEnum
	{
		/// <summary>
		/// None is -1, so a field left at its default value 0 reads as Replace, not None.
		/// </summary>
		[Display(Name = "ImportActionNone", ResourceType = typeof(SR))]
		None = -1,
		[Display(Name = "ImportActionReplace", ResourceType = typeof(SR))]
		Replace = 0,
		[Display(Name = "ImportActionMerge", ResourceType = typeof(SR))]
		Merge = 1,
		[Display(Name = "ImportActionNew", ResourceType = typeof(SR))]
		New = 2,
		[Display(Name = "ImportActionIgnore", ResourceType = typeof(SR))]
		Ignore = 3,
		[Display(Name = "ImportActionUnknown", ResourceType = typeof(SR))]
		Unknown = 4
	}
}

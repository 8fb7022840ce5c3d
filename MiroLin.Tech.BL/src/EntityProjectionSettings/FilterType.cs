/*
 * Byte-backed kinds of filter; Filter is 0 and so the default value.
 */
namespace MiroLin.Tech.BL.EntityProjectionSettings;

public enum FilterType : byte
{
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.Filter, ResourceType = typeof(SR))]
	Filter = 0,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.FilterTypeCondition, ResourceType = typeof(SR))]
	Condition = 1,
	/// <summary>
	/// Unlike the other two members, QuickFilter has no Display attribute and so no name from SR.
	/// </summary>
	QuickFilter = 2
}

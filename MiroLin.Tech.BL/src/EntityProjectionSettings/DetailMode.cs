/*
 * Layout choices for detail sections, backed by int rather than byte like the neighbouring enums,
 * each with a display name from SR.
 */
namespace MiroLin.Tech.BL.EntityProjectionSettings;

public enum DetailMode
{
	/// <summary>
	/// Tabbed is 0 and so the value of an uninitialized field.
	/// </summary>
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.DetailMode_Tabbed, ResourceType = typeof(SR))]
	Tabbed = 0,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.DetailMode_OneAfterAnother, ResourceType = typeof(SR))]
	OneAfterAnother = 1,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.DetailMode_Advanced, ResourceType = typeof(SR))]
	Advanced = 2
}

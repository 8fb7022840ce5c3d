namespace MiroLin.Tech.BL.EntityProjectionSettings;

/// <summary>
/// NotSet = 0 is the default of an unassigned field, so a new setting starts with no default-view
/// scope.
/// </summary>
public enum DefaultViewType : byte
{
	[System.ComponentModel.DataAnnotations.Display(Name = SR.SRDS.NotSet, ResourceType = typeof(Tech.SR))]
	NotSet = 0,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.SRDS.DefaultPublic, ResourceType = typeof(Tech.SR))]
	Public = 1,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.SRDS.DefaultGroup, ResourceType = typeof(Tech.SR))]
	Group = 2,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.SRDS.DefaultPrivate, ResourceType = typeof(Tech.SR))]
	Private = 3,
	/// <summary>
	/// Specified is the only scope above the three default levels Public, Group and Private.
	/// </summary>
	[System.ComponentModel.DataAnnotations.Display(Name = SR.SRDS.Specified, ResourceType = typeof(Tech.SR))]
	Specified = 4
}

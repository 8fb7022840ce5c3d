namespace MiroLin.Tech.BL.EntityProjectionSettings;

/// <summary>
/// Filter = 0 is the default, so a filter setting is a plain filter unless marked Condition.
/// </summary>
public enum FilterType : byte
{
	[System.ComponentModel.DataAnnotations.Display(Name = SR.SRDS.Filter, ResourceType = typeof(Tech.SR))]
	Filter = 0,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.SRDS.FilterTypeCondition, ResourceType = typeof(Tech.SR))]
	Condition = 1
}

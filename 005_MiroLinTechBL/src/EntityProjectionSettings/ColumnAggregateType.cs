namespace MiroLin.Tech.BL.EntityProjectionSettings;

/// <summary>
/// Flags enum: Total and Grouping can be combined, e.g. 3 means both.
/// </summary>
[System.Flags]
public enum ColumnAggregateType : byte
{
	[System.ComponentModel.DataAnnotations.Display(Name = SR.SRDS.Total, ResourceType = typeof(Tech.SR))]
	Total = 1,
	/// <summary>
	/// Display name here is a literal, unlike the other members, which take a resource key.
	/// </summary>
	[System.ComponentModel.DataAnnotations.Display(Name = "Grouping", ResourceType = typeof(Tech.SR))]
	Grouping = 2
}

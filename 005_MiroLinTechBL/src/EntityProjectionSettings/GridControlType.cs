namespace MiroLin.Tech.BL.EntityProjectionSettings;

/// <summary>
/// Grid = 0 is the default control type; PivotGrid must be chosen explicitly.
/// </summary>
public enum GridControlType : byte
{
	[System.ComponentModel.DataAnnotations.Display(Name = SR.SRDS.Grid, ResourceType = typeof(Tech.SR))]
	Grid = 0,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.SRDS.PivotGrid, ResourceType = typeof(Tech.SR))]
	PivotGrid = 1
}

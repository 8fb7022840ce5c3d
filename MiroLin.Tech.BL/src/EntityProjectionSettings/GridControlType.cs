/*
 * Byte-backed choice between a plain grid (0, the default) and a pivot grid (1), each named from
 * SR.
 */
namespace MiroLin.Tech.BL.EntityProjectionSettings;

public enum GridControlType : byte
{
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.Grid, ResourceType = typeof(SR))]
	Grid = 0,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.PivotGrid, ResourceType = typeof(SR))]
	PivotGrid = 1
}

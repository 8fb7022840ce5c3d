/*
 * Byte-backed flags for a column's aggregate kind; Total (1) and Grouping (2) can be set together
 * as 3.
 */
namespace MiroLin.Tech.BL.EntityProjectionSettings;

[System.Flags]
public enum ColumnAggregateType : byte
{
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.Total, ResourceType = typeof(SR))]
	Total = 1,
	[System.ComponentModel.DataAnnotations.Display(Name = "Grouping", ResourceType = typeof(SR))]
	Grouping = 2
}

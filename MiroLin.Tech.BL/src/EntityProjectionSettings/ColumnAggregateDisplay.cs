/*
 * Flags saying where a column's aggregate is displayed; each member is its own bit, so values
 * combine, e.g. Footer | GroupHeader is 5.
 */
namespace MiroLin.Tech.BL.EntityProjectionSettings;

[System.Flags]
public enum ColumnAggregateDisplay : byte
{
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.Footer, ResourceType = typeof(SR))]
	Footer = 1,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.Header, ResourceType = typeof(SR))]
	Header = 2,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.GroupHeader, ResourceType = typeof(SR))]
	GroupHeader = 4
}

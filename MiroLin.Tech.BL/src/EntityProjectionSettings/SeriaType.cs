/*
 * Lists the chart series kinds as one-byte values, each with a localized display name looked up in
 * SR by resource key.
 */
namespace MiroLin.Tech.BL.EntityProjectionSettings;

/// <summary>
/// Stored as a byte; explicit values 0 to 16 must not be renumbered, as saved chart settings hold
/// these numbers.
/// </summary>
public enum SeriaType : byte
{
	/// <summary>
	/// Line = 0 is what an unset series field reads as, so a series is drawn as a line unless
	/// another kind is set.
	/// </summary>
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.Line, ResourceType = typeof(SR))]
	Line = 0,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.Column, ResourceType = typeof(SR))]
	Column = 1,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.Bar, ResourceType = typeof(SR))]
	Bar = 2,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.Scatter, ResourceType = typeof(SR))]
	Scatter = 3,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.Area, ResourceType = typeof(SR))]
	Area = 4,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.Donut, ResourceType = typeof(SR))]
	Donut = 5,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.Funnel, ResourceType = typeof(SR))]
	Funnel = 6,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.Pie, ResourceType = typeof(SR))]
	Pie = 7,
	/// <summary>
	/// Radar kinds take 8 to 10 and polar kinds take 13 to 15, with the waterfall kinds at 11 and
	/// 12 between them, so a numeric range check cannot select one family.
	/// </summary>
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.RadarLine, ResourceType = typeof(SR))]
	RadarLine = 8,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.RadarArea, ResourceType = typeof(SR))]
	RadarArea = 9,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.RadarColumn, ResourceType = typeof(SR))]
	RadarColumn = 10,
	/// <summary>
	/// Waterfall and WaterfallHorizontal are separate values, so orientation is part of the kind
	/// and not a separate setting.
	/// </summary>
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.Waterfall, ResourceType = typeof(SR))]
	Waterfall = 11,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.WaterfallHorizontal, ResourceType = typeof(SR))]
	WaterfallHorizontal = 12,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.PolarLine, ResourceType = typeof(SR))]
	PolarLine = 13,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.PolarArea, ResourceType = typeof(SR))]
	PolarArea = 14,
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.PolarScatter, ResourceType = typeof(SR))]
	PolarScatter = 15,
	/// <summary>
	/// ScatterLine = 16 is the highest value, so a new kind takes 17, well within the byte range of
	/// 0 to 255.
	/// </summary>
	[System.ComponentModel.DataAnnotations.Display(Name = SR.Keys_SR.ScatterLine, ResourceType = typeof(SR))]
	ScatterLine = 16
}

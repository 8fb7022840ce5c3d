/*
 * Twelve KPI colors numbered 0 to 11 without gaps, each with a Display attribute naming a resource
 * key in SR, from which DataAnnotations reads the localized label. White is 0, so it is the
 * default value of an unset field.
 */
namespace ALRIMEX.Web.Main.Controllers.Widgets
{
	using System.ComponentModel.DataAnnotations;

	public enum KpiColor
	{
		[Display(Name = "ColorWhite", ResourceType = typeof(SR))]
		White = 0,

		[Display(Name = "ColorGreen", ResourceType = typeof(SR))]
		Green = 1,

		[Display(Name = "ColorBGreen", ResourceType = typeof(SR))]
		BGreen = 2,

		[Display(Name = "ColorPurple", ResourceType = typeof(SR))]
		Purple = 3,

		[Display(Name = "ColorBlue", ResourceType = typeof(SR))]
		Blue = 4,

		[Display(Name = "ColorDBlue", ResourceType = typeof(SR))]
		DBlue = 5,

		[Display(Name = "ColorOrange", ResourceType = typeof(SR))]
		Orange = 6,

		[Display(Name = "ColorRed", ResourceType = typeof(SR))]
		Red = 7,

		[Display(Name = "ColorDGray", ResourceType = typeof(SR))]
		DGray = 8,

		[Display(Name = "ColorMGray", ResourceType = typeof(SR))]
		MGray = 9,

		[Display(Name = "ColorLGray", ResourceType = typeof(SR))]
		LGray = 10,

		[Display(Name = "ColorBlack", ResourceType = typeof(SR))]
		Black = 11
	}
}

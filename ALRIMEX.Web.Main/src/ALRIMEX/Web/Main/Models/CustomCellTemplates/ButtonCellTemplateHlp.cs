/*
 * Holds the button cell template code as a compile-time constant.
 */
namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
	internal static class ButtonCellTemplateHlp
	{
		public const string CODE = "cellAction";
	}
}

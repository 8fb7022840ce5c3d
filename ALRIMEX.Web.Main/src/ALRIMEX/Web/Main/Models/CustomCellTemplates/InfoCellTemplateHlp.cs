/*
 * Holds the info cell template code as a compile-time constant.
 */
namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
	internal static class InfoCellTemplateHlp
	{
		public const string CODE = "info";
	}
}

/*
 * Holds the static cell template code as a compile-time constant.
 */
namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
	internal static class StaticCellTemplateHlp
	{
		public const string CODE = "static";
	}
}

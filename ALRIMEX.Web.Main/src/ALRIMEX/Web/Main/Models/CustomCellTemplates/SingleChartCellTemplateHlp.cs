/*
 * Holds the single-chart cell template code as a compile-time constant.
 */
namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
	internal static class SingleChartCellTemplateHlp
	{
		public const string CODE = "singleChart";
	}
}

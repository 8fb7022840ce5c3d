/*
 * Holds the multi-chart cell template code as a compile-time constant.
 */
namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
	internal static class MultiChartCellTemplateHlp
	{
		public const string CODE = "multipleChart";
	}
}

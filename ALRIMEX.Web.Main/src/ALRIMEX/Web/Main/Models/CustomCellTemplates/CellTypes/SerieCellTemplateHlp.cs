/*
 * Holds the Serie cell template code as a compile-time constant.
 */
namespace ALRIMEX.Web.Main.Models.CustomCellTemplates.CellTypes
{
	internal static class SerieCellTemplateHlp
	{
		public const string CODE = "serie";
	}
}

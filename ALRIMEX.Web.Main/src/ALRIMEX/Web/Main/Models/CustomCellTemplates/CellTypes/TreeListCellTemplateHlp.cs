/*
 * Holds the tree list cell template code as a compile-time constant.
 */
namespace ALRIMEX.Web.Main.Models.CustomCellTemplates.CellTypes
{
	internal static class TreeListCellTemplateHlp
	{
		public const string CODE = "field";
	}
}

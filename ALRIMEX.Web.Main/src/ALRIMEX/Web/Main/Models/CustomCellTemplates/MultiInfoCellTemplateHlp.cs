/*
 * Holds the multi-info cell template code as a compile-time constant.
 */
namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
	internal static class MultiInfoCellTemplateHlp
	{
		public const string CODE = "multipleInfo";
	}
}

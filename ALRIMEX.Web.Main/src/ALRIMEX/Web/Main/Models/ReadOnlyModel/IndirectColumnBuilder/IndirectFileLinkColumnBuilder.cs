/*
 * Column builder for entity file links, shown with a link icon.
 */
using MiroLin.Tech.BL.ExportImport;

namespace ALRIMEX.Web.Main.Models.ReadOnlyModel.IndirectColumnBuilder
{
	public class IndirectFileLinkColumnBuilder : BaseIndirectColumnBuilder<EntityFileLink>
	{
		public IndirectFileLinkColumnBuilder() : base("glyphicon-link")
		{
		}
	}
}

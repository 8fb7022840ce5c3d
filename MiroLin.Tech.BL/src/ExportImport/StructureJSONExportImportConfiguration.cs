/*
 * Configures JSON export and import of Structure entities by marking both directions available
 * when Init runs.
 */
using MiroLin.Tech.BL.ExportImport.JSON;

namespace MiroLin.Tech.BL.ExportImport
{
	public class StructureJSONExportImportConfiguration : JSONExportImportConfiguration<Structure>
	{
		public override void Init()
		{
			SetExportAvailability(JSONExportImportAvailability.Available);
			SetImportAvailability(JSONExportImportAvailability.Available);
		}
	}
}

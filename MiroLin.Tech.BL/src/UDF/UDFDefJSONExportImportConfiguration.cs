/*
 * Enables both JSON export and JSON import for UDF definitions by setting each availability to
 * Available in Init.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.ExportImport.JSON;

namespace MiroLin.Tech.BL.UDF
{ 
  public class UDFDefJSONExportImportConfiguration : JSONExportImportConfiguration<UDFDef> {
    
    public override void Init() {
      SetExportAvailability(JSONExportImportAvailability.Available);
      SetImportAvailability(JSONExportImportAvailability.Available);
    }
  }
}

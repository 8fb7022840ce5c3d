/*
 * Turns on both JSON export and JSON import for user profiles; Init sets each availability to
 * Available through the base configuration's setters.
 */
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Administration.Web.Controllers
{
    public class UserProfileJSONExportImportConfiguration : JSONExportImportConfiguration<UserProfile>
    {
        public override void Init()
        {
            SetExportAvailability(JSONExportImportAvailability.Available);
            SetImportAvailability(JSONExportImportAvailability.Available);
        }
    }
}

/*
 * Configures JSON exchange for cash pooling terms. Init marks export and import as available in
 * both directions, and no other settings are made here.
 */
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.BL.Security;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;

using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;

using Newtonsoft.Json;

using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tools;

using BRADEREX.Cash.BL.Setup;


namespace BRADEREX.Cash.BL.Setup
{
    public class AutomaticCashPoolingTermJSONExportImportConfiguration
        : JSONExportImportConfiguration<AutomaticCashPoolingTerm>
    {
        #region Public methods
        public override void Init()
        { 
            SetExportAvailability(JSONExportImportAvailability.Available);
            SetImportAvailability(JSONExportImportAvailability.Available);
        }
        #endregion Public methods
    }

}

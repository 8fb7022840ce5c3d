using MiroLin.Tech.BL.ExportImport.JSON;


namespace BRADEREX.Reconciliation.BL.Setup
{
    /// <summary>
    /// Конфигуратор для Экспорта/Импорта 
    /// Правил Сопоставлений из/в JSON-файла
    /// </summary>
    public class RcnRuleJSONExportImportConfiguration : JSONExportImportConfiguration<RcnRule>
    {
        /// <summary>
        /// Инициализирует
        /// </summary>
        public override void Init()
        {
            // Both directions are enabled, so rules can be moved between databases as JSON.
            SetExportAvailability(JSONExportImportAvailability.Available);
            SetImportAvailability(JSONExportImportAvailability.Available);
        }
    }
}

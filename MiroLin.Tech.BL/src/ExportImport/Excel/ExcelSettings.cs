using System;
using MiroLin.BL.Localization;

namespace MiroLin.Tech.BL.ExportImport.Excel
{
    /// <summary>Options of an Excel export.</summary>
    public class ExcelSettings : IBaseExportSettings<ExcelSettings>
    {
        public string ExcelName { get; set; }
        public string SheetName { get; set; }
        public bool AddTableCaption { get; set; }
        public bool UseIds { get; set; }
        public bool UseComments { get; set; }
        public bool ApplyTableFormating { get; set; }
        public long? TemplateId { get; set; }
        public bool UseTemplate { get; set; }
        /// <summary>The details (property paths) exported on sheets of their own when IncludeDetails is on.</summary>
        public bool IncludeDetails { get; set; }
        public System.Collections.Generic.List<string> DetailsFilter { get; set; } = new System.Collections.Generic.List<string>();

        public ExcelSettings GetDefaultSettings() => new ExcelSettings();

        /// <summary>Defaults for an export of the entity type: the file is named by its caption.</summary>
        public static ExcelSettings GetDefaultSettings(Type entityType) => new ExcelSettings { ExcelName = LocalizationHelper.GetEntityCaption(entityType) };
    }
}

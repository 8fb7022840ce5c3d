using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using ClosedXML.Excel;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.NhibTune;

namespace MiroLin.Tech.BL.ExportImport.Excel
{
    /// <summary>Entities to an Excel workbook (ClosedXML).</summary>
    public static class ExcelImportHelper
    {
        /// <summary>
        /// One sheet of the entities: a header row of the columns' captions (after a caption row with AddTableCaption), then a row per
        /// entity. The columns are the entity's public properties of plain values; a referenced entity shows its code, or its id
        /// with UseIds or without a code. The stream is left at its end.
        /// </summary>
        public static Stream ExportDataToExcel(IEnumerable entities, ExcelSettings settings = null, Type entityType = null)
        {
            var rows = entities.Cast<object>().ToList();
            settings = settings ?? new ExcelSettings();
            entityType = entityType ?? rows.FirstOrDefault()?.GetType().NHibUnProxyType() ?? typeof(object);
            var properties = entityType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && (IsPlain(p.PropertyType) || typeof(IEntity).IsAssignableFrom(p.PropertyType)))
                .ToList();
            var caption = LocalizationHelper.GetEntityCaption(entityType);
            using (var workbook = new XLWorkbook())
            {
                var sheet = workbook.Worksheets.Add(string.IsNullOrEmpty(settings.SheetName) ? SheetName(caption) : settings.SheetName);
                int row = 1;
                if (settings.AddTableCaption)
                    sheet.Cell(row++, 1).Value = caption;
                int headerRow = row;
                for (int col = 0; col < properties.Count; col++)
                    sheet.Cell(row, col + 1).Value = LocalizationHelper.GetColumnCaption(entityType, new PropertyPathInfo(entityType, properties[col].Name), AggregateFunction.None);
                foreach (var entity in rows)
                {
                    row++;
                    for (int col = 0; col < properties.Count; col++)
                        sheet.Cell(row, col + 1).Value = CellValue(properties[col].GetValue(entity), settings.UseIds);
                }
                if (settings.ApplyTableFormating && properties.Count > 0)
                    sheet.Range(headerRow, 1, row, properties.Count).CreateTable();
                sheet.Columns().AdjustToContents();
                var stream = new MemoryStream();
                workbook.SaveAs(stream);
                return stream;
            }
        }

        private static bool IsPlain(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid);
        }

        private static object CellValue(object value, bool useIds)
        {
            switch (value)
            {
                case null: return string.Empty;
                case IEntityWithCode withCode when !useIds: return withCode.Code;
                case IEntity entity: return Convert.ToString(entity.Id, System.Globalization.CultureInfo.InvariantCulture);
                case Enum e: return LocalizationHelper.GetEnumElementCaption(e);
                case Guid or TimeSpan: return value.ToString();
                default: return value;
            }
        }

        /// <summary>Sheet names are at most 31 characters and take none of : \ / ? * [ ].</summary>
        private static string SheetName(string caption)
        {
            var name = new string((caption ?? "Sheet1").Where(c => ":\\/?*[]".IndexOf(c) < 0).ToArray());
            return name.Length == 0 ? "Sheet1" : name.Length > 31 ? name.Substring(0, 31) : name;
        }
    }
}

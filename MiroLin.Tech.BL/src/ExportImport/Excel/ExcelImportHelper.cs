using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Globalization;
using System.Reflection;
using ClosedXML.Excel;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.NhibTune;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.ExportImport.Excel
{
    /// <summary>Entities to an Excel workbook (ClosedXML).</summary>
    public static class ExcelImportHelper
    {
        /// <summary>
        /// One sheet of the entities: a header row of the columns' captions (after a caption row with AddTableCaption), then a row per
        /// entity. The columns are the entity's public properties of plain values (but those kept out of every JSON, [CustomJsonIgnore]); a referenced entity shows its code, or its id
        /// with UseIds or without a code. The stream is left at its end.
        /// </summary>
        public static Stream ExportDataToExcel(IEnumerable entities, ExcelSettings settings = null, Type entityType = null)
        {
            var rows = entities.Cast<object>().ToList();
            settings = settings ?? new ExcelSettings();
            entityType = entityType ?? rows.FirstOrDefault()?.GetType().NHibUnProxyType() ?? typeof(object);
            var properties = entityType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && (IsPlain(p.PropertyType) || typeof(IEntity).IsAssignableFrom(p.PropertyType))
                    && !p.IsDefined(typeof(MiroLin.BL.Serialization.CustomJsonIgnoreAttribute), true))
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

        /// <summary>
        /// A rights viewer's tree on one sheet: a header row (name, summary, then each column as role / policy), then a row per tree row,
        /// its name indented by its depth, with its summary and each column's permission. The stream is left at its end.
        /// </summary>
        public static Stream ExportFunctionalRightsToExcel(IEnumerable<Security.TreeColumn> columns, IEnumerable<Security.TreeRow> rows)
        {
            var cols = columns.ToList();
            using (var workbook = new XLWorkbook())
            {
                var sheet = workbook.Worksheets.Add("Rights");
                sheet.Cell(1, 1).Value = "Name";
                sheet.Cell(1, 2).Value = "Summary";
                for (int col = 0; col < cols.Count; col++)
                    sheet.Cell(1, col + 3).Value = cols[col].RoleName + " / " + cols[col].PolicyName;
                int row = 1;
                foreach (var treeRow in rows)
                {
                    row++;
                    sheet.Cell(row, 1).Value = new string(' ', 2 * treeRow.Depth) + treeRow.Name;
                    sheet.Cell(row, 2).Value = treeRow.SummaryRightStr;
                    for (int col = 0; col < cols.Count; col++)
                        if (treeRow.Cells != null && treeRow.Cells.TryGetValue(cols[col].Name, out var cell))
                            sheet.Cell(row, col + 3).Value = cell.Right?.ToString();
                }
                sheet.Columns().AdjustToContents();
                var stream = new MemoryStream();
                workbook.SaveAs(stream);
                return stream;
            }
        }

        /// <summary>
        /// Imports the workbook fileName (.xlsx, beside the application): each sheet names a mapped entity of the given (else the
        /// inspected) assemblies by its type name or caption, its first row the properties by name or caption, each further row a new
        /// entity; a referenced entity is given by its code (by its id with useIds). Each row is saved on its own; the failed rows are
        /// written with their error to resultFileName (.xlsx, same folder), or stop the import with stopOnError.
        /// </summary>
        public static void ImportDataFromExcel(string fileName, string resultFileName, bool stopOnError, bool useIds, List<Assembly> assemblies = null, string localeForDataInit = "en-US")
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            using (var input = File.OpenRead(Path.Combine(dir, fileName + ".xlsx")))
            using (var result = ImportDataFromExcel(input, stopOnError, useIds, assemblies, fileName))
            using (var output = File.Create(Path.Combine(dir, resultFileName + ".xlsx")))
                result.CopyTo(output);
        }

        /// <summary>Imports a workbook as ImportDataFromExcel does; returns the result workbook (the failed rows), at its start.</summary>
        public static Stream ImportDataFromExcel(Stream workbookStream, bool stopOnError, bool useIds, List<Assembly> assemblies = null, string fileName = "")
        {
            var types = (assemblies ?? Model.GetAssembliesToInspect()).SelectMany(Model.AssemblyTypesToInspect)
                .Where(t => typeof(IEntity).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition).ToList();
            var errors = new List<string[]>();
            using (var workbook = new XLWorkbook(workbookStream))
            {
                foreach (var sheet in workbook.Worksheets)
                {
                    var type = types.FirstOrDefault(t => t.Name == sheet.Name || LocalizationHelper.GetEntityCaption(t) == sheet.Name)
                        ?? throw new BLException($"{fileName}: no entity for the sheet {sheet.Name}");
                    var props = type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite).ToList();
                    var header = sheet.Row(1).CellsUsed().Select(c => (c.Address.ColumnNumber, Prop: props.FirstOrDefault(p => p.Name == c.GetString()
                        || LocalizationHelper.GetColumnCaption(type, new PropertyPathInfo(type, p.Name), AggregateFunction.None) == c.GetString()))).ToList();
                    var repo = RepositoryHelper.GetRepositoryByType(type);
                    foreach (var row in sheet.RowsUsed().Skip(1))
                    {
                        try
                        {
                            var entity = repo.CreateNewTemplate();
                            foreach (var (col, prop) in header.Where(h => h.Prop != null))
                                prop.SetValue(entity, FromCell(row.Cell(col).GetString(), prop.PropertyType, useIds));
                            IocContainer.Get<ISessionHelper>().DoInTransaction(() => repo.Update(entity));
                        }
                        catch (Exception ex) when (!stopOnError)
                        {
                            IocContainer.Get<ISessionHelper>().EndSession();
                            errors.Add(new[] { sheet.Name, row.RowNumber().ToStringInvariant(), ex.GetBaseException().Message });
                        }
                    }
                }
            }
            using (var result = new XLWorkbook())
            {
                var sheet = result.Worksheets.Add("ImportResult");
                for (int i = 0; i < errors.Count; i++)
                    for (int j = 0; j < 3; j++)
                        sheet.Cell(i + 1, j + 1).Value = errors[i][j];
                var stream = new MemoryStream();
                result.SaveAs(stream);
                stream.Position = 0;
                return stream;
            }
        }

        private static object FromCell(string text, Type type, bool useIds)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            var plain = Nullable.GetUnderlyingType(type) ?? type;
            if (typeof(IEntity).IsAssignableFrom(plain))
            {
                var repo = RepositoryHelper.GetRepositoryByType(plain);
                if (useIds || !typeof(IEntityWithCode).IsAssignableFrom(plain))
                    return repo.Get(Convert.ChangeType(text, MappingConvention.GetIdType(plain), CultureInfo.InvariantCulture));
                return repo.Queryable.Cast<IEntityWithCode>().FirstOrDefault(e => e.Code == text) ?? throw new BLException($"{plain.Name} {text} not found");
            }
            if (plain.IsEnum)
                return Enum.Parse(plain, text, true);
            if (plain == typeof(Guid))
                return Guid.Parse(text);
            if (plain == typeof(TimeSpan))
                return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
            return Convert.ChangeType(text, plain, CultureInfo.InvariantCulture);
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

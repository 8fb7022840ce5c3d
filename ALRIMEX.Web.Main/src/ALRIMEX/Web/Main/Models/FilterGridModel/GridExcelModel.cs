/*
 * Builds an Excel workbook from saved grid settings: each GridParameters pairs a view and filter
 * with a loader delegate that fetches the rows, and GridExcelModel writes one sheet per grid, then
 * one sheet per detail. The workbook is built lazily on the first call to GetFile,
 * GetResultedWorksheet or GetExportedFileForPivotTable, and then cached. The first grid's rows are
 * also cached; they fill its sheet and supply the ids passed to each detail factory. The sheet
 * writer and the pivot builder both take their columns from GetColumns, so pivot field indexes
 * line up with sheet columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport.Excel;
using NHibernate.Mapping.ByCode;
using OfficeOpenXml;

namespace ALRIMEX.Web.Main.Models.FilterGridModel
{
    /// <summary>One grid of an Excel export: its view, filter and entity, the loader of its rows and the filter in words.</summary>
    public class GridParameters
    {
        public GridParameters(EntityViewParameters view, EntityFilterParameters filter, Type entityType,
            Func<Type, EntityViewParameters, EntityFilterParameters, IReadOnlyList<object>> dataLoader, string filterDescription)
        {
            View = view;
            Filter = filter;
            EntityType = entityType;
            DataLoader = dataLoader;
            FilterDescription = filterDescription;
        }

        public EntityViewParameters View { get; }
        public EntityFilterParameters Filter { get; }
        public Type EntityType { get; }
        public Func<Type, EntityViewParameters, EntityFilterParameters, IReadOnlyList<object>> DataLoader { get; }
        public string FilterDescription { get; }

        /// <summary>
        /// Each call runs the loader again; GridExcelModel caches the result only for the first
        /// grid.
        /// </summary>
        public IReadOnlyList<object> LoadRows() => DataLoader(EntityType, View, Filter);
    }

    /// <summary>The rows of a detail collection that belong to the exported master rows, written on a sheet of their own.</summary>
    public class DetailGridParameters : GridParameters
    {
        /// <summary>
        /// The filter description is always null here, so a detail sheet never gets a description
        /// line.
        /// </summary>
        public DetailGridParameters(EntityViewParameters view, EntityFilterParameters filter, Type entityType,
            Func<Type, EntityViewParameters, EntityFilterParameters, IReadOnlyList<object>> dataLoader, string caption)
            : base(view, filter, entityType, dataLoader, null)
        {
            Caption = caption;
        }

        public string Caption { get; }
    }

    /// <summary>A detail of the exported view: its collection, the entity of its rows and the saved view and filter it opens with.</summary>
    public class DetailGridModelForExcel
    {
        public DetailGridModelForExcel(EntityViewDetailParameter detail)
        {
            Detail = detail;
            var ppi = detail.GetPropertyPathInfo();
            // A collection detail yields its element type, or its value type for a dictionary; any
            // other property yields its own type.
            EntityType = ppi.PropertyType.DetermineCollectionElementOrDictionaryValueType() ?? ppi.PropertyType;
            // A missing saved layout or filter becomes id 0.
            UrlModel = new DetailGridUrlModel { ViewId = detail.LayoutId ?? 0, FilterId = detail.FilterId ?? 0 };
        }

        public EntityViewDetailParameter Detail { get; }
        public Type EntityType { get; }
        public DetailGridUrlModel UrlModel { get; }
        /// <summary>
        /// An explicit detail header wins over the localized caption of the property path.
        /// </summary>
        public string Caption => Detail.DetailHeader ?? LocalizationHelper.GetPropertyCaption(Detail.GetPropertyPathInfo());

        /// <summary>The detail as the export settings' DetailsFilter names it.</summary>
        public string GetFilterPropertyPath() => Detail.PropertyPath;

        public class DetailGridUrlModel
        {
            public long ViewId { get; set; }
            public long FilterId { get; set; }
        }
    }

    /// <summary>
    /// An Excel workbook of grids: a sheet per grid (caption and filter on top if asked), a row per
    /// entity and a column per visible view column, then a sheet per detail with the details of those
    /// entities.
    /// </summary>
    public class GridExcelModel<TId>
    {
        /// <summary>
        /// The literal "Id", taken from the entity interface, names the id field or property read
        /// from each row.
        /// </summary>
        private const string IdField = nameof(IEntity<long>.Id);
        private readonly IReadOnlyList<GridParameters> _grids;
        /// <summary>
        /// Each factory receives the main rows' ids as strings and returns the detail grid limited
        /// to them.
        /// </summary>
        private readonly IReadOnlyList<Func<List<string>, DetailGridParameters>> _details;
        private readonly string _description;
        private readonly ExcelSettings _settings;
        private readonly Type _entityType;
        /// <summary>
        /// Filled once by MainRows and shared by Build and GridDataIds, so the first grid is loaded
        /// only once.
        /// </summary>
        private IReadOnlyList<object> _mainRows;
        private ExcelPackage _package;

        public GridExcelModel(EntityViewParameters view, EntityFilterParameters filter, string filterDescription,
            Func<Type, EntityViewParameters, EntityFilterParameters, IReadOnlyList<object>> dataLoader, ExcelSettings settings, Type entityType,
            IReadOnlyList<Func<List<string>, DetailGridParameters>> details)
            : this(new List<GridParameters> { new GridParameters(view, filter, entityType, dataLoader, filterDescription) }, filterDescription, settings, entityType)
        {
            // This runs after the chained constructor has set an empty list, so it replaces that
            // list.
            _details = details;
        }

        public GridExcelModel(List<GridParameters> grids, string description, ExcelSettings settings, Type entityType)
        {
            _grids = grids;
            _description = description;
            // A null settings object falls back to defaults, so every later _settings read is safe
            // from null.
            _settings = settings ?? new ExcelSettings();
            _entityType = entityType;
            _details = Array.Empty<Func<List<string>, DetailGridParameters>>();
        }

        /// <summary>Ids of the entities of the (first) grid.</summary>
        public IEnumerable<TId> GridDataIds => MainRows.Select(r => GetValue(r, IdField)).Where(v => v != null)
            .Select(v => (TId)Convert.ChangeType(v, typeof(TId), System.Globalization.CultureInfo.InvariantCulture));

        /// <summary>
        /// Loading happens on the first access, whether that comes from Build or from GridDataIds.
        /// </summary>
        private IReadOnlyList<object> MainRows => _mainRows ?? (_mainRows = _grids[0].LoadRows());

        /// <summary>
        /// The first sheet added in Build belongs to the first grid.
        /// </summary>
        public ExcelWorksheet GetResultedWorksheet() => Package.Workbook.Worksheets.First();

        public byte[] GetFile() => Package.GetAsByteArray();

        /// <summary>The data sheet with a pivot table over it: the view's groupings as rows, its aggregated columns as values.</summary>
        public byte[] GetExportedFileForPivotTable()
        {
            var sheet = GetResultedWorksheet();
            var grid = _grids[0];
            var columns = GetColumns(grid.View);
            // With a caption, rows 1 and 2 hold the entity caption and the description, so the
            // header moves to row 3.
            var headerRow = _settings.AddTableCaption ? 3 : 1;
            // The range keeps at least one row below the header even when there is no data; for
            // example, a header on row 3 with no rows still spans rows 3 to 4.
            var data = sheet.Cells[headerRow, 1, Math.Max(sheet.Dimension.End.Row, headerRow + 1), columns.Count];
            var pivotSheet = Package.Workbook.Worksheets.Add("Pivot");
            var pivot = pivotSheet.PivotTables.Add(pivotSheet.Cells["A1"], data, "Pivot");
            foreach (var grouping in grid.View.Groupings.OrderBy(g => g.Order))
            {
                // Groupings whose column is hidden, and so missing from the sheet, are skipped.
                var index = columns.FindIndex(c => c.GetColumnName() == grouping.GetColumnName());
                if (index >= 0)
                    pivot.RowFields.Add(pivot.Fields[index]);
            }
            // Pivot field i is sheet column i, because both come from the same GetColumns order.
            for (var i = 0; i < columns.Count; i++)
                if (columns[i].Aggregate != AggregateFunction.None)
                    pivot.DataFields.Add(pivot.Fields[i]);
            return Package.GetAsByteArray();
        }

        private ExcelPackage Package => _package ?? (_package = Build());

        private ExcelPackage Build()
        {
            var package = new ExcelPackage();
            for (var i = 0; i < _grids.Count; i++)
            {
                var grid = _grids[i];
                // A lone grid is named by the settings' sheet name, then the Excel name, then the
                // caption of the model's entity; several grids are each named by their own entity
                // caption.
                var name = _grids.Count == 1
                    ? _settings.SheetName ?? _settings.ExcelName ?? LocalizationHelper.GetEntityCaption(_entityType)
                    : LocalizationHelper.GetEntityCaption(grid.EntityType);
                // The first grid reuses the cached rows instead of loading them again.
                var rows = i == 0 ? MainRows : grid.LoadRows();
                // A grid's own filter description takes precedence over the model-wide
                // description.
                WriteSheet(package, name, grid.EntityType, grid.View, rows, _settings.AddTableCaption ? grid.FilterDescription ?? _description : null);
            }

            // The ids are turned into strings with the invariant culture, so numbers have no group
            // separators.
            var ids = MainRows.Select(r => Convert.ToString(GetValue(r, IdField), System.Globalization.CultureInfo.InvariantCulture)).ToList();
            foreach (var detail in _details.Select(d => d(ids)))
                WriteSheet(package, detail.Caption, detail.EntityType, detail.View, detail.LoadRows(), null);
            return package;
        }

        private void WriteSheet(ExcelPackage package, string name, Type entityType, EntityViewParameters view, IReadOnlyList<object> rows, string description)
        {
            var sheet = package.Workbook.Worksheets.Add(UniqueSheetName(package, name));
            var row = 1;
            // Two lines above the header: the entity caption, then the description, which may be
            // null and leave its cell empty.
            if (_settings.AddTableCaption)
            {
                sheet.Cells[row++, 1].Value = LocalizationHelper.GetEntityCaption(entityType);
                sheet.Cells[row++, 1].Value = description;
            }

            var columns = GetColumns(view);
            // Remembered so the table range starts at the header, below any caption lines.
            var headerRow = row;
            for (var c = 0; c < columns.Count; c++)
                sheet.Cells[row, c + 1].Value = LocalizationHelper.GetColumnCaption(entityType, columns[c].GetPropertyPathInfo(), columns[c].Aggregate, columns[c].Caption);

            foreach (var entity in rows)
            {
                row++;
                for (var c = 0; c < columns.Count; c++)
                {
                    var value = GetValue(entity, columns[c].GetColumnName());
                    sheet.Cells[row, c + 1].Value = value;
                    // Only DateTime cells get a format, the current culture's short date pattern;
                    // other values keep Excel's default.
                    if (value is DateTime)
                        sheet.Cells[row, c + 1].Style.Numberformat.Format = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                }
            }

            // As in the pivot range, the table keeps at least one body row; it is skipped when no
            // columns are visible.
            if (_settings.ApplyTableFormating && columns.Count > 0)
                sheet.Tables.Add(sheet.Cells[headerRow, 1, Math.Max(row, headerRow + 1), columns.Count], null);
        }

        /// <summary>The visible columns in display order, with the id first when the ids are exported.</summary>
        private List<EntityViewColumnParameter> GetColumns(EntityViewParameters view)
        {
            // Duplicate column names keep only their lowest-order entry, so a name appears on the
            // sheet once.
            var columns = view.Columns.Where(c => !c.Modifier.HasFlag(ViewColumnModifier.IsHidden)).OrderBy(c => c.Order)
                .GroupBy(c => c.GetColumnName()).Select(g => g.First()).ToList();
            var id = columns.FindIndex(c => c.GetColumnName() == IdField);
            // The id moves to the front only when it is present but not already first; for
            // example, [Name, Date, Id] becomes [Id, Name, Date].
            if (_settings.UseIds && id > 0)
            {
                var idColumn = columns[id];
                columns.RemoveAt(id);
                columns.Insert(0, idColumn);
            }
            return columns;
        }

        private static string UniqueSheetName(ExcelPackage package, string name)
        {
            // Characters that Excel forbids in sheet names are dropped and the name is cut to 28
            // characters, which leaves room for a numeric suffix within Excel's 31-character
            // limit.
            var baseName = new string((name ?? "Sheet").Where(ch => "[]:*?/\\".IndexOf(ch) < 0).Take(28).ToArray());
            var result = baseName;
            // Repeated names get " 2", " 3" and so on, until no existing sheet has that exact
            // name.
            for (var n = 2; package.Workbook.Worksheets.Any(s => s.Name == result); n++)
                result = baseName + " " + n;
            return result;
        }

        private static object GetValue(object row, string name)
        {
            var type = row.GetType();
            // A public field is checked first; if it is missing or holds null, a property of the
            // same name is tried, and null is returned when neither exists.
            return type.GetField(name)?.GetValue(row) ?? type.GetProperty(name)?.GetValue(row);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport.Excel;

namespace ALRIMEX.Web.Main.Models.FilterGridModel
{
    /// <summary>Views and detail grids of an Excel export.</summary>
    public static class ExcelExportHelper
    {
        /// <summary>
        /// The view as the export writes it: all rows, no paging, the columns the settings ask for, and each calculated column
        /// as its configuration's Excel action writes it (e.g. a formatted amount as its amount, currency and direction),
        /// the columns it leaves out (XLExclude) removed.
        /// </summary>
        public static void PrepareMainViewParams(EntityViewParameters view, ExcelSettings settings, ICalcFieldsConfig calcFieldsConfig)
        {
            if (view == null) throw new ArgumentNullException(nameof(view));
            view.PagingDisabled = true;
            view.OnlyTopRecords = false;
            ModifyColumnsBasedOnSettings(view, settings, false);
            foreach (var column in view.Columns.Where(c => c.GetPropertyPathInfo().IsCalculated).ToList())
                calcFieldsConfig?.AllConfigs.FirstOrDefault(k => k?.Column.GetPropertyPathInfo().PropertyPath_AsFieldName == column.GetPropertyPathInfo().PropertyPath_AsFieldName)
                    ?.ExcelAction?.Invoke(calcFieldsConfig, view, column);
            foreach (var column in view.Columns.Where(c => c.XLExclude).ToList())
                view.Columns.Remove(column);
        }

        /// <summary>Adds the id column when the ids are exported (as the first column of a grid's own export).</summary>
        public static void ModifyColumnsBasedOnSettings(EntityViewParameters view, ExcelSettings settings, bool isPartOfMultiGrid)
        {
            if (view == null) throw new ArgumentNullException(nameof(view));
            if (settings?.UseIds != true || view.Columns.Any(c => c.GetColumnName() == nameof(IEntity<long>.Id)))
                return;
            var entityType = view.GetEntityType();
            if (entityType == null)
                return;
            var column = view.AddColumn(new PropertyPathInfo(entityType, nameof(IEntity<long>.Id)));
            if (!isPartOfMultiGrid)
                column.Order = view.Columns.Min(c => c.Order) - 1;
        }

        /// <summary>The details of the view the export can include.</summary>
        public static IReadOnlyList<DetailGridModelForExcel> GetDetailConfigForExcel(EntityViewParameters view) =>
            view.Details.OrderBy(d => d.Order).Select(d => new DetailGridModelForExcel(d)).ToList();

        /// <summary>
        /// For each detail the settings choose, the loader of its rows for the given master ids: the
        /// detail's own view and filter, narrowed to the rows whose owner is one of those masters.
        /// </summary>
        public static IReadOnlyList<Func<List<string>, DetailGridParameters>> GetLinksForDetails(IReadOnlyList<DetailGridModelForExcel> detailsGrids,
            Func<DetailGridModelForExcel, EntityViewParameters> viewFunc, Func<DetailGridModelForExcel, EntityViewParameters, EntityFilterParameters> filterFunc,
            Func<EntityViewParameters, IReadOnlyCollection<AggregateFilterParameters>> aggregateFiltersFunc, ExcelSettings settings)
        {
            return detailsGrids
                .Where(d => settings.DetailsFilter.Contains(d.Detail.PropertyPath))
                .Select(detail => (Func<List<string>, DetailGridParameters>)(ids =>
                {
                    var view = viewFunc(detail);
                    PrepareMainViewParams(view, settings, null);
                    var filter = filterFunc(detail, view);
                    var byOwner = new FilterParameter(new PropertyPathInfo(detail.EntityType, "Owner.Id"))
                    {
                        Operator = FilterOperator.In,
                        PropertyValue = string.Join(",", ids)
                    };
                    return new DetailGridParameters(view, filter, detail.EntityType,
                        (type, v, f) => ((MiroLin.Tech.BL.Data.IDataProcessing)IocContainer.Get(typeof(MiroLin.Tech.BL.Data.DataProcessing<,>).MakeGenericType(type, MappingConvention.GetIdType(type))))
                            .GetEntitiesByParameters(type, v, f, null, 1, new[] { byOwner }, aggregateFiltersFunc(v), takeAll: true).result,
                        detail.Caption);
                }))
                .ToList();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.Reporting;

namespace ALRIMEX.Web.Main.Models.FilterGridModel
{
    /// <summary>The saved view and filter of a detail grid a print-to-Excel job exports.</summary>
    public class DetailConfigData
    {
        public long ViewId { get; set; }
        public long FilterId { get; set; }
    }

    /// <summary>A grid's export to Excel as a job: its saved view and filter, the column aggregates and the details (by property path).</summary>
    public class PrintToExcelParameters : BatchTasksParams
    {
        public long ViewParamsId { get; set; }
        public long filterId { get; set; }
        public string FilterExpressionStr { get; set; }
        public IReadOnlyCollection<AggregateFilterParameters> ColsAggrFilters { get; set; }
        public Dictionary<string, DetailConfigData> DetailsConfigs { get; set; }
        public List<string> DetailsFilter { get; set; } = new List<string>();
        public ExcelSettings Settings { get; set; } = new ExcelSettings();
    }

    /// <summary>Exports the grid of the job's view and filter (and its chosen details) to an Excel file kept as a report execution result.</summary>
    public class RunEndPointPrintToExcelHandler : BaseJobHandler<Entity, PrintToExcelParameters>
    {
        public override string GetJobEntityText(PrintToExcelParameters prms) => prms?.FilterExpressionStr ?? "";

        public override string HandleJob(string data, HeavyJob heavyJob, TaskNotificationData notificationData)
        {
            var prms = DeserializeParamsTyped(data ?? heavyJob.DataBag);
            var views = IocContainer.Get<IEntityProjectionSettingsRepository<EntityViewParameters>>();
            var filters = IocContainer.Get<IEntityProjectionSettingsRepository<EntityFilterParameters>>();
            var view = views.Get(prms.ViewParamsId);
            // a layout saved on the grid (SaveLayoutConfiguration) names its entity by its full name, a view defined in code by its class id
            var entityType = view.GetEntityType() ?? MiroLin.Tools.ClassesByIdRegistry.IdByType.Keys.FirstOrDefault(t => t.FullName == view.EntityPath);
            var settings = prms.Settings ?? new ExcelSettings();
            settings.DetailsFilter = prms.DetailsFilter;
            ExcelExportHelper.PrepareMainViewParams(view, settings, null);
            Func<Type, EntityViewParameters, EntityFilterParameters, IReadOnlyList<object>> loader = (type, v, f) =>
                ((MiroLin.Tech.BL.Data.IDataProcessing)IocContainer.Get(typeof(MiroLin.Tech.BL.Data.DataProcessing<,>).MakeGenericType(type, MappingConvention.GetIdType(type))))
                    .GetEntitiesByParameters(type, v, f, null, 1, null, prms.ColsAggrFilters, takeAll: true).result;
            var details = prms.DetailsConfigs == null ? Array.Empty<Func<List<string>, DetailGridParameters>>()
                : ExcelExportHelper.GetLinksForDetails(ExcelExportHelper.GetDetailConfigForExcel(view).Where(d => prms.DetailsConfigs.ContainsKey(d.GetFilterPropertyPath())).ToList(),
                    d => views.Get(prms.DetailsConfigs[d.GetFilterPropertyPath()].ViewId),
                    (d, v) => filters.Get(prms.DetailsConfigs[d.GetFilterPropertyPath()].FilterId), v => prms.ColsAggrFilters, settings);
            var content = new GridExcelModel<object>(view, filters.Get(prms.filterId), prms.FilterExpressionStr, loader, settings, entityType, details).GetFile();
            var name = (settings.ExcelName ?? MiroLin.BL.Localization.LocalizationHelper.GetEntityCaption(entityType)) + ".xlsx";
            var file = new AttachedFileStore { Name = name, FileSize = content.Length, AttacheDateTime = MiroLin.BL.Localization.DateTimeHelper.UtcNow, IsEncrypted = false, Content = content };
            file = IocContainer.Get<IRepository<AttachedFileStore, long>>().Update(file);
            var res = IocContainer.Get<IRepository<ReportExecutionResult, long>>().Update(new ReportExecutionResult { FileStore = file });
            return name + ": " + res.Id.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}

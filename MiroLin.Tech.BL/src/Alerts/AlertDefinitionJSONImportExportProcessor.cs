using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;

namespace MiroLin.Tech.BL.Alerts
{
    /// <summary>An alert imported as new runs on a job of its own (its job handler takes the first alert of a job), a copy of the one its file names.</summary>
    public class AlertDefinitionJSONImportExportProcessor : JSONImportExportProcessor<AlertDefinition, int>
    {
        protected override object ImportEntityJSONImpl(object entity, JsonImportDetailsModelItem importConfigItem, JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext)
        {
            var alert = ((EntityWithExtenders<AlertDefinition, int>)entity).Entity;
            if (importConfigItem.ActionForEntity == ImportActionEnum.New && alert.Job != null)
                alert.Job = new AlertDefinitionJobHandler().SaveNewJob(new HeavyJob { HandlerName = alert.Job.HandlerName, DataBag = alert.Job.DataBag, CronSchedule = alert.Job.CronSchedule, User = alert.Job.User });
            return base.ImportEntityJSONImpl(entity, importConfigItem, storage, importModel, importContext);
        }
    }
}

/*
 * Saves, before the host starts, a print-to-Excel job whose view shows the code and path of export
 * folders and whose filter keeps only this run's folder, then checks the workbook the host stores
 * for it. The job's result ends with the id of the stored report result, from which the test reads
 * the file back and looks for both cells.
 */
using System.IO;
using System.Linq;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.Security;
using OfficeOpenXml;

namespace ALRIMEX.Host.BatchTasks.Tests
{
    /// <summary>The print-to-Excel job (the site's handler, among the host's modules as its App.config names them).</summary>
    public partial class BatchHostTests
    {
        private static long _printJobId;

        /// <summary>Its view of the export folders (code and path) and its filter on the class's folder, as the heavy job card saves them.</summary>
        private static void SavePrintToExcelJob(IHeavyJobRepository jobs)
        {
            // Both settings are internal and coded from the run's folder code, so runs do not
            // share them.
            var view = new EntityViewParameters { Code = "V" + _exportFolderCode, IsInternal = true }.SetPathAndSuffix(typeof(ExportFolder), null);
            view.AddColumn<ExportFolder>(f => f.Code);
            view.AddColumn<ExportFolder>(f => f.Path);
            var filter = new EntityFilterParameters { Code = "F" + _exportFolderCode, IsInternal = true }.SetPathAndSuffix(typeof(ExportFolder), null);
            // Code equal to _exportFolderCode, so the only row is the folder the class initializer
            // saved.
            filter.Filters.Add(new EntityFilterParameter(PropertyPathInfo.New<ExportFolder>(f => f.Code)) { Owner = filter, Operator = FilterOperator.Equal, FilterPropertyValue = _exportFolderCode });
            var prms = new PrintToExcelParameters
            {
                ViewParamsId = IocContainer.Get<IEntityProjectionSettingsRepository<EntityViewParameters>>().Update(view).Id,
                filterId = IocContainer.Get<IEntityProjectionSettingsRepository<EntityFilterParameters>>().Update(filter).Id
            };
            _printJobId = jobs.Update(new HeavyJob { HandlerName = typeof(RunEndPointPrintToExcelHandler).FullName, DataBag = new RunEndPointPrintToExcelHandler().SerializeParamsTyped(prms), State = JobState.WaitingForRun }, true, false).Id;
        }

        [TestMethod]
        public void PrintToExcelJob_StoresTheWorkbookOfItsViewsRows_AsAReportExecutionResult()
        {
            var job = WaitUntilDone(_printJobId);

            Assert.AreEqual(JobRunState.Success, job.LastRunState, job.Result);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            using (var workbook = new ExcelPackage(new MemoryStream(IocContainer.Get<IRepository<ReportExecutionResult, long>>()
                .Get(long.Parse(job.Result.Substring(job.Result.LastIndexOf(' ') + 1))).FileStore.GetContentPrepared())))
            {
                // Every cell's text of the first sheet, so the asserts do not depend on column
                // positions.
                var cells = workbook.Workbook.Worksheets.First().Cells.Select(c => c.Text).ToList();
                CollectionAssert.Contains(cells, _exportFolderCode);
                CollectionAssert.Contains(cells, _exportFolderPath);
            }
        }
    }
}

/*
 * Describes one reimport request for a reject: the mode to run, the batch size, the user to run
 * as, and, for the selected mode, the ids and an optional message. Each public constructor presets
 * the fields for one mode.
 */
using System.Collections.Generic;
using System.Linq;
using MiroLin.Tech.BL.ExportImport;

namespace BRADEREX.GeneralSetup.Web.Models.ImportExport
{
    public class ImportRejectReimportModel
    {
        public enum ReimportTaskType
        {
            ReimportCurrent,
            ReimportSelected,
            ReimportBatch
        }

        public ReimportTaskType ReimportTask { get; set; }
        public ImportReject Reject { get; set; }
        public int BatchSize { get; set; }
        public int ImportUserId { get; set; }
        public List<long> SelectedIds { get; set; }
        public string Message { get; set; }

        private ImportRejectReimportModel() { }

        /// <summary>
        /// Current mode uses a batch size of 1 and a user id of 0.
        /// </summary>
        public ImportRejectReimportModel(ImportReject reject)
        {
            Reject = reject;
            ReimportTask = ReimportTaskType.ReimportCurrent;
            BatchSize = 1;
            ImportUserId = 0;
        }

        /// <summary>
        /// Copies ids into a new list, so a null ids argument makes ToList throw. BatchSize is set
        /// to int.MaxValue and ImportUserId to 0.
        /// </summary>
        public ImportRejectReimportModel(ImportReject reject, IEnumerable<long> ids, string message = null)
        {
            Reject = reject;
            ReimportTask = ReimportTaskType.ReimportSelected;
            BatchSize = int.MaxValue;
            ImportUserId = 0;
            SelectedIds = ids.ToList();
            Message = message;
        }

        /// <summary>
        /// The caller picks both the mode and the run-as user. batchCount defaults to 1, and
        /// SelectedIds and Message stay null.
        /// </summary>
        public ImportRejectReimportModel(ImportReject reject, ReimportTaskType reimportTask, int runAsUserId, int batchCount = 1)
        {
            Reject = reject;
            ReimportTask = reimportTask;
            BatchSize = batchCount;
            ImportUserId = runAsUserId;
        }
    }
}

/*
 * Runs the import of one incoming file synchronously and undoes earlier imports of several files.
 * ImportFile marks the file in process and serializes its parameters through the handler. It
 * passes them to HandleJob with a new HeavyJob, stores the returned log on the file and saves it.
 * UndoImportFiles gets, for each file, the import helper for its structure's entity type, undoes
 * the import through it, resets the file to New and collects names for a summary.
 */
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL.ExportImport
{
    public static partial class FileImportHelper
    {
        /// <summary>Imports the incoming file at once (the run of <see cref="RunSingleFileImportHandler"/>) and gives it back with its state and counts.</summary>
        public static IncomingFile ImportFile(long id, ModuleID postTo, bool overrideBC, User user)
        {
            var handler = new RunSingleFileImportHandler();
            var files = IocContainer.Get<IRepository<IncomingFile, long>>();
            var file = files.Get(id, EagerLoadingMode.None);
            // This state change is saved by the Update below, after the handler has returned,
            // together with the log.
            file.FileState = IncomingFileState.InProcess;
            file.Log = handler.HandleJob(handler.SerializeParamsTyped(new FileImportParameters { Id = id, PostTo = postTo, OverrideBC = overrideBC, User = user }), new HeavyJob(), null);
            files.Update(file);
            return file;
        }

        /// <summary>Undoes the import of the files through their structures' import helpers; result tells what was undone.</summary>
        public static void UndoImportFiles(IEnumerable<long> ids, ModuleID undoFrom, out string result)
        {
            var files = IocContainer.Get<IRepository<IncomingFile, long>>();
            var done = new List<string>();
            var refused = new List<string>();
            // Files are fetched one by one as the loop advances, not all up front.
            foreach (var file in ids.Select(id => files.Get(id, EagerLoadingMode.None)))
            {
                var helper = ImportHelper.GetImportHelperFor(file.ImportStructure?.EntityType);
                if (helper == null || !helper.CanUndoImport(file))
                {
                    // A file with no stored name is reported by its Id.
                    refused.Add(file.FileStore?.Name ?? file.Id.ToString());
                    continue;
                }
                helper.UndoStructuredImport(file);
                file.FileState = IncomingFileState.New;
                files.Update(file);
                done.Add(file.FileStore?.Name ?? file.Id.ToString());
            }
            // Example: two undone files and one refused file named a.txt give "Import undone: 2;
            // cannot be undone: a.txt".
            result = "Import undone: " + done.Count + (refused.Count == 0 ? string.Empty : "; cannot be undone: " + string.Join(", ", refused));
        }
    }
}

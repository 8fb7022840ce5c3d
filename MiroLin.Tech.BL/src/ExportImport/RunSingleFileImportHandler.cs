using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using MiroLin.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL.ExportImport
{
    /// <summary>What a single-file import is asked: the incoming file (Id), the module it posts to, who runs it.</summary>
    public class FileImportParameters : BatchTasksParams<long>
    {
        public bool OverrideBC { get; set; }
        public ModuleID PostTo { get; set; }
        [Newtonsoft.Json.JsonIgnore] public User User { get; set; }
    }

    /// <summary>
    /// Imports one incoming file by its structure, the reverse of <see cref="FileImportHelper.ExportEntities"/>: each line is one new
    /// entity, its ';'-separated values in the order of the structure's fields, a Property field setting its path. A line that fails or breaks the
    /// entity's rules is kept as an import reject with the reason; the file gets the counts and its state.
    /// </summary>
    public class RunSingleFileImportHandler : BaseJobHandler<IncomingFile, FileImportParameters>
    {
        public override string GetJobEntityText(FileImportParameters prms) =>
            IocContainer.Get<IRepository<IncomingFile, long>>().Get(prms.Id, EagerLoadingMode.None)?.FileStore?.Name ?? string.Empty;

        public override string HandleJob(string data, HeavyJob heavyJob, TaskNotificationData notificationData)
        {
            var prms = DeserializeParamsTyped(data ?? heavyJob.DataBag);
            var files = IocContainer.Get<IRepository<IncomingFile, long>>();
            var file = files.Get(prms.Id, EagerLoadingMode.None);
            var structure = file.ImportStructure;
            var structRev = MappingConvention.IsEntityAudited(typeof(Structure)) ? (int)Envers.AuditHelper.GetEntityRevisionNumber(typeof(Structure), structure.Id) : 0;
            var session = IocContainer.Get<ISessionHelper>();
            var repository = RepositoryHelper.GetRepositoryByType(structure.EntityType);
            var lines = Encoding.UTF8.GetString(file.FileStore.GetContentPrepared()).Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
            int imported = 0, rejected = 0; // counted apart: the file, left unchanged in its session, is not flushed by the lines' transactions
            using (FileImportHelper.RejectsRightsON())
            {
                for (int i = 0; i < lines.Length; i++)
                {
                    if (lines[i].Length == 0)
                        continue;
                    IValidationResult invalid = null;
                    try
                    {
                        var entity = RejectsReimportHelper.CreateEntity(structure, lines[i]);
                        if (entity is IFileStatementBase statement)
                            statement.ParentFile = file; // as the file's own importers name it: its entries and their postings reach the file through it
                        invalid = repository.ValidateEntity(entity).FirstOrDefault();
                        if (invalid != null)
                            throw new ValidationException(invalid.Message);
                        if (entity is IEntityWithNaturalId && repository.Get(((IEntity)entity).Id) != null) // as the card refuses it: saved, it would be taken for the stored record
                            throw new ValidationException(string.Format(MiroLin.Tools.Cult.Inv(), MiroLin.BL.SR.Suchalreadyexists, "Id"));
                        session.DoInTransaction(() => // its own: a line the database refuses is a reject too (the next transaction starts on a new session)
                        {
                            session.Save(entity);
                            session.Save(new EntityFileLink { EntityType = structure.EntityType, EntityId = Convert.ToString(((IEntity)entity).Id, CultureInfo.InvariantCulture), EntityVer = (entity as IEntityVersioned)?.Ver ?? 0,
                                File = file, FileLinkType = EntityFileLinkType.Import, UsedStructure = structure, UsedStructRev = structRev, LineNumber = i + 1 }); // the line it was imported from
                        });
                        imported++;
                    }
                    catch (Exception ex)
                    {
                        // with its extenders: the rejects list of the structure's entity (an extender's list) reads them
                        var rejectWithExtenders = IocContainer.Get<IRepository<ImportReject, long>>().CreateNewTemplateWithAllExtenders();
                        var reject = rejectWithExtenders.Entity;
                        reject.IncomingFile = file;
                        reject.UsedStructure = structure;
                        reject.UsedStructRev = structRev;
                        reject.LineNumber = i + 1;
                        reject.FixedData = lines[i];
                        reject.Reasons.Add(new ImportRejectReason { Owner = reject, Level = ImportErrorLevel.Error, PropertyName = invalid?.PropertyName, Description = ex.Message });
                        reject.ReasonsHash = RejectsReimportHelper.GetReasonsHash(reject);
                        IocContainer.Get<IRepository<ImportReject, long>>().Update(rejectWithExtenders);
                        rejected++;
                    }
                }
            }
            file.NumberOfEntitiesImported = imported;
            file.NumberOfEntitiesRejected = rejected;
            file.FileState = file.NumberOfEntitiesRejected == 0 ? IncomingFileState.Imported : IncomingFileState.ImportedWithRejects;
            files.Update(file);
            return $"Imported: {file.NumberOfEntitiesImported}, rejected: {file.NumberOfEntitiesRejected}";
        }
    }
}

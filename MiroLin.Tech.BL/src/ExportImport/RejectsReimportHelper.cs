using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL.ExportImport
{
    /// <summary>
    /// Imports rejected lines again by the structure they were read with (the line as corrected), and finds rejects by the
    /// values of their fields. A line holds the values of the structure's fields in their Order, separated by ';', as
    /// <see cref="RunSingleFileImportHandler"/> reads them.
    /// </summary>
    public static class RejectsReimportHelper
    {
        /// <summary>The values of a line of the structure, in the order of its fields.</summary>
        public static string[] GetLineValues(string line) => (line ?? string.Empty).Split(';');

        /// <summary>A new entity of the structure's entity type, each Property field setting its path from the line's value.</summary>
        public static object CreateEntity(Structure structure, string line)
        {
            var fields = structure.Fields.OrderBy(f => f.Order).ToList();
            var values = GetLineValues(line);
            var entity = Activator.CreateInstance(structure.EntityType);
            for (int f = 0; f < fields.Count && f < values.Length; f++)
            {
                if (fields[f].FieldType != StructureFieldType.Property)
                    continue;
                var path = new PropertyPathInfo(structure.EntityType, fields[f].Path);
                path.SetPropertyValueForEntityObject(entity, Parse(values[f], path.PropertyType));
            }
            return entity;
        }

        private static object Parse(string value, Type type)
        {
            var t = Nullable.GetUnderlyingType(type) ?? type;
            if (value.Length == 0 && (t != type || !t.IsValueType))
                return t == typeof(string) ? value : null;
            return t.IsEnum ? Enum.Parse(t, value, true) : TypeDescriptor.GetConverter(t).ConvertFromString(null, CultureInfo.InvariantCulture, value);
        }

        /// <summary>The same for rejects with the same reasons: a hash of their properties and descriptions.</summary>
        public static Guid GetReasonsHash(ImportReject reject)
        {
            var text = string.Join("\n", reject.Reasons.Select(r => r.PropertyName + "\t" + r.Description).OrderBy(r => r, StringComparer.Ordinal));
            using (var md5 = MD5.Create())
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(text)));
        }

        /// <summary>Replaces the reasons of the reject with the message.</summary>
        private static void SetReason(ImportReject reject, string propertyName, string message)
        {
            reject.Reasons.Clear();
            reject.Reasons.Add(new ImportRejectReason { Owner = reject, Level = ImportErrorLevel.Error, PropertyName = propertyName, Description = message });
            reject.ReasonsHash = GetReasonsHash(reject);
        }

        /// <summary>
        /// Imports the data (the reject's corrected line) again by the reject's structure. With test nothing is saved: the
        /// entity is only read and validated. Otherwise the entity is saved and the reject becomes Imported (ImportedWithEdit
        /// when the data was corrected); a reject that fails again keeps the data, becomes ReimportFailed with the new reasons.
        /// Result is "ok" or "nok"; Warnings lists the messages by property.
        /// </summary>
        public static ReimportResult Reimport(EntityWithExtenders<ImportReject, long> reject, string fixedData, bool test)
        {
            var rej = reject.Entity;
            var structure = rej.UsedStructure;
            var repository = RepositoryHelper.GetRepositoryByType(structure.EntityType);
            var warnings = new Dictionary<string, string>();
            object entity = null;
            try
            {
                entity = CreateEntity(structure, fixedData);
                foreach (var invalid in repository.ValidateEntity(entity).GroupBy(v => v.PropertyName ?? string.Empty))
                    warnings[invalid.Key] = invalid.First().Message;
                if (warnings.Count == 0 && entity is IEntityWithNaturalId && repository.Get(((IEntity)entity).Id) != null) // as the import refuses it (RunSingleFileImportHandler)
                    throw new ValidationException(string.Format(MiroLin.Tools.Cult.Inv(), MiroLin.BL.SR.Suchalreadyexists, "Id"));
                if (warnings.Count == 0 && entity is IEntityWithCode withCode && repository.Queryable.Cast<IEntityWithCode>().Any(e => e.Code == withCode.Code)) // a stored code (a bank's), in a check too: repository.Update refuses it only as "Validation errors."
                    throw new ValidationException(string.Format(MiroLin.Tools.Cult.Inv(), MiroLin.BL.SR.Suchalreadyexists, "Code"));
                if (warnings.Count == 0 && !test)
                    repository.Update(entity);
            }
            catch (Exception ex) when (ex is FormatException || ex is ArgumentException || ex is NotSupportedException || ex is ValidationException)
            {
                warnings[string.Empty] = ex.Message;
            }

            if (!test)
            {
                var original = rej.FixedData;
                rej.FixedData = fixedData;
                rej.ModificationDateTime = DateTimeHelper.UtcNow;
                if (warnings.Count == 0)
                    rej.State = fixedData == original ? RejectState.Imported : RejectState.ImportedWithEdit;
                else
                {
                    rej.State = RejectState.ReimportFailed;
                    var first = warnings.First();
                    SetReason(rej, first.Key, first.Value);
                }
                IocContainer.Get<IRepository<ImportReject, long>>().Update(reject);
            }
            return new ReimportResult { Result = warnings.Count == 0 ? "ok" : "nok", Warnings = warnings, Data = entity };
        }

        /// <summary>
        /// Reimports the rejects with their data as it is; the ones that fail again get the batch's hash. Returns the counts
        /// of imported, updated and ignored rejects (a reimport creates a new entity each time: nothing is updated or ignored).
        /// </summary>
        public static (int imported, int updated, int ignored) ReimportBatch(IImportHelper importHelper, IList<EntityWithExtenders<ImportReject, long>> rejects, Guid batchHash, OperationRegistry run)
        {
            int imported = 0;
            foreach (var reject in rejects)
            {
                reject.Entity.Run = run;
                if (Reimport(reject, reject.Entity.FixedData, false).Result == "ok")
                    imported++;
                else
                {
                    reject.Entity.BatchHash = batchHash;
                    IocContainer.Get<IRepository<ImportReject, long>>().Update(reject);
                }
            }
            return (imported, 0, 0);
        }

        /// <summary>The line with the values of the fields named (by their path) replaced by the corrected ones.</summary>
        public static string ApplyCorrectedValues(string fixedData, IDictionary<string, string> correctedFieldsValues, Structure structure, IList<StructureRowField> processedStruct)
        {
            var values = GetLineValues(fixedData).ToList();
            for (int f = 0; f < processedStruct.Count; f++)
            {
                if (correctedFieldsValues == null || !correctedFieldsValues.TryGetValue(processedStruct[f].Path, out var value))
                    continue;
                while (values.Count <= f)
                    values.Add(string.Empty);
                values[f] = value ?? string.Empty;
            }
            return string.Join(";", values);
        }

        /// <summary>The values the reject's line holds in the fields named by their path.</summary>
        public static IDictionary<string, string> GetRejectFieldValues(ImportReject reject, IEnumerable<string> fieldPaths)
        {
            var fields = reject.UsedStructure.Fields.OrderBy(f => f.Order).Select(f => f.Path).ToList();
            var values = GetLineValues(reject.FixedData);
            return fieldPaths.Distinct().ToDictionary(p => p, p => fields.IndexOf(p) is int i && i >= 0 && i < values.Length ? values[i] : null);
        }

        /// <summary>The rejects whose lines hold these values in these fields.</summary>
        public static IEnumerable<ImportReject> FilterRejectsByFieldsValues(IQueryable<ImportReject> rejects, IReadOnlyCollection<(string Key, string Value)> fieldsValues) =>
            rejects.ToList().Where(r =>
            {
                var values = GetRejectFieldValues(r, fieldsValues.Select(f => f.Key));
                return fieldsValues.All(f => values[f.Key] == f.Value);
            }).ToList();
    }

    /// <summary>What a reimport answers: "ok" or "nok", the messages by property, the entity read from the line.</summary>
    public class ReimportResult
    {
        public string Result { get; set; }
        public IDictionary<string, string> Warnings { get; set; }
        public object Data { get; set; }
    }

    /// <summary>The import helper of an entity type: the one registered for it, or one with the base hooks.</summary>
    public static class ImportHelper
    {
        public static IImportHelper GetImportHelperFor(Type entityType) =>
            entityType == null ? null
            : IocContainer.GetAll<IImportHelper>().FirstOrDefault(h => h.EntityType == entityType)
              ?? (IImportHelper)Activator.CreateInstance(typeof(BaseHooksImportHelper<>).MakeGenericType(entityType));

        private class BaseHooksImportHelper<T> : ImportHelperBase<T> where T : class, IEntity { }
    }

    /// <summary>The reject helper of an entity type: the one registered for it, or one that adds nothing to the rejects.</summary>
    public static class ImportRejectHelperBase
    {
        public static IImportRejectHelper GetImportRejectHelperFor(Type entityType) =>
            IocContainer.GetAll(typeof(IImportRejectHelper<>).MakeGenericType(entityType)).Cast<IImportRejectHelper>().FirstOrDefault()
            ?? (IImportRejectHelper)Activator.CreateInstance(typeof(PlainImportRejectHelper<>).MakeGenericType(entityType));

        private class PlainImportRejectHelper<T> : ImportRejectHelperBase<T> where T : class, IEntity
        {
            public override void ProcessReject(EntityWithExtenders<ImportReject, long> reject, IEntityWithExtenders entity, ImportContext context) { }
        }
    }

    public partial class EngineConfigurator : IDisposable
    {
        private readonly Structure _structure;

        public EngineConfigurator(Structure structure) { _structure = structure; }

        /// <summary>The structure's fields in the order of a line.</summary>
        public IList<StructureRowField> GetProcessedStruct() => _structure.Fields.OrderBy(f => f.Order).ToList();

        public void Dispose() { }
    }

    public static partial class FileImportHelper
    {
        /// <summary>Adds the job that corrects the rejects' lines with the values and reimports them, run as the user.</summary>
        public static void AddReimportBatchJob(long[] rejectIds, Dictionary<string, string> correctedFieldsValues, User runAs) =>
            AddRejectsJob(rejectIds, correctedFieldsValues, runAs, true);

        /// <summary>Adds the job that only corrects the rejects' lines with the values, run as the user.</summary>
        public static void AddEditBatchJob(long[] rejectIds, Dictionary<string, string> correctedFieldsValues, User runAs) =>
            AddRejectsJob(rejectIds, correctedFieldsValues, runAs, false);

        private static void AddRejectsJob(long[] rejectIds, Dictionary<string, string> correctedFieldsValues, User runAs, bool reimport)
        {
            var handler = new RejectsBatchHandler();
            handler.SaveNewJob(new HeavyJob
            {
                HandlerName = handler.GetType().FullName,
                DataBag = handler.SerializeParamsTyped(new RejectsBatchParameters { Ids = rejectIds.ToList(), CorrectedFieldsValues = correctedFieldsValues, Reimport = reimport }),
                State = JobState.WaitingForRun,
                User = runAs
            });
        }
    }

    /// <summary>The rejects (Ids) to correct with the values (field path to value), and to reimport when Reimport.</summary>
    public class RejectsBatchParameters : BatchTasksParams<long>
    {
        public Dictionary<string, string> CorrectedFieldsValues { get; set; } = new Dictionary<string, string>();
        public bool Reimport { get; set; }
    }

    /// <summary>Corrects the lines of rejects with the same values and reimports them (or only saves the corrected lines).</summary>
    public class RejectsBatchHandler : BaseJobHandler<ImportReject, RejectsBatchParameters>
    {
        public override string GetJobEntityText(RejectsBatchParameters prms) => string.Join(", ", prms.Ids);

        public override string HandleJob(string data, HeavyJob heavyJob, TaskNotificationData notificationData)
        {
            var prms = DeserializeParamsTyped(data ?? heavyJob.DataBag);
            var repository = IocContainer.Get<IRepository<ImportReject, long>>();
            int imported = 0;
            using (FileImportHelper.RejectsRightsON())
            {
                foreach (var reject in repository.GetWithExtenders(prms.Ids))
                {
                    var structure = reject.Entity.UsedStructure;
                    var fixedData = RejectsReimportHelper.ApplyCorrectedValues(reject.Entity.FixedData, prms.CorrectedFieldsValues, structure,
                        structure.Fields.OrderBy(f => f.Order).ToList());
                    if (prms.Reimport)
                    {
                        if (RejectsReimportHelper.Reimport(reject, fixedData, false).Result == "ok")
                            imported++;
                    }
                    else
                    {
                        reject.Entity.FixedData = fixedData;
                        reject.Entity.ModificationDateTime = DateTimeHelper.UtcNow;
                        repository.Update(reject);
                    }
                }
            }
            return prms.Reimport ? $"Reimported: {imported} of {prms.Ids.Count}" : $"Corrected: {prms.Ids.Count}";
        }
    }
}

namespace MiroLin.Tech.BL.Envers
{
    public static partial class AuditHelper
    {
        /// <summary>The entity as it was at the audit revision; the current one for revision 0 or a revision not found.</summary>
        public static TEntity GetAuditedEntity<TEntity, TId>(TId id, int revision) where TEntity : class, IEntity<TId>, new() where TId : IEquatable<TId> =>
            (revision > 0 ? IocContainer.Get<IAuditHelper>().GetAuditedEntity<TEntity, TId>(id, revision, out _, out _)?.Entity : null)
            ?? IocContainer.Get<IRepository<TEntity, TId>>().Get(id);
    }
}

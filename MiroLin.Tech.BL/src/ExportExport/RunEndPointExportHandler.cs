/*
 * Exports the entities picked by a saved filter, formatted by an export structure, and delivers
 * the result as a file in a folder (optionally zipped) or as an email attachment. HandleJob reads
 * its parameters from the job's data bag and reloads the endpoint as a folder or outgoing-mail
 * entity. It then checks the structure, class id and filter, and calls
 * FileImportHelper.ExportEntities on the repository for the structure's entity type. It builds a
 * file name that is unique within the target folder and writes or mails the data while holding a
 * lock from RedisLockManager. PreprocessParams fills the dialog's choice lists, and
 * GetAvailableEndpoints lists the folders and mail endpoints the user may read.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Threading;
using NHibernate.Util;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.DatabaseLock;
using MiroLin.Tech.BL.EMail;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.ExportExport
{
    [DisplayEntityName("ExportStructByFilter", typeof(SR))]
    public class RunEndPointExportHandler : BaseJobHandler<MiroLin.BL.Entity, ExportParameters>
    {
        /// <summary>
        /// Built on first access to RequiredRightsTypes and then reused by this instance.
        /// </summary>
        private IReadOnlyCollection<Type>? _requiredRightsTypes;

        /// <summary>
        /// Prefixes put in front of endpoint codes in GetAvailableEndpoints so the displayed text
        /// shows whether an entry is a folder or a mail endpoint.
        /// </summary>
        private const string FOLDER = "FOLDER:";
        private const string MAIL = "MAIL:";

        public override HeavyJobCardinality? Cardinality => HeavyJobCardinality.Filtered;
        public override string SubMenuName => SR.FileExportImport;
        public override string SubGroupName => SR.StructuredSubGroup;
        public override int GroupZIndex => -2147483646;
        public override int? SubGroupZIndex => -2147483646;
        public override ParamMetaData.ParamGuiLocation AvailableForRunIn => ParamMetaData.ParamGuiLocation.CardAndDialog;

        public override string GetJobEntityText(ExportParameters prms)
        {
            if (prms == null)
            {
                throw new ArgumentNullException(nameof(prms));
            }

            // A filterId of 0 means no filter, so the job text is empty; otherwise the filter is
            // loaded to show its Code.
            return prms.filterId != 0
                ? IocContainer.Get<IRepository<EntityFilterParameters, long>>().Get(prms.filterId, EagerLoadingMode.None).Code
                : "";
        }

        public override IReadOnlyCollection<Type> RequiredRightsTypes
        {
            get
            {
                return _requiredRightsTypes ??= new List<Type>
                {
                    typeof(ReadRight),
                    typeof(RunExportRight)
                };
            }
        }

        public override string HandleJob(string? data, HeavyJob heavyJob, TaskNotificationData notificationData)
        {
            if (heavyJob == null)
            {
                throw new ArgumentNullException(nameof(heavyJob));
            }

            // Parameters come from heavyJob.DataBag; the data argument is not read anywhere in
            // this method.
            ExportParameters parameters = DeserializeParamsTyped(heavyJob.DataBag);

            var filterRepo = IocContainer.Get<IRepository<EntityFilterParameters, long>>();

            // Stays null unless the filter's entity type does not match the structure; null is
            // also returned after a successful mail send or an empty export.
            string successMessage = null;


            // The endpoint's ToString() must be a type name that Type.GetType can load. If no type
            // is found, the endpoint is kept as deserialized. A type named "ExportFolder" reloads
            // a folder by Id, and any other resolved type reloads an OutgoingMail.
            var endpage = parameters.Endpoint == null ? null : Type.GetType(parameters.Endpoint.ToString());

            if (endpage != null)
            {
                if (endpage.Name == "ExportFolder")
                {
                    parameters.Endpoint = IocContainer.Get<IRepository<ExportFolder, long>>().Get(parameters.Endpoint.Id, EagerLoadingMode.None);
                }
                else
                {
                    parameters.Endpoint = IocContainer.Get<IRepository<OutgoingMail, long>>().Get(parameters.Endpoint.Id, EagerLoadingMode.None);
                }
            }

            // Both branches check the structure, its class id and the filter. Only the folder
            // branch also requires an existing directory. Every failure throws with a message
            // prefixed by the branch's error text.
            var folder = parameters.Endpoint as ExportFolder;

            if (folder != null)
            {
                // check some conditions
                if (string.IsNullOrEmpty(folder.Path) || !Directory.Exists(folder.Path))
                {
                    throw new InvalidOperationException(
                        $"{SR.ErrFileExportFailed}. {SR.ErrFileExportNoPath} {folder.Path}.");
                }

                if (parameters.Structure == null)
                {
                    throw new InvalidOperationException($"{SR.ErrFileExportFailed}. {SR.ErrFileExportNoStruct}.");
                }


                // EntityPath holds the class id and must parse as a Guid.
                if (!Guid.TryParse(parameters.Structure.EntityPath, out _))
                {
                    throw new InvalidOperationException(
                        $"{SR.ErrFileExportFailed}. {SR.ErrFileExportNoClassId} for {parameters.Structure.EntityPath}.");
                }

                // The existence check is skipped for filterId 0, which selects without a filter.
                if (parameters.filterId != 0 && !filterRepo.Queryable.Any(f => f.Id == parameters.filterId))
                {
                    throw new InvalidOperationException($"{SR.ErrFileExportFailed}. {SR.ErrFileExportNoFilter}.");
                }
            }
            else
            {
                // Any endpoint that is not a folder is treated as mail, including one that was
                // never reloaded above.
                if (parameters.Endpoint == null)
                {
                    throw new InvalidOperationException($"{SR.ErrOutgoingMailFailed}. parameters.Endpoint is null");
                }


                if (parameters.Structure == null)
                {
                    throw new InvalidOperationException(
                        $"{SR.ErrOutgoingMailFailed}. {SR.ErrFileExportNoStruct}.");
                }

                if (!Guid.TryParse(parameters.Structure.EntityPath, out var _))
                {
                    throw new InvalidOperationException(
                        $"{SR.ErrOutgoingMailFailed}. {SR.ErrFileExportNoClassId} for {parameters.Structure.EntityPath}.");
                }

                if (parameters.filterId != 0 && !filterRepo.Queryable.Any(f => f.Id == parameters.filterId))
                {
                    throw new InvalidOperationException(
                        $"{SR.ErrOutgoingMailFailed}. {SR.ErrFileExportNoFilter}.");
                }
            }


            var filter = parameters.filterId != 0
                ? IocContainer.Get<IRepository<EntityFilterParameters, long>>().Get(parameters.filterId, EagerLoadingMode.None)
                : null;

            // A filter for another entity type does not throw. The error text is returned as the
            // job result, and nothing is exported or sent.
            if (filter != null && filter.GetEntityType() != parameters.Structure.EntityType)
            {
                successMessage = $"{SR.ErrFileExportFailed}. {SR.ErrFileExportFilterWrongType}.";
            }
            else
            {
               
                // The repository is resolved by reflection as IRepositoryExtended<TEntity, TId>,
                // using the structure's entity type and that type's id type. GetByFilter(0) is
                // passed as is for the no-filter case. The suggested names from ExportEntities are
                // overwritten below.
                var data2 = FileImportHelper.ExportEntities(
                    ((IRepositoryExtended)IocContainer.Get(typeof(IRepositoryExtended<,>).MakeGenericType(parameters.Structure.EntityType, parameters.Structure.EntityType.GetIdType())))
                    .GetByFilter(parameters.filterId),
                    parameters.Structure,
                    parameters.CreateOutFile,
                    parameters.Endpoint,
                    out var suggestedFileName, out var suggestedFileName2,
                    heavyJob);

                // An empty export returns null before any file is created or mail is sent.
                if (data2 == null || data2.Length == 0)
                {
                    return null;
                }


                // gen unique file name
                long unique = DateTimeHelper.UtcNow.Ticks;

                do
                {
                    // Example: prefix "EXP", structure "S1", no filter, ticks 100, compressed
                    // folder gives "EXP_S1_DEFAULT_100.zip". If that file exists, the next name is
                    // "EXP_S1_DEFAULT_101.zip". An empty prefix adds no leading underscore. Mail
                    // endpoints get ".txt" and the loop runs once, because the condition only
                    // checks folders.
                    suggestedFileName = $"{(IocContainer.Get<ExportByFilterPrefixSetting>().Value == string.Empty ? string.Empty : IocContainer.Get<ExportByFilterPrefixSetting>().Value + "_")}{parameters.Structure.Code}_{filter?.Code ?? "DEFAULT"}_{unique++}.{(parameters.Endpoint is ExportFolder endpointFolder && endpointFolder.Compress ? "zip" : "txt")}";
                } while (parameters.Endpoint is ExportFolder existingFolder && File.Exists(Path.Combine(existingFolder.Path, suggestedFileName)));

                
                // The key combines structure code and filter id, so jobs with the same pair wait
                // for each other. The entity text shows which file the holder is producing.
                using (RedisLockManager.AcquireLock($"{nameof(RunEndPointExportHandler)}_{parameters.Structure.Code}_{parameters.filterId.ToStringInvariant()}", CancellationToken.None, getEntityText: () => $"{SR.ExportFile} ({SR.Name} = '{suggestedFileName}')"))
                {
                    if (parameters.Endpoint is ExportFolder endpointFolder)
                    {
                        var targetPath = Path.Combine(endpointFolder.Path, suggestedFileName);
                        if (endpointFolder.Compress)
                        {
                            // The using declarations are disposed in reverse order: entry, then
                            // archive, then file. This lets the archive finish writing the zip
                            // before the file stream closes. The single entry keeps the file name
                            // but with a .txt extension.
                            using var outputStream = File.OpenWrite(targetPath);
                            using var archive = new ZipArchive(outputStream, ZipArchiveMode.Create);
                            using var entryStream = archive.CreateEntry(Path.ChangeExtension(suggestedFileName, "txt")).Open();
                            entryStream.Write(data2, 0, data2.Length);
                        }
                        else
                        {
                            File.WriteAllBytes(targetPath, data2);
                        }
                    }
                    else 
                    {
                            
                        // The mail settings are loaded again by Id, so recipients, subject and
                        // text come from the stored entity.
                        var epOutgoingMail = IocContainer.Get<IRepository<OutgoingMail, long>>().Get(parameters.Endpoint.Id, EagerLoadingMode.None);


                        using var mems = new MemoryStream(data2);
                        // The stored body is HTML-decoded before sending. A false result throws
                        // OperationCanceledException carrying the mailer's message, which fails
                        // the job.
                        if (!Mailer.SendEMailWithAttachment(fromEmail: null, toEmail: epOutgoingMail.ToEmail, subject: epOutgoingMail.EmailSubject, body: WebUtility.HtmlDecode(epOutgoingMail.EmailText), attachment_name: suggestedFileName, attachment_data: mems, message: out var message, ccEmail: epOutgoingMail.CCEmail, bccEmail: epOutgoingMail.BCCEmail)
                        ) throw new OperationCanceledException(message);

                        // A successful send returns null, the same result as a successful folder
                        // write.
                        return null;
                    } 
                }
            }
            return successMessage;
        }

        protected override IEnumerable<ParamMetaData> PreprocessParams(IEnumerable<ParamMetaData>? paramsMetaData,
            ExportParameters currentParams, Type entityType, string? additionalData = null)
        {
            if (paramsMetaData == null)
            {
                throw new ArgumentNullException(nameof(paramsMetaData));
            }

            // The null check is kept outside the iterator, because an iterator's body only runs on
            // enumeration, so a null would otherwise surface late.
            return PreprocessParamsIterator(paramsMetaData, currentParams, entityType);
        }

        private static IEnumerable<ParamMetaData> PreprocessParamsIterator(IEnumerable<ParamMetaData> paramsMetaData,
            ExportParameters currentParams, Type entityType)
        {
            foreach (ParamMetaData pm in paramsMetaData)
            {
                switch (pm.PropertyName)
                {
                    case "Structure":
                    {
                        // Offers active structures for this entity type's class id that are not
                        // import-only, keyed by Id as an invariant string and shown by Code.
                        var clsID = ClassesByIdRegistry.GetIdByTypeAsStr(entityType);
                        var repo = IocContainer.Get<IRepository<Structure, long>>();


                        pm.PossibleValues = repo.Queryable
                            .Where(s => s.EntityPath == clsID &&
                                        s.UsedIn != StructureUsageType.Import
                                        && s.Active
                            )
                            .ToDictionary(s => s.Id.ToStringInvariant(), s => s.Code);

                        pm.ParameterType = ParamMetaData.BatchTaskParameterType.Enum.ToStringEnum();
                        
                        yield return pm;

                        break;
                    }
                    case "filterId":
                    {
                        // A null currentParams throws only when enumeration reaches the filterId
                        // entry, not when PreprocessParams is called.
                        if (currentParams != null)
                        {
                            var repo = IocContainer.Get<IEntityProjectionSettingsRepository<EntityFilterParameters>>();
                            IReadOnlyCollection<EntityFilterParameters> data = repo.GetSettingsForCurrentUser(entityType, "*");

                            // Lists the current user's filters for the entity type. The added "0"
                            // entry stands for the unfiltered export that filterId 0 selects in
                            // HandleJob. The default is the filter already in the parameters.
                            pm.PossibleValues = data.ToDictionary(s => s.Id.ToStringInvariant(), s => s.Code);
                            pm.PossibleValues.Add("0", SR.Default);
                            pm.Default = currentParams.filterId.ToStringInvariant();
                            pm.Auto = false;
                            pm.ParameterType = ParamMetaData.BatchTaskParameterType.Enum.ToStringEnum();
                            pm.Order = int.MinValue;

                            yield return pm;
                        }
                        else
                        {
                            throw new ArgumentNullException(nameof(currentParams));
                        }

                        break;
                    }
                    default:
                    {
                        yield return pm;
                        break;
                    }
                }
            }
        }

        protected override void CheckIsRightsAvailableImpl(ExportParameters prms)
        {
            // do nothing
        }

        /// <summary>
        /// Keys are entity ids as invariant strings and values are prefixed codes. Each list is
        /// added only if the user holds ReadRight for that endpoint kind, with mail entries merged
        /// after folders through ArrayHelper.AddOrOverride.
        /// </summary>
        public static Dictionary<string, string> GetAvailableEndpoints()
        {
            Dictionary<string, string> result = new();

            var checkResultFolder = IocContainer.Get<IFunctionalRightProcessor>().IsRightGranted<ExportFolderRights>(typeof(ReadRight));
            if (checkResultFolder.Granted)
            {
                ArrayHelper.AddOrOverride(result, IocContainer
                    .Get<IRepository<ExportFolder, long>>()
                    .GetAll()
                    .ToDictionary(
                        s => s.Id.ToStringInvariant(),
                        s => $"{FOLDER}{s.Code}")
                    );
            }

            // The same variable is reused for the outgoing-mail read right.
            checkResultFolder = IocContainer.Get<IFunctionalRightProcessor>().IsRightGranted<OutgoingMailRights>(typeof(ReadRight));
            if (checkResultFolder.Granted)
            {
                ArrayHelper.AddOrOverride(result, IocContainer
                    .Get<IRepository<OutgoingMail, long>>()
                    .GetAll()
                    .ToDictionary(
                        s => s.Id.ToStringInvariant(),
                        s => $"{MAIL}{s.Code}")
                );
            }

            return result;
        }
    }
}

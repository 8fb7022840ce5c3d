using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.ExportImport
{
    public enum ImportErrorLevel : byte { Warning = 0, Error = 1, Fatal = 2 }

    public enum IncomingFileState : byte { New = 0, InProcess = 1, DuplicatedNotAllowed = 2, Failed = 3, Imported = 4, ImportedWithRejects = 5 }

    public enum OutgoingFileState : byte { New = 0, InProcess = 1, Failed = 2, Exported = 3 }

    public enum RejectState : byte { New = 0, ReimportFailed = 1, Permanent = 2, ImportedWithEdit = 3, Imported = 4, Deleted = 5 }

    public enum StructureFieldType : byte { Property = 0, RowStart = 1, DetailStart = 2, DetailSeparator = 3, DetailEnd = 4, Dummy = 5 }

    public enum StructureUsageType : byte { Export = 0, Import = 1, Both = 2 }

    /// <summary>How the values of a line are laid out: at fixed positions (the fields' lengths) or separated by a delimiter.</summary>
    public enum StructureRowType : byte { Fixed = 0, Variable = 1, ProcessedByClint = 2 }

    /// <summary>Modules a bank statement can be posted to.</summary>
    [Flags]
    public enum ModuleID : byte { None = 0, Rec = 1, Cash = 2, Main = 4, Failed = 8, PaymMt = 16, CHECKING = 32 }

    /// <summary>File layout of the entities of one class (EntityPath holds its class id) for import and/or export.</summary>
    [ClassId("5E8A2D71-C34B-4F96-A1E7-9B0D6C3F2A58")]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("EntityName_Structure", typeof(SR))]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    [MiroLin.BL.EntityConfiguration.Attributes.LookupEntity]
    public class Structure : EntityVersioned<long>, IEntityWithCode, IEntityWithWarnAndXEye
    {
        public virtual bool HasWarnings { get; set; }
        public virtual MiroLin.BL.XEye.XEyeState XEyeState { get; set; }
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        public virtual string EntityPath { get; set; }
        public virtual StructureUsageType UsedIn { get; set; }
        public virtual bool Active { get; set; } = true;
        public virtual StructureRowType DefaultRowType { get; set; }
        public virtual string DefaultDelimiter { get; set; }
        public virtual ISet<StructureRowField> Fields { get; set; } = new HashSet<StructureRowField>();
        public virtual ISet<PostProcessedField> ProcFields { get; set; } = new HashSet<PostProcessedField>();

        [SkipPropertyInMapping]
        public virtual Type EntityType
        {
            get => ClassesByIdRegistry.GetTypeById(EntityPath);
            set => EntityPath = value == null ? null : ClassesByIdRegistry.GetIdByTypeAsStr(value);
        }
    }

    [ClassId("91C4B7E2-6D05-4A38-8F1B-E2A7C9D5B063")]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class StructureRowField : CmpPsevdoOwned<long, Structure>
    {
        public virtual int Order { get; set; }
        public virtual string Path { get; set; }
        public virtual StructureFieldType FieldType { get; set; }
        public virtual StructureRowType RowType { get; set; }
        public virtual int Length { get; set; }

        /// <summary>The caption of the field's property path (the path itself for a field that is no property).</summary>
        [SkipPropertyInMapping]
        public virtual string LocalizedName => FieldType == StructureFieldType.Property && Owner?.EntityType != null
            ? LocalizationHelper.GetPropertyCaption(new PropertyPathInfo(Owner.EntityType, Path)) : Path;

        /// <summary>The caption of the field's own property, without the path leading to it.</summary>
        [SkipPropertyInMapping]
        public virtual string LocalizedFriendlyName => FieldType == StructureFieldType.Property && Owner?.EntityType != null
            ? FriendlyName(new PropertyPathInfo(Owner.EntityType, Path)) : Path;

        private static string FriendlyName(PropertyPathInfo path) => LocalizationHelper.GetPropertyCaption(path.PropertyEntityType, path.PropertyName);

        /// <summary>The type of the field's values: its property's type, text for the others.</summary>
        public virtual Type GetFieldDataType() => FieldType == StructureFieldType.Property && Owner?.EntityType != null
            ? new PropertyPathInfo(Owner.EntityType, Path).PropertyType : typeof(string);
    }

    /// <summary>A field of the imported entity filled after the file's fields (Path), from its default value or another file field.</summary>
    [ClassId("3A7C5E19-B24D-4F80-9C6E-1D8B2F4A7E35")]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class PostProcessedField : CmpPsevdoOwned<long, Structure>
    {
        public virtual int Order { get; set; }
        public virtual string Path { get; set; }
        public virtual string FileFieldPath { get; set; }
        public virtual PostProcessFieldType FieldType { get; set; }
        public virtual string DefaultValue { get; set; }
        public virtual StructureLookup Lookup { get; set; } = new StructureLookup();

        /// <summary>The filled property's path from the structure's entity.</summary>
        public virtual PropertyPathInfo GetPathInfo() => new PropertyPathInfo(Owner?.EntityType, Path);

        /// <summary>The path of the file field the value is taken from, from the structure's entity (null without one).</summary>
        public virtual PropertyPathInfo GetFileFieldPathInfo() => string.IsNullOrEmpty(FileFieldPath) ? null : PropertyPathInfo.TryCreatePropertyPathInfo(Owner?.EntityType, FileFieldPath);

        /// <summary>The caption of the field's property path.</summary>
        [SkipPropertyInMapping]
        public virtual string LocalizedName => Owner?.EntityType != null ? LocalizationHelper.GetPropertyCaption(GetPathInfo()) : Path;

        /// <summary>The caption of the field's own property, without the path leading to it.</summary>
        [SkipPropertyInMapping]
        public virtual string LocalizedFriendlyName => Owner?.EntityType != null ? LocalizationHelper.GetPropertyCaption(GetPathInfo().PropertyEntityType, GetPathInfo().PropertyName) : Path;
    }

    /// <summary>The import lookup (a component named Name) that computes a post-processed field from the property at Path, with its parameters' values (JSON in ParamValuesStr).</summary>
    public class StructureLookup : Cmp
    {
        public virtual string Name { get; set; }
        public virtual string Path { get; set; }
        public virtual string ParamValuesStr { get; set; }

        [SkipPropertyInMapping]
        public virtual IDictionary<string, string> ParamValues
        {
            get => string.IsNullOrEmpty(ParamValuesStr) ? new Dictionary<string, string>() : MiroLin.BL.Serialization.JSON.DeserializeObject<Dictionary<string, string>>(ParamValuesStr);
            set => ParamValuesStr = value == null || value.Count == 0 ? null : MiroLin.BL.Serialization.JSON.SerializeObject(value);
        }

        /// <summary>The lookup component named Name; null without a name.</summary>
        public virtual IImportLookup GetImportLookup() => string.IsNullOrEmpty(Name) ? null : IocContainer.Get<IImportLookup>(Name);
    }

    public enum PostProcessFieldType
    {
        Default = 0,
        Lookup = 1,
        DuplicateFileField = 2,
    }

    /// <summary>A folder whose files are imported with ImportStructure.</summary>
    [ClassId("D27F6B83-1A49-4E5C-B8D0-3C5E9A7F1B26")]
    [DisplayResource(typeof(SR))]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class ImportFolder : EntityVersioned<long>
    {
        public virtual string Code { get; set; }
        public virtual string FldrPath { get; set; }
        public virtual string Description { get; set; }
        public virtual string Notes { get; set; }
        public virtual string SearchPattern { get; set; }
        public virtual bool AreFilesDeletedAfterImport { get; set; }
        public virtual string ExtensionToRename { get; set; }
        public virtual bool AreFilesAllowedToDuplicate { get; set; }
        public virtual Structure ImportStructure { get; set; }
    }

    /// <summary>A file read or written by import/export, stored in FileStore, with the structure of its lines.</summary>
    public abstract class FileBase : EntityVersioned<long>, IEntityWithAttachment<AttachedFileStore>
    {
        public virtual Structure ImportStructure { get; set; }
        public virtual AttachedFileStore FileStore { get; set; }
    }

    /// <summary>An imported file and the counts of its import.</summary>
    [ClassId("3B5C8E14-7F62-4D9A-A0C3-8E1D4F6B9A72")]
    [DisplayResource(typeof(SR))]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class IncomingFile : FileBase
    {
        public virtual ImportFolder ParentFolder { get; set; }
        /// <summary>The file may be imported although the same file was imported before.</summary>
        public virtual bool IsAllowedToDuplicate { get; set; }
        public virtual IncomingFileState FileState { get; set; }
        public virtual DateTime CreationDateTime { get; set; } = DateTimeHelper.UtcNow;
        public virtual DateTime? ModificationDateTime { get; set; }
        public virtual long NumberOfEntitiesImported { get; set; }
        public virtual long NumberOfEntitiesUpdated { get; set; }
        public virtual long NumberOfEntitiesRejected { get; set; }
        public virtual long NumberOfEntitiesIgnored { get; set; }
        public virtual long NumberOfEntitiesDeleted { get; set; }
        public virtual string ErrorMessage { get; set; }
        public virtual string Log { get; set; }
    }

    /// <summary>A file written by an export, and the count of its exported entities.</summary>
    [ClassId("DEB7566B-1BCC-4886-ABE1-95B87C3D4017")]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("EntityName_OutgoingFile", typeof(SR))]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class OutgoingFile : FileBase
    {
        public virtual OutgoingFileState FileState { get; set; }
        public virtual DateTime CreationDateTime { get; set; } = DateTimeHelper.UtcNow;
        public virtual DateTime? ModificationDateTime { get; set; }
        public virtual long NumberOfEntitiesExported { get; set; }
        public virtual string ErrorCode { get; set; }
        public virtual string ErrorMessage { get; set; }
        public virtual string Hash { get; set; }
        public virtual string Log { get; set; }
    }

    [ClassId("66148081-0AC8-4651-98E3-E4AA079E5226")]
    public class OutgoingFileRights : Security.Rights.CrudRights<OutgoingFile>
    {
        public override string NodeName => SR.EntityName_OutgoingFile;
        public override IReadOnlyCollection<Security.Rights.ISimpleRight> ManageByUserRights => InitRightsCol(() => base.ManageByUserRights, Security.Rights.SimpleRight<DownloadExportFileRight>.Inst);
    }

    /// <summary>Links an entity (class ClassId, id EntityId) to the file line it was imported from or exported to.</summary>
    [ClassId("C6416E3C-3312-4246-A726-80E1121D27C6")]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("EntityName_EntityFileLink", typeof(SR))]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class EntityFileLink : EntityVersioned<long>, IEntityIndirectReference
    {
        public virtual string ClassId { get; set; }
        /// <summary>As the other records naming a record by class and id: a list filtered on the links joins each record to its own (EntityId).</summary>
        Guid IEntityIndirectReference.ClassId { get => new Guid(ClassId); set => ClassId = value.ToString(); }
        public virtual string EntityId { get; set; }
        public virtual int EntityVer { get; set; }
        public virtual FileBase File { get; set; }
        public virtual EntityFileLinkType FileLinkType { get; set; }
        public virtual Structure UsedStructure { get; set; }
        public virtual int UsedStructRev { get; set; }
        public virtual ImportReject Reject { get; set; }
        public virtual OperationRegistry Run { get; set; }
        public virtual long? LineNumber { get; set; }
        public virtual long? Start { get; set; }
        public virtual long? Length { get; set; }
        public virtual string DenormalizedMetadata { get; set; }

        [SkipPropertyInMapping]
        public virtual Type EntityType
        {
            get => ClassesByIdRegistry.GetTypeById(ClassId);
            set => ClassId = value == null ? null : ClassesByIdRegistry.GetIdByTypeAsStr(value);
        }
    }

    /// <summary>A line of an imported file that could not be imported, with its reasons.</summary>
    [ClassId("E4A19C56-8B2D-4F73-9E05-1D6B3A8C7F40")]
    [DisplayResource(typeof(SR))]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class ImportReject : EntityVersioned<long>
    {
        public virtual IncomingFile IncomingFile { get; set; }
        public virtual Structure UsedStructure { get; set; }
        public virtual OperationRegistry Run { get; set; }
        public virtual long LineNumber { get; set; }
        /// <summary>The rejected line, as corrected since.</summary>
        public virtual string FixedData { get; set; }
        /// <summary>The audit revision of UsedStructure the line was read with.</summary>
        public virtual int UsedStructRev { get; set; }
        /// <summary>The same for rejects with the same reasons (RejectsReimportHelper.GetReasonsHash).</summary>
        public virtual Guid ReasonsHash { get; set; }
        /// <summary>The last batch reimport that tried the reject.</summary>
        public virtual Guid BatchHash { get; set; }
        public virtual RejectState State { get; set; }
        public virtual DateTime CreationDateTime { get; set; } = DateTimeHelper.UtcNow;
        public virtual DateTime? ModificationDateTime { get; set; }
        public virtual ISet<ImportRejectReason> Reasons { get; set; } = new HashSet<ImportRejectReason>();
    }

    /// <summary>A rejected line is kept whole, whatever its length.</summary>
    public class ImportRejectNhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<ImportReject>
    {
        public ImportRejectNhibMap() => Property(x => x.FixedData, m => m.SetNVarcharMax());
    }

    [ClassId("6F0D2B97-3E18-4C5A-B7E4-A9C1D8F2E635")]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class ImportRejectReason : CmpPsevdoOwned<long, ImportReject>, IImportError
    {
        public virtual ImportErrorLevel Level { get; set; }
        public virtual string Description { get; set; }
        public virtual string PropertyName { get; set; }
        public virtual string GetRawDescription() => Description;
        public virtual string GetRawPropertyName() => PropertyName;
    }

    /// <summary>Endpoint that writes export files into Path, zipped when Compress.</summary>
    [ClassId("A83E5C20-4B7D-4196-8F2C-D0E6B9A13C57")]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class ExportFolder : BaseEndpoint
    {
        public virtual string Path { get; set; }
        public virtual string SearchPattern { get; set; }
        public virtual bool Compress { get; set; }
    }

    /// <summary>Endpoint that mails export files.</summary>
    [ClassId("17B9D4E6-0C3A-4F82-9D5B-6E2A8C1F7B93")]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class OutgoingMail : BaseEndpoint
    {
        public virtual string ToEmail { get; set; }
        public virtual string CCEmail { get; set; }
        public virtual string BCCEmail { get; set; }
        public virtual string EmailSubject { get; set; }
        public virtual string EmailText { get; set; }
    }

    public class OutgoingMailNhibMap : NHibernate.Mapping.ByCode.Conformist.JoinedSubclassMapping<OutgoingMail>
    {
        public OutgoingMailNhibMap() => Property(x => x.EmailText, m => m.SetNVarcharMax());
    }

    /// <summary>Parameters of an export job: the structure, the saved filter (0: all) and the endpoint.</summary>
    public class ExportParameters : BatchTasksParams
    {
        public long filterId { get; set; }
        public Structure Structure { get; set; }
        public BaseEndpoint Endpoint { get; set; }
        public bool CreateOutFile { get; set; }
    }

    /// <summary>A property path excluded from or included in the export of an entity.</summary>
    public class ExcludedIncludedProp
    {
        public ExcludedIncludedProp(PropertyPathInfo path, bool onlyForImport = false) { Path = path; OnlyForImport = onlyForImport; }
        public PropertyPathInfo Path { get; }
        public bool OnlyForImport { get; }
    }

    /// <summary>A field of the imported entity a lookup reads.</summary>
    public partial class LookupDependentField
    {
        public string Name { get; set; }
        public Type Type { get; set; }
    }

    /// <summary>A field a lookup fills.</summary>
    public partial class LookupGeneratedField
    {
        public string Name { get; set; }
        public Type Type { get; set; }
    }

    public partial class LookupParam
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public Type Type { get; set; }
        public string DefaultValue { get; set; }
    }
}

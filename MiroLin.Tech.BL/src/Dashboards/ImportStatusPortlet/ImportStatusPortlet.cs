/*
 * Declares the persistent parts of the import status portlet: a saved filter entity with its
 * NHibernate mapping, a column-layout structure with its mappings, and the rights node both are
 * tied to. It also declares the DTO its loader returns for each imported file. The filter and the
 * structure pass the same suffix and IncomingFile as the entity type to their bases, which pairs
 * them with each other and with the same data.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using NHibernate.Mapping.ByCode;

namespace MiroLin.Tech.BL.Dashboards.ImportStatusPortlet
{
    /// <summary>Saved filter of the import status portlet: the period, the imported entity and the import folders.</summary>
    [ClassId("6CEDA3C2-AC04-47EC-B38B-82218B5C5F6F")]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName(nameof(SR.EntityName_ImportStatusPortletFilter), typeof(SR))]
    [EntityCategory(typeof(SetupAnalysisCategoryAdm), EntityUsage.Portelt, false, 10)]
    public class ImportStatusPortletFilter : BasePortletFilter<ImportStatusPortletRights>
    {
        /// <summary>
        /// Used by both the filter and the structure constructors, so changing it changes the key
        /// for both at once.
        /// </summary>
        public const string SUFFIX = "IMPORT_STATS_PT";

        public ImportStatusPortletFilter() : base(SUFFIX, typeof(IncomingFile)) { }

        public virtual PortletPeriod Period { get; set; }
        public virtual string ImportedEntityPath { get; set; }
        /// <summary>
        /// Starts as an empty set, so folders can be added at once; an empty set puts no folder
        /// restriction on the loader's query.
        /// </summary>
        public virtual ISet<ImportFolder> Folders { get; set; } = new HashSet<ImportFolder>();
    }

    public class ImportStatusPortletFilterNhibMap : BaseEntityFilterParametersNHibMap<ImportStatusPortletFilter>
    {
        public ImportStatusPortletFilterNhibMap() : base("IS_PT_FLTR")
        {
            // The folders are kept in their own link table as a many-to-many that is not inverse,
            // so this side writes the link rows when the filter is saved.
            TableName(x => x.Folders, "IS_PT_FLTR_2_FLDR");
            Set(x => x.Folders, c => c.Inverse(false), m => m.ManyToMany());
        }
    }

    /// <summary>Column layout of the import status portlet.</summary>
    [ClassId("FCE1000C-4F91-4550-9DDB-155B2FFD2739")]
    [DisplayResource(typeof(SR))]
    [DisplayEntityName(nameof(SR.EntityName_ImportStatusPortletStructure), typeof(SR))]
    [EntityCategory(typeof(SetupAnalysisCategoryAdm), EntityUsage.Portelt, false, 11)]
    public class ImportStatusPortletStructure : EntityUnboundStructure<ImportStatusPortletRights>
    {
        public ImportStatusPortletStructure() : base(ImportStatusPortletFilter.SUFFIX, typeof(IncomingFile)) { }
    }

    /// <summary>
    /// With no body, the structure is mapped exactly as its base mappings map it; the same holds
    /// for the map below.
    /// </summary>
    public class ImportStatusPortletStructureNhibMap : EntityUnboundStructureNhibMap<ImportStatusPortletStructure>
    {
    }

    public class ImportStatusPortletStructureMap : EntityUnboundStructureBaseMap<ImportStatusPortletStructure>
    {
    }

    [ClassId("3CA50E17-2252-447B-B5EA-7140E8EFD15D")]
    public class ImportStatusPortletRights : BasePortletRights<ImportStatusPortletFilter>
    {
        /// <summary>
        /// The rights node is shown under the localized portlet name.
        /// </summary>
        public override string NodeName => SR.EntityName_ImportStatusPortlet;
    }
}

namespace MiroLin.Tech.BL.Dashboards
{
    /// <summary>One imported file of the import status portlet with the counts of its import and of its postings.</summary>
    public class ImportStatusDto
    {
        public long FileId { get; set; }
        public string FilePath { get; set; }
        public string ImportedEntityPath { get; set; }
        public IncomingFileState Status { get; set; }
        public DateTime CreationDateTime { get; set; }
        /// <summary>
        /// The loader sets this to CreationDateTime when the file has no modification time, so it
        /// is never earlier than the creation.
        /// </summary>
        public DateTime ModificationDateTime { get; set; }
        /// <summary>
        /// These four counts come from the file's own import: entities imported, rejected, updated
        /// and ignored.
        /// </summary>
        public long ImportedCount { get; set; }
        public long RejectedCount { get; set; }
        public long UpdatedCount { get; set; }
        public long IgnoredCount { get; set; }
        public int ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        /// <summary>
        /// Each path field is copied from a statement import helper or one of its entry helpers.
        /// With several helpers the last one's paths remain, while the counts are summed over all
        /// of them.
        /// </summary>
        public string ImportedBankEntryPath { get; set; }
        public string ImportedBankEntry2FilePath { get; set; }
        public long ImportedBankEntryCount { get; set; }
        /// <summary>
        /// The PostedToCash fields cover entries posted to the Cash module: the entries imported,
        /// and the statements rejected, statements ignored and entries rejected.
        /// </summary>
        public string PostedToCashEntryPath { get; set; }
        public string PostedToCashEntry2FilePath { get; set; }
        public string PostedToCashStmntLink2StatePath { get; set; }
        public string PostedToCashEntryLink2StatePath { get; set; }
        public long PostedToCashCount { get; set; }
        public long PostedToCashRejectedStmntsCount { get; set; }
        public long PostedToCashIgnoredStmntsCount { get; set; }
        public long PostedToCashRejectedEntriesCount { get; set; }
        /// <summary>
        /// The PostedToRec fields repeat the Cash group for entry helpers of the Rec module.
        /// </summary>
        public string PostedToRecEntryPath { get; set; }
        public string PostedToRecEntry2FilePath { get; set; }
        public string PostedToRecStmntLink2StatePath { get; set; }
        public string PostedToRecEntryLink2StatePath { get; set; }
        public long PostedToRecCount { get; set; }
        public long PostedToRecRejectedStmntsCount { get; set; }
        public long PostedToRecIgnoredStmntsCount { get; set; }
        public long PostedToRecRejectedEntriesCount { get; set; }
    }
}

/*
 * Defines a report entity with attached template files, together with its CRUD rights node, its
 * NHibernate map, its validator and its file-store types. A report is stored in NDTBSDRPT, and its
 * files go to NDTBSDRPT_FL as master-detail rows owned by the report. The validator rejects a
 * report without a Code or MainEntity and keeps Code unique. NoDataRptModel is the model class the
 * report is built on.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using Newtonsoft.Json;
using NHibernate.Mapping.ByCode.Conformist;

namespace BRADEREX.GeneralSetup.BL.Modularity
{
    /// <summary>The report definitions of General setup: the standard report shown when there is no data.</summary>
    [DisplayResource(typeof(SR))]
    [ClassId("3C0E7B52-9A41-4D6B-8E2F-5B7A1D9C4E60")]
    [LookupEntity(false)]
    [EntityCategory(typeof(SetupCategoryStp), EntityUsage.AllPossible, false, 100)]
    public class NDtBsdReport : EntityVersioned<long>, IEntityWithAttachments<NDtBsdReportFileStore>, IBsdReport<NDtBsdReportFileStore>
    {
        /// <summary>
        /// Raw set and wrapper behind Files, passed by ref to EventedCollectionExtensions on each
        /// get and set.
        /// </summary>
        private ISet<NDtBsdReportFileStore> _files;
        private EventedSetWrapper<NDtBsdReportFileStore> _wrappedFiles;
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        public virtual string MainEntity { get; set; }
        public virtual string ChildEntity { get; set; }

        /// <summary>
        /// The files are left out of JSON output.
        /// </summary>
        [JsonIgnore]
        public virtual ISet<NDtBsdReportFileStore> Files
        {
            // Master-detail: this report is set as the container of each file store in the set.
            get => EventedCollectionExtensions.ConfigureRelationForMasterDetail<NDtBsdReportFileStore, long, NDtBsdReport>(ref _files, ref _wrappedFiles, this);
            set => EventedCollectionExtensions.SetContainer<NDtBsdReportFileStore, NDtBsdReport>(ref _files, ref _wrappedFiles, value, this);
        }
    }

    [ClassId("8F4A2D61-0B7E-4C93-A5D8-2E6F1B3C7A94")]
    public class NDtBsdReportRights : CrudRights<NDtBsdReport>
    {
        /// <summary>
        /// The rights node title is the localized string whose resource key is the class name.
        /// </summary>
        public override string NodeName => SR.Keys_SR.GetString(nameof(NDtBsdReport));
        /// <summary>
        /// Places the node under the report rights category.
        /// </summary>
        public override Type ParentNode => typeof(RightsCategoryReport);
    }

    public class NDtBsdReportNhibMap : ClassMapping<NDtBsdReport>
    {
        public NDtBsdReportNhibMap()
        {
            // The first call names the entity's table; the second names the table of the Files
            // collection.
            this.TableName("NDTBSDRPT");
            this.TableName(x => x.Files, "NDTBSDRPT_FL");
        }
    }

    public class NDtBsdReportValidator : ValidationDefEx<NDtBsdReport>
    {
        public NDtBsdReportValidator()
        {
            // Null and empty strings are both refused for MainEntity and Code.
            Define(x => x.MainEntity).NotNullableAndNotEmpty();
            Define(x => x.Code).NotNullableAndNotEmpty();
            // No two reports may share a Code.
            DefineUniqueIndex(x => x.Code);
        }
    }

    [DisplayResource(typeof(SR))]
    [ClassId("1D6B9E37-4F2A-4B85-9C0E-7A3D5F8B2C16")]
    public class NDtBsdReportFileStore : BaseFileStore<NDtBsdReport>, IBsdReportFileStore
    {
    }

    /// <summary>
    /// Adds nothing to the base file-store map, which is closed here over this store and its report
    /// owner.
    /// </summary>
    public class NDtBsdReportFileStoreNhibMap : BaseFileStoreNhibMap<NDtBsdReportFileStore, NDtBsdReport>
    {
    }

    /// <summary>The model of the no-data report: it carries no fields.</summary>
    public class NoDataRptModel : ReportModelMaster
    {
    }
}

/*
 * Defines a report definition entity with a long key, holding a code, a description, main and
 * child entity names and a set of attached file records. It also defines the report's rights node,
 * its table mapping, its validation, and the file-record type with its own map and validator. The
 * report and file-store types refer to each other through generic arguments: the report exposes
 * Files as a set of AccAuthBsdReportFileStore, and each file store derives from
 * BaseFileStore<AccAuthBsdReport>.
 */
using BRADEREX.AccAuthorization.BL.Modularity;
using Newtonsoft.Json;
using NHibernate.Mapping.ByCode;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using BRADEREX.GeneralSetup.BL;
using System.Collections.Generic;

namespace BRADEREX.AccAuthorization.BL.Reporting
{
    [DisplayResource(typeof(GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName("BsdReport", typeof(SR))]
    [ClassId("7C6F5BAD-BDEB-420B-A1C3-35598F14022B")]
    [LookupEntity(false)]
    [EntityCategory(typeof(SetupAnalysisCategoryAuth), EntityUsage.AllPossible, false, 100)]
    public class AccAuthBsdReport : EntityVersioned<long>, IEntityWithAttachments<AccAuthBsdReportFileStore>, IBsdReport<AccAuthBsdReportFileStore>
    {
        public virtual string Code { get; set; }

        public virtual string Description { get; set; }

        public virtual string MainEntity { get; set; }

        public virtual string ChildEntity { get; set; }

        /// <summary>
        /// Both fields back Files and are never assigned directly in this class; they are passed by
        /// ref to the helpers below, which may assign them.
        /// </summary>
        private ISet<AccAuthBsdReportFileStore> _files;
        private EventedSetWrapper<AccAuthBsdReportFileStore> _wrappedFiles;

        /// <summary>
        /// JsonIgnore leaves the attached file records out of Newtonsoft JSON output for a report.
        /// </summary>
        [JsonIgnore()]
        public virtual ISet<AccAuthBsdReportFileStore> Files
        {
            get
            {
                // The getter returns whatever the helper yields, not _files itself, and passes
                // this report along with both backing fields.
                return EventedCollectionExtensions.ConfigureRelationForMasterDetail<AccAuthBsdReportFileStore, long, AccAuthBsdReport>(ref this._files, ref this._wrappedFiles, this);
            }
            set
            {
                // Assignment also goes through a helper with this report, instead of storing value
                // straight into _files.
                EventedCollectionExtensions.SetContainer<AccAuthBsdReportFileStore, AccAuthBsdReport>(ref this._files, ref this._wrappedFiles, value, this);
            }
        }
    }

    [ClassId("FA934480-AE2D-4316-86EA-EC3A28C5A25F")]
    public class AccAuthBsdReportRights : MiroLin.Tech.BL.Security.Rights.CrudRights<AccAuthBsdReport>
    {
        public override string NodeName
        {
            get
            {
                return SR.BsdReport;
            }
        }
        /// <summary>
        /// Places this rights node under RightsCategoryReport; the signature rights classes do not
        /// override ParentNode, so they keep the base value.
        /// </summary>
        public override System.Type ParentNode
        {
            get
            {
                return typeof(RightsCategoryReport);
            }
        }
    }
    public class AccAuthBsdReportNhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<AccAuthBsdReport>
    {
        public AccAuthBsdReportNhibMap()
        {
            this.TableName("BSDRPT");
        }
    }
    public class AcAuthBsdReportValidator : MiroLin.BL.Validation.ValidationDefEx<AccAuthBsdReport>
    {
        public AcAuthBsdReportValidator()
        {
            // MainEntity and Code are required, and Code must also be unique; Description and
            // ChildEntity have no rule here.
            this.Define(x => x.MainEntity).NotNullableAndNotEmpty();
            this.Define(x => x.Code).NotNullableAndNotEmpty();
            this.DefineUniqueIndex(x => x.Code);
        }
    }

    /// <summary>
    /// The body is empty, so the file record's behaviour, mapping and validation come from the
    /// generic base types, with AccAuthBsdReport as the owner.
    /// </summary>
    [DisplayResource(typeof(GeneralSetup.BL.SR))]
    [DisplayEntityName("BsdReportFileStore", typeof(SR))]
    [ClassId("64079386-6143-40A0-B666-EB760F40355C")]
    public class AccAuthBsdReportFileStore : BaseFileStore<AccAuthBsdReport>, IBsdReportFileStore
    { }
    public class AccAuthBsdReportFileStoreNhibMap : BaseFileStoreNhibMap<AccAuthBsdReportFileStore, AccAuthBsdReport>
    { }
    public class AccAuthBsdReportFileStoreValidator : BaseFileStoreValidator<AccAuthBsdReportFileStore>
    { }
}

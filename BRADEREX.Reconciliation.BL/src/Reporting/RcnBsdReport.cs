/*
 * Defines a versioned report entity keyed by long that holds a code, a description, main and child
 * entity names and a set of attached file records. It also defines a rights class that exposes
 * create, read, update and delete rights for that entity. Attached files are reached through the
 * Files property, which hands both backing fields to helper methods rather than exposing them.
 */
using BRADEREX.Reconciliation.BL.Modularity;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using System.Collections.Generic;

namespace BRADEREX.Reconciliation.BL.Reporting
{
    [DisplayResource(typeof(GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName(nameof(SR.BsdReport), typeof(SR))]
    [ClassId("63FCEA24-D7F1-4A61-AE80-DE51F3454927")]
    [LookupEntity(), EntityCategory(typeof(SetupAnalysisCategoryRec), EntityUsage.AllPossible)]
    public class RcnBsdReport : EntityVersioned<long>, IEntityWithAttachments<RcnBsdReportFileStore>, IBsdReport<RcnBsdReportFileStore>
    {
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        public virtual string MainEntity { get; set; }

        public virtual string ChildEntity { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public virtual ISet<RcnBsdReportFileStore> Files
        {
            // The getter passes both backing fields by reference along with this report, so the
            // helper can assign them and tie each file to its owning report.
            get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<RcnBsdReportFileStore, long, RcnBsdReport>(ref _files, ref _wrappedFiles, this); }
            set { EventedCollectionExtensions.SetContainer<RcnBsdReportFileStore, RcnBsdReport>(ref _files, ref _wrappedFiles, value, this); }
        }
        ISet<RcnBsdReportFileStore> _files;

        EventedSetWrapper<RcnBsdReportFileStore> _wrappedFiles;
    }

    #region RCNBSDREPORTRGTS
    [ClassId("4B165CDB-0362-4A33-B190-FA68D979AB7C")]
    public class RcnBsdReportRights : CrudRights<RcnBsdReport>
    {
        public override string NodeName => SR.BsdReport;

        /// <summary>
        /// Places these rights beneath the report rights category node, labelled with the localized
        /// report name.
        /// </summary>
        public override System.Type ParentNode => typeof(RightsCategoryReport);
    }
    #endregion
}

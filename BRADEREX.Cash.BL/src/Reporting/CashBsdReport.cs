/*
 * Defines a versioned report entity with a code, a description, main and child entity names, and a
 * set of attached file records. The file also holds its CRUD rights node, its table mapping and
 * its validation rules. CashBsdReportFileStore is the detail side of the attachment relation, and
 * its map and validator are empty, with all behavior coming from the file-store base classes.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL;
using Newtonsoft.Json;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.BL.Validation;
using MiroLin.BL.EntityConfiguration.Attributes;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Reporting
{
    [DisplayResource(typeof(GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName(SR.Keys_SR.BsdReport, typeof(SR))]
    [ClassId("99B13938-3572-4100-B3D4-2E927D282E83")]
    [LookupEntity(false)]
    [EntityCategory(typeof(SetupAnalysisCategoryCash), EntityUsage.AllPossible, false, 100)]
    public class CashBsdReport : EntityVersioned<long>, IEntityWithAttachments<CashBsdReportFileStore>, IBsdReport<CashBsdReportFileStore>
    {
        //references
        private ISet<CashBsdReportFileStore> _files;
        /// <summary>
        /// Wrapper held next to _files; both Files accessors pass these two fields by ref to the
        /// EventedCollectionExtensions helpers.
        /// </summary>
        private MiroLin.BL.EventedSetWrapper<CashBsdReportFileStore> _wrappedFiles;
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        public virtual string MainEntity { get; set; }
        public virtual string ChildEntity { get; set; }

        /// <summary>
        /// Keeps the attached file set out of the report's JSON output.
        /// </summary>
        [JsonIgnore]
        public virtual ISet<CashBsdReportFileStore> Files
        {
            // The getter hands both backing fields and this report to
            // ConfigureRelationForMasterDetail, with the report as the master type of the file
            // relation.
            get => EventedCollectionExtensions.ConfigureRelationForMasterDetail<CashBsdReportFileStore, long, CashBsdReport>(ref _files, ref _wrappedFiles, this);
            // Assignment goes through SetContainer rather than replacing _files, so the wrapper
            // and this owner are passed along with the new set.
            set => EventedCollectionExtensions.SetContainer<CashBsdReportFileStore, CashBsdReport>(ref _files, ref _wrappedFiles, value, this);
        }
    }

    [ClassId("B27A495B-16C7-4590-9188-C0973C705C72")]
    public class CashBsdReportRights : CrudRights<CashBsdReport>
    {
        /// <summary>
        /// Places the rights node under the report category, named by the BsdReport resource text.
        /// </summary>
        public override string NodeName => SR.BsdReport;
        public override Type ParentNode => typeof(RightsCategoryReport);
    }

    public class CashBsdReportNhibMap : ClassMapping<CashBsdReport>
    {
        public CashBsdReportNhibMap()
        {
            // Report rows are stored in table BSDRPT and the Files collection in BSDRPT_FL.
            this.TableName("BSDRPT");
            this.TableName(x => x.Files, "BSDRPT_FL");
        }
    }

    public class CashBsdReportValidator : ValidationDefEx<CashBsdReport>
    {
        public CashBsdReportValidator()
        {
            // MainEntity and Code must be non-null and non-empty; Description and ChildEntity have
            // no rules here.
            Define(x => x.MainEntity).NotNullableAndNotEmpty();
            Define(x => x.Code).NotNullableAndNotEmpty();

            // Code must also be unique, so two reports cannot share a code.
            DefineUniqueIndex(x => x.Code);
        }
    }

    [DisplayResource(typeof(GeneralSetup.BL.SR))]
    [DisplayEntityName(SR.Keys_SR.BsdReportFileStore, typeof(SR))]
    [ClassId("5EAB0909-FE7C-4559-9050-CFB72BFAB6B8")]
    public class CashBsdReportFileStore : BaseFileStore<CashBsdReport>, IBsdReportFileStore
    {
    }

    public class CashBsdReportFileStoreNhibMap : BaseFileStoreNhibMap<CashBsdReportFileStore, CashBsdReport>
    {
    }

    public class CashBsdReportFileStoreValidator : BaseFileStoreValidator<CashBsdReportFileStore>
    {
    }
}

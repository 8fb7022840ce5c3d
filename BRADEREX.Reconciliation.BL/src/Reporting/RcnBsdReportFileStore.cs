/*
 * Declares the attached-file record that a report owns, together with its NHibernate mapping and
 * its validator. None of the three classes adds members, so storage, mapping and validation all
 * come from the generic file-store base classes, parameterized by the report type.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Reporting
{

    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR))]
    [DisplayEntityName(nameof(SR.BsdReportFileStore), typeof(SR))]
    [ClassId("E862CB5E-952B-41E0-8B24-AF3ABEB3495A")]
    public class RcnBsdReportFileStore : BaseFileStore<RcnBsdReport>, IBsdReportFileStore
    {
    }

    public class RcnBsdReportFileStoreNhibMap : BaseFileStoreNhibMap<RcnBsdReportFileStore, RcnBsdReport>
    {
    }

    public class RcnBsdReportFileStoreValidator : BaseFileStoreValidator<RcnBsdReportFileStore>
    {
    }
}

/*
 * Five report job handlers, each binding one filter type to a localized report name, a fixed
 * template name and a model helper built from that filter. The two detailed handlers share
 * RcnRptModelHelper and differ only in the arguments they pass it. The by-account one forwards the
 * user's sorting, subtotal and comments choices, while the entries-summary one pins them to fixed
 * values. The three summary and verification handlers each use their own helper type, which is
 * given only the accounts and the report date.
 */
using System;
using BRADEREX.Reconciliation.BL.Reporting;
using BRADEREX.Reconciliation.BL.Reporting.Filters;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Handlers
{
    [DisplayEntityName("ReportByAccount", typeof(SR))]
    public class RunReportByAccountHandler : BaseReportJobHandler<RcnByAccountRptFilter>
    {
        /// <summary>
        /// Resolved from the localized resources on every read, so it follows the current culture,
        /// unlike TemplateName.
        /// </summary>
        public override string ReportName
        {
            get { return SR.ReportByAccount; }
        }

        /// <summary>
        /// Fixed, culture-independent template key; renaming it changes which template this report
        /// is tied to.
        /// </summary>
        public override string TemplateName
        {
            get { return "RecByAccounts"; }
        }

        /// <summary>
        /// Rejects a null filter before reading its members, then passes the accounts as a
        /// read-only collection, the report date, false as the third argument, and the filter's
        /// sorting, subtotal and comments settings unchanged.
        /// </summary>
        public override IReportModelHelper GetReportModelHelper(RcnByAccountRptFilter filter)
        {
            if (filter == null)
                throw new ArgumentNullException("filter");

            return new RcnRptModelHelper(filter.Accounts.AsReadOnlyCollection(), filter.ReportDate
                                , false, filter.SortingCriterias, filter.SubTotalField, filter.CommentsMode);
        }
    }

    [DisplayEntityName("ReportByAccountEntriesSummary", typeof(SR))]
    public class RunReportByAccountEntriesSummaryHandler : BaseReportJobHandler<RcnByAccountEntriesSummaryRptFilter>
    {
        public override string ReportName
        {
            get { return SR.ReportByAccountEntriesSummary; }
        }

        public override string TemplateName
        {
            get { return "RecByAccountsEntriesSummary"; }
        }

        /// <summary>
        /// Uses the same helper as the detailed report but passes true as the third argument, no
        /// sorting criteria, RcnSubTotalFields.None and CommentsMode.All, so these options are
        /// fixed for this report whatever the filter holds.
        /// </summary>
        public override IReportModelHelper GetReportModelHelper(RcnByAccountEntriesSummaryRptFilter filter)
        {
            if (filter == null)
                throw new ArgumentNullException("filter");

            return new RcnRptModelHelper(filter.Accounts.AsReadOnlyCollection(), filter.ReportDate, true
                                , null, RcnSubTotalFields.None, CommentsMode.All);
        }
    }

    [DisplayEntityName("ReportByAccountSummary", typeof(SR))]
    public class RunReportByAccountSummaryHandler : BaseReportJobHandler<RcnByAccountSummaryRptFilter>
    {
        public override string ReportName
        {
            get { return SR.ReportByAccountSummary; }
        }

        public override string TemplateName
        {
            get { return "RecByAccountsSummary"; }
        }

        public override IReportModelHelper GetReportModelHelper(RcnByAccountSummaryRptFilter filter)
        {
            if (filter == null)
                throw new ArgumentNullException("filter");

            // Only the accounts and the report date reach this helper, so any other filter
            // settings have no effect on this report.
            return new RcnRptByAccSummaryModelHelper(filter.Accounts.AsReadOnlyCollection(), filter.ReportDate);
        }
    }

    [DisplayEntityName("ReportByCompanySummary", typeof(SR))]
    public class RunReportByCompanySummaryHandler : BaseReportJobHandler<RcnByCompanySummaryRptFilter>
    {
        public override string ReportName
        {
            get { return SR.ReportByCompanySummary; }
        }

        public override string TemplateName
        {
            get { return "RecByCompaniesSummary"; }
        }

        public override IReportModelHelper GetReportModelHelper(RcnByCompanySummaryRptFilter filter)
        {
            if (filter == null)
                throw new ArgumentNullException("filter");

            // Takes the same two inputs as the account summary but builds a different helper type.
            return new RcnByCmpSummaryRptModelHelper(filter.Accounts.AsReadOnlyCollection(), filter.ReportDate);
        }
    }

    [DisplayEntityName("ReportBalanceVerification", typeof(SR))]
    public class RunBalanceVerificationReportHandler : BaseReportJobHandler<RcnVerifyBalRptFilter>
    {
        public override string ReportName
        {
            get { return SR.ReportBalanceVerification; }
        }

        public override string TemplateName
        {
            get { return "VerifyBalances"; }
        }

        public override IReportModelHelper GetReportModelHelper(RcnVerifyBalRptFilter filter)
        {
            if (filter == null)
                throw new ArgumentNullException("filter");

            // Balance verification is driven by the accounts and the report date alone.
            return new RcnVerifyBalRptModelHelper(filter.Accounts.AsReadOnlyCollection(), filter.ReportDate);
        }
        
    }
}

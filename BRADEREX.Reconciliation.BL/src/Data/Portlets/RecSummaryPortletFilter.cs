/*
 * Holds the saved parameters of the reconciliation summary portlet: a report date, status,
 * currency and quotation-place choices, sets of companies, accounts and sort keys, and grouping
 * and display flags. RecSummaryPortletNhibernateMap stores the three sets in link tables.
 */
namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq.Expressions;

    using BRADEREX.Reconciliation.BL.Modularity;
    using BRADEREX.Reconciliation.BL.Setup;

    using NHibernate.Mapping.ByCode;

    using MiroLin.BL.EntityConfiguration;
    using MiroLin.BL.EntityUsage;
    using MiroLin.BL.Localization;
    using MiroLin.Tech.BL.Dashboards;
    using MiroLin.Tools;

    [ClassId("01A92B94-E989-473C-AD58-BBC61536834F")]
    [DisplayResource(typeof(SR))]
    [EntityCategory(typeof(SetupAnalysisCategoryRec), EntityUsage.AllPossible, false, 40)]
    public class RecSummaryPortletFilter : BasePortletFilter<RecSummaryPortletRights>
    {
        /// <summary>
        /// Passes the same report name as RecSummaryPortletStructure.SUFFIX together with its
        /// STRUCTURE_FOR_TYPE, so the filter and the structure refer to the same report.
        /// </summary>
        public RecSummaryPortletFilter()
            : base("RecSummaryReport", RecSummaryPortletStructure.STRUCTURE_FOR_TYPE)
        {
        }

        /// <summary>
        /// Stored as text rather than as a DateTime.
        /// </summary>
        public virtual string ReportDate { get; set; }

        public virtual RecSummaryPortletStatus Status { get; set; }

        /// <summary>
        /// Collections start empty rather than null, so a new filter can be filled without first
        /// creating its sets.
        /// </summary>
        public virtual ISet<Company2Rec> Companies { get; set; } = new HashSet<Company2Rec>();

        public virtual BRADEREX.GeneralSetup.BL.Currency Ccy { get; set; }

        public virtual BRADEREX.GeneralSetup.BL.Currency RefCcy { get; set; }

        public virtual ISet<Account2Rec> Accounts { get; set; } = new HashSet<Account2Rec>();

        public virtual BRADEREX.GeneralSetup.BL.QuotationPlace Qp { get; set; }

        public virtual RecSummaryPortletReportBy ReportBy { get; set; }

        public virtual RecSummaryPortletSubtotalBy SubtotalBy { get; set; }

        /// <summary>
        /// Because this is a set, each sort key can appear at most once, and the collection itself
        /// keeps no order among the keys.
        /// </summary>
        public virtual ISet<RecSummaryPortletSortBy> SortBy { get; set; } = new HashSet<RecSummaryPortletSortBy>();

        public virtual bool HideEntries { get; set; }

        public virtual bool OnlyLastComment { get; set; }
    }
}

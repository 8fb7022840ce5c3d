/*
 * Holds the settings of the by-account report: a single-date filter over Account2Rec accounts,
 * plus a subtotal field, a comments mode and a set of sorting criteria. The sorting set is reached
 * through its property, whose getter and setter both hand the raw set and its evented wrapper to
 * EventedCollectionExtensions along with this filter as master. DefaultSortingCriterias gives a
 * starting sort by TrxGlDate, then BtcTypeCode, then Amount.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.BL.Setup;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Constraints;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// class RcnByAccountRptFilter UID:2708151A-75FD-46F2-80B4-FF75AF203C93
    /// </summary>
    [EntityCategory(typeof(ReportCategoryRec), EntityUsage.AllPossible, false, 10)]
    [ClassId("2708151A-75FD-46F2-80B4-FF75AF203C93")]
    [DisplayResource(typeof(SR))]
    public class RcnByAccountRptFilter : SingleDateReportFilter<Account2Rec, RcnByAccountRptRights>
    {
        public virtual RcnSubTotalFields SubTotalField { get; set; }

        /// <summary>
        /// Both this raw set and _wrappedSortingCriterias are passed by ref to the extension
        /// helpers, so they may be replaced there; read and write through SortingCriterias.
        /// </summary>
        private ISet<RcnSortingCriteria> _sortingCriterias;

        public virtual ISet<RcnSortingCriteria> SortingCriterias
        {
            get
            {
                // This filter is passed as master, matching RcnSortingCriteria being a
                // CmpPsevdoOwned of RcnByAccountRptFilter.
                return EventedCollectionExtensions.ConfigureRelationForMasterDetail<RcnSortingCriteria, long, RcnByAccountRptFilter>(ref _sortingCriterias, ref _wrappedSortingCriterias, this);
            }
            set
            {
                EventedCollectionExtensions.SetContainer(ref _sortingCriterias, ref _wrappedSortingCriterias, value, this);
            }
        }
        private EventedSetWrapper<RcnSortingCriteria> _wrappedSortingCriterias;

        /// <summary>
        /// Builds a new set on every read, so a caller can change the result without affecting
        /// later reads; all three steps sort ascending, with Order 1 to 3.
        /// </summary>
        public static HashSet<RcnSortingCriteria> DefaultSortingCriterias
        {
            get
            {
                return new HashSet<RcnSortingCriteria>
                {
                    new RcnSortingCriteria {Order = 1, SortingType = ListSortDirection.Ascending, SortingField = RcnSortingFields.TrxGlDate},
                    new RcnSortingCriteria {Order = 2, SortingType = ListSortDirection.Ascending, SortingField = RcnSortingFields.BtcTypeCode},
                    new RcnSortingCriteria {Order = 3, SortingType = ListSortDirection.Ascending, SortingField = RcnSortingFields.Amount}
                };
            }
        }

        public virtual CommentsMode CommentsMode { get; set; }
    }
}

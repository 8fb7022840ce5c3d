/*
 * One sort step of a by-account report filter and owned by it: its position, direction and field.
 */
using BRADEREX.Reconciliation.BL.Setup;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using System.ComponentModel;
using NHibernate;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    [ClassId("D416DB8E-7B2B-4DD4-BD87-20049BDE0459")]
    [DisplayResource(typeof(SR))]
    public class RcnSortingCriteria : CmpPsevdoOwned<long, RcnByAccountRptFilter>
    {
        /// <summary>
        /// Position of this step among the filter's criteria; the defaults use 1 to 3.
        /// </summary>
        public virtual int Order { get; set; }

        public virtual ListSortDirection SortingType { get; set; }

        public virtual RcnSortingFields SortingField { get; set; }
    }
}

/*
 * Maps the by-account report filter to table RPT_A_F, with its sorting criteria in a child table
 * whose name is derived from it.
 */
using BRADEREX.Reconciliation.BL.Setup;
using NHibernate.Mapping.ByCode;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.Reporting;

namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// class RcnByAccountRptFilterNhibMap 
    /// </summary>
    public class RcnByAccountRptFilterNhibMap : SingleDateReportFilterNhibMap<RcnByAccountRptFilter, Account2Rec, RcnByAccountRptRights>
    {
        public const string TABLE_NAME = "RPT_A_F";
        public RcnByAccountRptFilterNhibMap()
            : base(TABLE_NAME)
        {
            // With TABLE_NAME "RPT_A_F" the criteria table becomes "RPT_A_F_SRTCR".
            this.TableName(x => x.SortingCriterias, TABLE_NAME + "_SRTCR");
            // Registers RcnSortingCriteria with the audit convention, passing false.
            MappingConvention.ModuleRegisterToAuditEntity(typeof(RcnSortingCriteria), false);
        }
    }
}

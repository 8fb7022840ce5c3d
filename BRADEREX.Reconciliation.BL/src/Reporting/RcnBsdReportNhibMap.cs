/*
 * Maps the report entity to table RCBSDRPT and its attached file set to table RCBSDRPT_FL.
 */
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;

namespace BRADEREX.Reconciliation.BL.Reporting
{
    public class RcnBsdReportNhibMap : ClassMapping<RcnBsdReport>
    {
        public RcnBsdReportNhibMap()
        {
            this.TableName("RCBSDRPT");
            this.TableName(x => x.Files, "RCBSDRPT_FL");
        }
    }
}

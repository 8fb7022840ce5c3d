/*
 * Maps BreakdownRule to table BKDRL and its RlSteps collection to BKDRL_RLSTP, with read-write
 * second-level caching.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Setup
{
    public class BreakdownRuleNhibMap : ClassMapping<BreakdownRule>
    {
        public BreakdownRuleNhibMap()
        {
            this.TableName("BKDRL");
            this.TableName(x => x.RlSteps, "BKDRL_RLSTP");
            
            this.Cache(c => c.Usage(CacheUsage.ReadWrite));
        }
    }
}

/*
 * Maps FeeOnFeeIdentificationRule to table F2FIDR and enables a read-write second-level cache for
 * it.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Setup
{
    public class FeeOnFeeIdentificationRuleNhibMap : ClassMapping<FeeOnFeeIdentificationRule>
    {
        public FeeOnFeeIdentificationRuleNhibMap()
        {
            this.TableName("F2FIDR");

            Cache(c => { c.Usage(CacheUsage.ReadWrite); });
        }
    }
}

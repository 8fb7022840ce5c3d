/*
 * NHibernate by-code mapping for IntercoChartLinkPair; its constructor only enables read-write
 * second-level caching for the entity.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace BRADEREX.Cash.BL.Intercompany
{
    public class IntercoChartLinkPairNHibMap : ClassMapping<IntercoChartLinkPair>
    {
        public IntercoChartLinkPairNHibMap()
        {
            Cache(c => c.Usage(CacheUsage.ReadWrite));
        }
    }
}

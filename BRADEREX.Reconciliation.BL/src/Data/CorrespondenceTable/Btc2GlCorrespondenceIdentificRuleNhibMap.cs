/*
 * Maps Btc2GlCorrespondenceIdentificRule to table B2GC_IR through the shared naming convention.
 */
using MiroLin.BL;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace BRADEREX.Reconciliation.BL.Data.CorrespondenceTable
{
    /// <summary>
    /// Маппинг классов на Btc2GlCorrespondences
    /// </summary>
    public class Btc2GlCorrespondenceIdentificRuleNhibMap : ClassMapping<Btc2GlCorrespondenceIdentificRule>
    {
        public Btc2GlCorrespondenceIdentificRuleNhibMap()
        {
            
            MappingConvention.TableName(this, "B2GC_IR");

            // Read-write second-level caching lets rule reads come from cache while updates still
            // reach it.
            Cache(c => c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite)); ;
        }
    }
}

/*
 * Maps Btc2GlCorrespondence to table B2GC with read-write caching.
 */
using MiroLin.BL;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace BRADEREX.Reconciliation.BL.Data.CorrespondenceTable
{
    /// <summary>
    /// Маппинг классов на Btc2GlCorrespondences
    /// </summary>
    public class Btc2GlCorrespondencesNhibMap : ClassMapping<Btc2GlCorrespondence>
    {
        public Btc2GlCorrespondencesNhibMap()
        {
          
			MappingConvention.TableName(this, "B2GC");

            // The Correspondences rows get their own table, B2GSC, under the same naming
            // convention.
            MappingConvention.TableName(this, t => t.Correspondences, "B2GSC");

            Cache(c => c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite)); ;
        }
    }
}

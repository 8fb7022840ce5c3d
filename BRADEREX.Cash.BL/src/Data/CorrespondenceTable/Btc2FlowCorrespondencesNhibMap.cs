/*
 * Maps Btc2FlowCorrespondence to table B2FC and its Correspondences rows to table B2FSC, with a
 * read-write second-level cache.
 */
using System.Collections.Generic;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Data.CorrespondenceTable
{
    public class Btc2FlowCorrespondencesNhibMap : ClassMapping<Btc2FlowCorrespondence>
    {
        public Btc2FlowCorrespondencesNhibMap()
        {
            MappingConvention.TableName<Btc2FlowCorrespondence>(this, "B2FC");
            MappingConvention.TableName<Btc2FlowCorrespondence, ISet<Btc2FlowCorrespondenceRow>>(this, x => x.Correspondences, "B2FSC");
            Cache(c => c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));
        }
    }
}

/*
 * Maps FlowCategory to table FLOWCTS and enables a read-write second-level cache for it.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Setup
{
    public class FlowCategoryNhibMap : ClassMapping<FlowCategory>
    {
        public FlowCategoryNhibMap()
        {
            this.TableName("FLOWCTS");

            Cache(c => { c.Usage(CacheUsage.ReadWrite); });
        }
    }
}

/*
 * Maps Currency to the CUR table for NHibernate with read-write second-level caching, leaving Name
 * unpersisted.
 */
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;

namespace BRADEREX.GeneralSetup.BL
{
    public class CurrencyNhibMap : ClassMapping<Currency>
    {
        public CurrencyNhibMap()
        {
            this.TableName("CUR");
            this.NotMapped(x => x.Name);
            this.Cache(c => c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));
        }
    }
}

/*
 * Maps CurrencyRate to the CURRATE table with Ask and Bid stored at SCALE decimal places; Avg
 * stays unpersisted, so after loading it is recomputed from them.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;

namespace BRADEREX.GeneralSetup.BL
{
    public class CurrencyRateNhibMap : ClassMapping<CurrencyRate>
    {
        public CurrencyRateNhibMap()
        {
            this.TableName("CURRATE");
            this.NotMapped(e => e.Avg);

            this.Property(entity => entity.Ask, map => map.Scale(CurrencyRate.SCALE));
            this.Property(entity => entity.Bid, map => map.Scale(CurrencyRate.SCALE));
        }
    }
}

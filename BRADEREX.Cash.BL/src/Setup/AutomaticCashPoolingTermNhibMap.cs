/*
 * Maps cash pooling terms for NHibernate. The entity uses table name ATCSPLTRM and its ordered
 * check options use ATCSPLTRM_ORDR. The check options are kept out of the entity tree, and
 * read-write second-level caching is enabled.
 */
using MiroLin.BL;
using MiroLin.Tech.BL;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.Tools;


namespace BRADEREX.Cash.BL.Setup
{
    public class AutomaticCashPoolingTermNhibMap 
        : ClassMapping<AutomaticCashPoolingTerm>
    {
        #region Constructors
        public AutomaticCashPoolingTermNhibMap()
        {
            this.TableName("ATCSPLTRM");


            this.TableName(p=>p.CheckOptionsOrdered, "ATCSPLTRM_ORDR");

            MiroLin.BL.EntityConfiguration.EntityTreeHelper.ExcludeFromTreeAlways(this, p => p.CheckOptionsOrdered);

            #region Caching

            this.Cache(c =>
            {
                c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite);
            });

            #endregion Caching
        }

        #endregion Constructors
    }

}

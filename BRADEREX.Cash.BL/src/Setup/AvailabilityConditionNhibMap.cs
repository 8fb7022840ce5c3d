/*
 * Maps availability conditions for NHibernate, using table name AVCDTN for the entity and
 * AVCDTN_RLSTP for its rolling steps, with read-write second-level caching.
 */
using MiroLin.BL;
using MiroLin.Tech.BL;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.Tools;


namespace BRADEREX.Cash.BL.Setup
{
    public class AvailabilityConditionNhibMap 
        : ClassMapping<AvailabilityCondition>
    {
        #region Constructors
        public AvailabilityConditionNhibMap()
        {
            this.TableName("AVCDTN");

            this.TableName(p => p.RlSteps, "AVCDTN_RLSTP");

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

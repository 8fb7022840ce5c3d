/*
 * Base NHibernate mapping for rule parameter entities: each subclass passes its table name, and
 * the mapping turns on read-write caching and maps Rules as an inverse many-to-many set.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;

namespace MiroLin.Tech.BL.RecEngine
{
    public abstract class RcnRuleParamBaseNhibMap<TPrm, TRule> : ClassMapping<TPrm>
        where TPrm : RcnRuleParamBase<TPrm, TRule>
        where TRule : RcnRuleBaseA<TRule, TPrm>
    {
        protected RcnRuleParamBaseNhibMap(string tableName)
        {
                             this.TableName(tableName);

            this.Cache(c => c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite));


            this.Set(x => x.Rules,
                     colmap =>
                     {
                         colmap.Inverse(true);
                         // Cascades all operations except delete, so deleting a parameter leaves
                         // its rules in place.
                         colmap.Cascade(Cascade.All.Exclude(Cascade.Remove));
                     },
                     map => map.ManyToMany()
                     );

        }
    }
}

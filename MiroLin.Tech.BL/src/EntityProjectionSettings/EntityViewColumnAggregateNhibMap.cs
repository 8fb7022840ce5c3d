/*
 * NHibernate by-code mapping for column aggregates that only enables the read-write second-level
 * cache; all other mapping is left to the mapper's conventions.
 */
using NHibernate.Mapping.ByCode.Conformist;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
	/// <summary>
	/// Mapping settings for 
	/// <seealso cref="EntityViewColumnAggregate"/>.
	/// </summary>
	public class EntityViewColumnAggregateNhibMap : ClassMapping<EntityViewColumnAggregate>
	{
		public EntityViewColumnAggregateNhibMap()
		{
			Cache(c => { c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite); });
		}
	}
}

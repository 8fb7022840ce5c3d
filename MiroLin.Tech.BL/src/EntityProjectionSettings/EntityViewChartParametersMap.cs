/*
 * Maps chart parameters to the ENTVIWCHRTPMS table with a read-write second-level cache.
 * ValueAxis_Info is excluded because it is only a wrapper computed from the stored ValueAxis
 * string.
 */
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
	public class EntityViewChartParametersMap : ClassMapping<EntityViewChartParameters>
	{
		public EntityViewChartParametersMap()
		{
            MappingConvention.TableName(this, "ENTVIWCHRTPMS");
            Cache(c => { c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite); });

            MappingConvention.NotMapped<EntityViewChartParameters, PropertyPathInfo>(this, c => c.ValueAxis_Info);
		}
	}
}

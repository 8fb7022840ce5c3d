/*
 * Maps X-group column parameters to the ENTVWCLFRGRPPM table with a read-write cache. The
 * function-column base map stores ColumnFunction as text and leaves ColumnExpression unmapped.
 */
using MiroLin.Tools;
using MiroLin.BL;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
	/// <summary>
	/// Map class for <seealso cref="EntityViewColumnForXGroupParameter"/>
	/// </summary>
	public class EntityViewColumnForXGroupParameterNhibMap : EntityViewColumnWithFunctionNhibMap<EntityViewColumnForXGroupParameter>
    {
        public EntityViewColumnForXGroupParameterNhibMap()
		{
            MappingConvention.TableName(this, "ENTVWCLFRGRPPM");
            Cache(c => { c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite); });
        }
    }
}

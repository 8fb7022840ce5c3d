/*
 * Shared base map for view parameters that can carry a column function; derived maps add their own
 * table name and cache.
 */
using MiroLin.BL;
using MiroLin.BL.DB;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    public abstract class EntityViewColumnWithFunctionNhibMap<T>: EntityProjectionSettingParameterNhibMap<T> where T: EntityViewParameterBase
    {
        protected EntityViewColumnWithFunctionNhibMap()
		{
            // ColumnExpression exists only at runtime and is rebuilt from the ColumnFunction JSON,
            // which is persisted with a length of 4000.
            MappingConvention.NotMapped<T, FieldExpression>(this, t => t.ColumnExpression);

            Property(t => t.ColumnFunction, map => { map.Length(4000); });
        }
    }
}

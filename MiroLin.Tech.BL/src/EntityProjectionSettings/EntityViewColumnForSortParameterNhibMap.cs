/*
 * Maps sort parameters to the ENTVWCLFRSRTPM table with a read-write cache, building on
 * EntityProjectionSettingParameterNhibMap for the inherited parameter members.
 */
using System.ComponentModel.DataAnnotations.Schema;
using MiroLin.BL;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
	/// <summary>
	/// Mapping settings for 
	/// <seealso cref="EntityViewColumnForSortParameter"/>.
	/// </summary>
	public class EntityViewColumnForSortParameterNhibMap : EntityProjectionSettingParameterNhibMap<EntityViewColumnForSortParameter>
    {
		public EntityViewColumnForSortParameterNhibMap()
		{
            MappingConvention.TableName(this, "ENTVWCLFRSRTPM");
            Cache(c => { c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite); });
        }
    }
}

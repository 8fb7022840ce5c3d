using MiroLin.BL;
using MiroLin.Tech.BL;
using NHibernate.Mapping.ByCode.Conformist;

namespace BRADEREX.Cash.BL.Setup
{
	/// <summary>
	/// Маппинг описаний правил к сборам в БД.
	/// </summary>
	public class GeneralFeeIdentificationRuleNhibMap : ClassMapping<GeneralFeeIdentificationRule>
	{
		/// <summary>
		/// Конструктор.
		/// </summary>
		public GeneralFeeIdentificationRuleNhibMap()
		{
			// The FeeAccount column is named ACCFEE, not after the property.
			this.TableName("GFIDR");
			this.BasePropName(x => x.FeeAccount, "ACCFEE");
			// A read-write second-level cache is used, so rules read for many payments are served
			// from the cache.
			Cache(c => { c.Usage(NHibernate.Mapping.ByCode.CacheUsage.ReadWrite); });
		}
	}
}

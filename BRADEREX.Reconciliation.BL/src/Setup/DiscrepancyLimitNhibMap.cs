/*
 * Maps DiscrepancyLimit to table "DSCRLIMIT", maps BalancingGlType through BasePropName to
 * "BLGLTP", and turns on read-write caching.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;

using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;


namespace BRADEREX.Reconciliation.BL.Setup
{
	public class DiscrepancyLimitNhibMap : ClassMapping<DiscrepancyLimit>
	{
		public DiscrepancyLimitNhibMap()
		{
			this.TableName("DSCRLIMIT");

			this.BasePropName(x => x.BalancingGlType, "BLGLTP");
			Cache(c => c.Usage(CacheUsage.ReadWrite));
		}
	}
}

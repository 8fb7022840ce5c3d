/*
 * Maps CashFlowBalanceImpact to BALI_CF and registers the type for audit handling, passing false.
 */
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Data
{
	public class CashFlowBalanceImpactNhibMap : ClassMapping<CashFlowBalanceImpact>
	{
		public CashFlowBalanceImpactNhibMap()
		{
			this.TableName<CashFlowBalanceImpact>("BALI_CF");
			MappingConvention.ModuleRegisterToAuditEntity(typeof (CashFlowBalanceImpact), false);
		}
	}
}

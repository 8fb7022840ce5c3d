/*
 * Maps CashFlowBalanceImpactI to its own table, named like BALI_CF but with a leading '#', and
 * registers the type for audit handling.
 */
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Data
{
	public class GlBalanceImpactINhibMap : ClassMapping<CashFlowBalanceImpactI>
	{
		public GlBalanceImpactINhibMap()
		{
			this.TableName<CashFlowBalanceImpactI>("#BALI_CF");


			MappingConvention.ModuleRegisterToAuditEntity(typeof (CashFlowBalanceImpactI), false);
		}
	}
}

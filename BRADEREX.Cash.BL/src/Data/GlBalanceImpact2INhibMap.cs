/*
 * Maps the CashFlowBalanceImpact2I subclass to its own table, named like BALI_CF2 but with a
 * leading '#'.
 */
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Data
{
	public class GlBalanceImpact2INhibMap : ClassMapping<CashFlowBalanceImpact2I>
	{
		public GlBalanceImpact2INhibMap()
		{
			this.TableName<CashFlowBalanceImpact2I>("#BALI_CF2");

			// Leaves BalType out of this mapping, so the column is neither read nor written for
			// these rows.
			this.NotMapped<CashFlowBalanceImpact2I, BalTypeCashCf>(e => e.BalType);

			MappingConvention.ModuleRegisterToAuditEntity(typeof (CashFlowBalanceImpact2I), false);
		}
	}
}

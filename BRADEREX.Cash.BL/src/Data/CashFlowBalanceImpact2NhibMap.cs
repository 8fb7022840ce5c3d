/*
 * Maps CashFlowBalanceImpact2 to BALI_CF2 and declares two indexes that share balance type,
 * account and status and differ only in the date column.
 */
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Data
{
	public class CashFlowBalanceImpact2NhibMap : ClassMapping<CashFlowBalanceImpact2>
	{
		public CashFlowBalanceImpact2NhibMap()
		{
			this.TableName<CashFlowBalanceImpact2>("BALI_CF2");

			// A column listed under both index names belongs to both indexes. I_ACC_VD covers
			// value-date lookups and I_ACC_TD covers transaction-date lookups, matching the two
			// date choices that the processors make.
			Property(x => x.BalType, m => m.Index("I_ACC_VD, I_ACC_TD"));
			ManyToOne(x => x.Acc, c => c.Index("I_ACC_VD, I_ACC_TD"));
			Property(x => x.ValueDate, m => m.Index("I_ACC_VD"));
			Property(x => x.TrnDate, m => m.Index("I_ACC_TD"));
			Property(x => x.Status, m => m.Index("I_ACC_VD, I_ACC_TD"));

			MappingConvention.ModuleRegisterToAuditEntity(typeof (CashFlowBalanceImpact2), false);
		}
	}
}

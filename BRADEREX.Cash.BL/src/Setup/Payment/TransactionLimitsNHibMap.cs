/*
 * Maps TransactionLimits to table TRNLMT with a read-write second-level cache; no property is
 * mapped explicitly here.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Setup.Payment
{
	public class TransactionLimitsNhibMap : ClassMapping<TransactionLimits>
	{
		public TransactionLimitsNhibMap()
		{
			this.TableName("TRNLMT");

			Cache(c => { c.Usage(CacheUsage.ReadWrite); });
		}
	}
}

/*
 * Maps the properties component: Margin is stored with six decimal places, and the four interco
 * account references get short base names through BasePropName.
 */
using System.Linq.Expressions;
using NHibernate.Mapping.ByCode.Conformist;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Data.Exchange
{
	public class SpotExchangePropertiesNHibMap : ComponentMapping<SpotExchangeProperties>
	{
		public SpotExchangePropertiesNHibMap()
		{
			this.Property(entity => entity.Margin, map => map.Scale((short) 6));
			this.BasePropName(t => t.IntercoInitialAccountCmp, "I_INIT_CMP");
			this.BasePropName(t => t.IntercoInitialAccountCntrp, "I_CTRV_CMP");
			this.BasePropName(t => t.IntercoCntrvAccountCmp, "I_INIT_CTRP");
			this.BasePropName(t => t.IntercoCntrvAccountCntrp, "I_CTRV_CTRP");
		}
	}
}

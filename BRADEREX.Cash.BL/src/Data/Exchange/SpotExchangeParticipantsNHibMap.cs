/*
 * Maps the participants component with NHibernate mapping-by-code, giving each of its six
 * references a short base name through BasePropName; the mirror accounts get distinct names from
 * the primary ones.
 */
using BRADEREX.Cash.BL.Data.Transaction;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Data.Exchange
{
	public class SpotExchangeParticipantsNHibMap : ComponentMapping<SpotExchangeParticipants>
	{
		public SpotExchangeParticipantsNHibMap()
		{
			this.BasePropName(t => t.Company, "CMP");
			this.BasePropName(t => t.Counterparty, "CNTRP");
			this.BasePropName(t => t.InitialAccount, "ACC_INIT");
			this.BasePropName(t => t.CntrvAccount, "ACC_CNTRV");
			this.BasePropName(t => t.MirrorInitialAccount, "MACC_INIT");
			this.BasePropName(t => t.MirrorCntrvAccount, "MACC_CNTRV");
		}
	}
}

/*
 * A component that holds the parties and cash accounts of a spot exchange: the company, its
 * counterparty, the initial and counter-value accounts, and an optional pair of accounts for a
 * mirror transaction.
 */
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;

namespace BRADEREX.Cash.BL.Data.Exchange
{
	[DisplayResource(typeof (SR), typeof (GeneralSetup.BL.SR))]
	public class SpotExchangeParticipants : TransactionParticipants
	{
		public SpotExchangeParticipants()
		{
		}

		public virtual Company Company { get; set; }
		public virtual PartyBase Counterparty { get; set; }
		public virtual Setup.Account2Cash InitialAccount { get; set; }
		public virtual Setup.Account2Cash CntrvAccount { get; set; }
		public virtual Setup.Account2Cash MirrorInitialAccount { get; set; }
		public virtual Setup.Account2Cash MirrorCntrvAccount { get; set; }
	}
}

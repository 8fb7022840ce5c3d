/*
 * Holds the parties, accounts and bank account identifiers a payment transfer template can preset,
 * three for the debit side and three for the credit side.
 */
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup.Accounts;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Data.Payment
{
	public class PaymentTransferTemplateParticipants : TransactionParticipants, IParticapants<CounterPartyAccount, AccountCounterParty2Cash, BankAccountIdentifierCP>
	{
		/// <summary>
		/// Each of the six may be null; the validator rejects a template only when all six are null
		/// along with its other defaults.
		/// </summary>
		public virtual Company InPrty { get; set; }
		public virtual BRADEREX.Cash.BL.Setup.Account2Cash AccToDb { get; set; }
		public virtual BankAccountIdentifierC DebID { get; set; }
		public virtual CounterParty BenPrty { get; set; }
		public virtual AccountCounterParty2Cash AccToCr { get; set; }
		public virtual BankAccountIdentifierCP CreID { get; set; }
	}
}

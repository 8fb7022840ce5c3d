/*
 * A non-mapped view model for one detail row of a financial line, owned by a BaseFinancialLine
 * through IChildEntity. It carries amounts in the line's currency and the main currency,
 * transaction type, company, counterparty, quotation place and rate data for display.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using RALRENEX.BL.Setup;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.BL.Setup.Transaction;

namespace RALRENEX.Web.Models.CreditLines
{
	[DisplayResource(typeof(RALRENEX.BL.SR), typeof(SR))]
	[NonMapped]
	public class FinLineDetailVM<TOwner> : Entity<long>, IFinLineDetail, IChildEntity<TOwner, long>
		where TOwner : BaseFinancialLine, IEntity<long>
	{
		public virtual string Global { get; set; }
		public virtual decimal Amount { get; set; }
		public virtual Currency Currency { get; set; }
        public virtual decimal MainCcyAmount { get; set; }
		public virtual RALRENEX.BL.Setup.Transaction.DITransactionType TrnType { get; set; }
		public virtual Company2DI Company { get; set; }
		public virtual PartyBase2DI Counterparty { get; set; }
		public virtual QuotationPlace QP { get; set; }
		/// <summary>
		/// Starts at 1.0 rather than zero when no rate is assigned.
		/// </summary>
		public virtual decimal AppliedRate { get; set; } = 1.0M;
		public virtual string RateDirection { get; set; }
		public virtual string SpotRate { get; set; }
		/// <summary>
		/// Satisfies IChildEntity&lt;TOwner, long&gt; and, unlike the other properties, is not
		/// virtual.
		/// </summary>
		public TOwner Owner { get; set; }
	}
}

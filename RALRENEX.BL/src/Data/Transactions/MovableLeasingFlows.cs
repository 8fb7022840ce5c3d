/*
 * Models the account setup of a movable leasing as nested NHibernate components: each of five
 * flows (rent, tax, fee, payment, repayment) holds a bank account and two interco accounts, each
 * paired with a quotation place, and each map class gives its component properties a short base
 * name.
 */
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Security.Rights;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.BL.Modularity;

namespace RALRENEX.BL.Data.Transactions
{
	/// <summary>
	/// Members are virtual because NHibernate needs to proxy them.
	/// </summary>
	[DisplayResource(typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
	public class AccountWithQP : Cmp
	{
		public virtual Account2DI Acc { get; set; }
		public virtual QuotationPlace QP { get; set; }
	}

	[DisplayResource(typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
	public class TrnFlow : Cmp
	{
		/// <summary>
		/// These back lazily created parts: a getter that finds null builds an empty AccountWithQP,
		/// so reading never yields null, and setting null just resets the part on the next read.
		/// </summary>
		private AccountWithQP _bank;
		private AccountWithQP _intercoCmp;
		private AccountWithQP _intercoCntrp;

		public virtual AccountWithQP Bank
		{
			get => _bank ?? (_bank = new AccountWithQP());
			set => _bank = value;
		}
		public virtual AccountWithQP IntercoCmp
		{
			get => _intercoCmp ?? (_intercoCmp = new AccountWithQP());
			set => _intercoCmp = value;
		}
		public virtual AccountWithQP IntercoCntrp
		{
			get => _intercoCntrp ?? (_intercoCntrp = new AccountWithQP());
			set => _intercoCntrp = value;
		}
	}

	public class TrnFlowNHibMap : ComponentMapping<TrnFlow>
	{
		public TrnFlowNHibMap()
		{
			this.BasePropName(t => t.Bank, "BNK");
			this.BasePropName(t => t.IntercoCmp, "ICMP");
			this.BasePropName(t => t.IntercoCntrp, "ICNT");
		}
	}

	
	[DisplayResource(typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
	public class MovableLeasingFlows : Cmp
	{
		/// <summary>
		/// Same lazy pattern as in TrnFlow, one level up.
		/// </summary>
		private TrnFlow _rent;
		private TrnFlow _tax;
		private TrnFlow _fee;
		private TrnFlow _payment;
		private TrnFlow _repayment;

		
		public virtual TrnFlow Rent
		{
			get => _rent ?? (_rent = new TrnFlow());
			set => _rent = value;
		}
		
		public virtual TrnFlow Tax
		{
			get => _tax ?? (_tax = new TrnFlow());
			set => _tax = value;
		}
		
		public virtual TrnFlow Fee
		{
			get => _fee ?? (_fee = new TrnFlow());
			set => _fee = value;
		}
		
		public virtual TrnFlow Payment
		{
			get => _payment ?? (_payment = new TrnFlow());
			set => _payment = value;
		}
		
		public virtual TrnFlow Repayment
		{
			get => _repayment ?? (_repayment = new TrnFlow());
			set => _repayment = value;
		}

		/// <summary>
		/// Unlike the flows, this has no default and may be null.
		/// </summary>
		public virtual AccountBase2DI ExternalAccount { get; set; }
	}

	public class MovableLeasingFlowsNHibMap : ComponentMapping<MovableLeasingFlows>
	{
		public MovableLeasingFlowsNHibMap()
		{
			this.BasePropName(t => t.Rent, "RENT");
			this.BasePropName(t => t.Tax, "TAX");
			this.BasePropName(t => t.Fee, "FEE");
			this.BasePropName(t => t.Payment,"PMNT");
			this.BasePropName(t => t.Repayment,"RPMNT");
			this.BasePropName(t => t.ExternalAccount, "ACC_EXT");
		}
	}
}

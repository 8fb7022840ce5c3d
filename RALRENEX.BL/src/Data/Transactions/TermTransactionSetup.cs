/*
 * Holds the setup of a term transaction: net-flow flag, redemption amount and currency,
 * carry-forward payment, three lazily created quotation-place groups and currency-change values.
 * The generic mapping and validator accept any TermTransactionSetup subtype, so derived setups
 * reuse the rate scale, the name strings and the rule that at least one account flag is set.
 */
using System;
using BRADEREX.GeneralSetup.BL;
using FastEnumUtility;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.Attributes;

namespace RALRENEX.BL.Data.Transactions
{
	public class TermTransactionSetup : TransactionSetup, IChangeCurrency
	{
		public virtual bool NetFlows { get; set; }

		/// <summary>
		/// Tied to the currency held in RedemptionCcy.
		/// </summary>
		[AmountForCurrency(nameof(RedemptionCcy))]
		public virtual decimal RedemptionAmount { get; set; }
		public virtual Currency RedemptionCcy { get; set; }
		public virtual decimal CarryForwardPayment { get; set; }
		private TrnBankQPs _bankQPs;
		/// <summary>
		/// Created lazily, so never null when read.
		/// </summary>
		public virtual TrnBankQPs BankQPs { get { return _bankQPs ?? (_bankQPs = new TrnBankQPs()); } set { _bankQPs = value; } }
		private TrnIntercoCmpQPs _intercoCmpQPs;
		public virtual TrnIntercoCmpQPs IntercoCmpQPs { get { return _intercoCmpQPs ?? (_intercoCmpQPs = new TrnIntercoCmpQPs()); } set { _intercoCmpQPs = value; } }
		private TrnIntercoCntrpQPs _intercoCntrpQPs;
		public virtual TrnIntercoCntrpQPs IntercoCntrpQPs { get { return _intercoCntrpQPs ?? (_intercoCntrpQPs = new TrnIntercoCntrpQPs()); } set { _intercoCntrpQPs = value; } }

		public virtual decimal PrevCcyAmount { get; set; }


		public virtual QuotationPlace ChangeCcyQP { get; set; }
		public virtual DateTime? ChangeCcyRateDate { get; set; }
		/// <summary>
		/// Starts at 1 rather than the decimal default of 0.
		/// </summary>
		public virtual decimal ChangeCcyRate { get; set; } = 1;

	}
	public class TermTransactionSetupNHibMap<TTrnSetup> : ComponentMapping<TTrnSetup>
		where TTrnSetup : TermTransactionSetup
	{
		public TermTransactionSetupNHibMap()
		{
			this.BasePropName(t => t.ChangeCcyQP, "CHCCY_QP");
			this.BasePropName(t => t.ChangeCcyRateDate, "CHCCY_RATEDATE");
			Property(entity => entity.ChangeCcyRate, map => map.Scale(6));
		}
	}
	public class TermTransactionSetupSetupValidator<TTrnSetup> : DITransactionSetupValidator<TTrnSetup>
		where TTrnSetup : TermTransactionSetup
	{
		public TermTransactionSetupSetupValidator()
		{
			ValidateInstance.By((props, validationContext) =>
			{
				bool IsValid = true;
				// Fails only when both flags are false; one error is added and attached to the
				// BankAccounts flag.
				if (!props.BankAccounts && !props.IntercoAccounts)
				{
					IsValid = false;
					validationContext.AddInvalid<TermTransactionSetup, bool>(
						SR.ErrorBankOrIntercoFlagIsRequired

						, a => a.BankAccounts);
				}
				return IsValid;
			});
		}
	}
}

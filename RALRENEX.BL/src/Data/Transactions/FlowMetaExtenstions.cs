/*
 * Sets a schedule flow's countervalue amount in the currency of its account's master, copying the
 * amount when the currencies match or converting it with a supplied rate or a looked-up quote.
 */
using System;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup.Accounts;

namespace RALRENEX.BL.Data.Transactions
{
	public static class FlowMetaExtenstions
	{
		public static void ExecuteCcyConvertion(this ScheduleFlowMeta flowMeta, QuotationPlace qp, Currency trnCcy, DateTime paymentDate, decimal? appliedRate = null)
		{
			if (trnCcy == null) throw new ArgumentNullException(nameof(trnCcy));
		 
			var accountCmp = flowMeta.Account.Master;
			if (accountCmp.Currency.Id == trnCcy.Id)
			{
				flowMeta.CntrvAmount = flowMeta.Amount;
				return;
			}

			var rateDirection = flowMeta.FlowCode.FlowSubcategory.Direction == TrxDirection.Credit ? RateDirection.Credit : RateDirection.Debit;
		 
			var quote = CurrencyRateQuoteHelper.GetQuote(accountCmp, trnCcy.Id, accountCmp.Currency.Id, rateDirection, paymentDate, qp);
			// The rate order is supplied, then quote, then 1.0; without a quote the check below
			// fails, so the null quote is never read.
			appliedRate = appliedRate ?? quote?.CalcRate ?? 1.0m;
			if (appliedRate == quote?.CalcRate)
			{
				flowMeta.RateDate = quote.CurrRateDate;
			}
			
			flowMeta.QuotationPlace = qp;
		
			// Example: amount 10 at rate 1.2345 with two currency decimals gives 12.345, rounded
			// away from zero to 12.35.
			flowMeta.CntrvAmount = decimal.Round(flowMeta.Amount * appliedRate.Value, accountCmp.Currency.DecimalsNumber, MidpointRounding.AwayFromZero);
		}
	}
}

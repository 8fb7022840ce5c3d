/*
 * Describes a fee on a date in a currency, with its account, flow and budget codes, and an
 * IsActual flag. It also carries conversion data: applied rate, quotation place and rate quote,
 * with the rate direction, rate date and spot rate held as strings.
 */
using MiroLin.BL.Localization;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using System;

namespace RALRENEX.BL.Data.Transactions
{
	public interface ITransactionFee
	{
		DateTime Date { get; set; }

		decimal Amount { get; set; }

		BRADEREX.GeneralSetup.BL.Currency Ccy { get; set; }

		string Description { get; set; }

		RALRENEX.BL.Setup.Accounts.Account2DI Account { get; set; }

		FlowCode FlowCode { get; set; }

		BudgetCode BudgetCode { get; set; }

		decimal AppliedRate { get; set; }

		QuotationPlace QP { get; set; }

		CurrencyRateQuote RateQuote { get; set; }

		string RateDirection { get; set; }

		string RateDate { get; set; }

		string SpotRate { get; set; }

		bool IsActual { get; set; }
	}
}

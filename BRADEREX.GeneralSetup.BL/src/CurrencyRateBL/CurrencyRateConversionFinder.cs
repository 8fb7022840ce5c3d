using System;
using System.Linq;
using MiroLin.BL;

namespace BRADEREX.GeneralSetup.BL.CurrencyRateBL
{
	/// <summary>
	/// Finds the rates for a conversion at the quotation place, each the latest on or before the transaction date:
	/// the direct rate between the two currencies (either way), else the two cross rates to the reference currency.
	/// </summary>
	public class CurrencyRateConversionFinder : ICurrencyRateConversionFinder
	{
		public CurrencyRateConversionUnit GetConversionCurrencyUnit(QuotationPlace quotationPlace, Currency currencyFrom, Currency currencyTo, Currency refCurrency, DateTime transactionDate)
		{
			var unit = new CurrencyRateConversionUnit(currencyFrom.Id, refCurrency.Id)
				.SetDirectRate(FindLastRate(quotationPlace, currencyFrom.Id, currencyTo.Id, transactionDate));
			if (unit.DirectCurrencyRate == null)
			{
				unit.SetCrossRate(FindLastRate(quotationPlace, currencyFrom.Id, refCurrency.Id, transactionDate))
					.SetCrossRate(FindLastRate(quotationPlace, currencyTo.Id, refCurrency.Id, transactionDate));
			}
			return unit.IsConversionUnitConsistent() ? unit : null;
		}

		private static CurrencyRate FindLastRate(QuotationPlace quotationPlace, string curr1, string curr2, DateTime date)
		{
			return IocContainer.Get<IRepository<CurrencyRate, int>>().Queryable
				.Where(r => r.QuotationPlace.Id == quotationPlace.Id && r.RateDate <= date
					&& ((r.CurrFrom.Id == curr1 && r.CurrTo.Id == curr2) || (r.CurrFrom.Id == curr2 && r.CurrTo.Id == curr1)))
				.OrderByDescending(r => r.RateDate).FirstOrDefault();
		}
	}
}

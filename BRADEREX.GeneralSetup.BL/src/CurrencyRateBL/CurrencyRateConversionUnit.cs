namespace BRADEREX.GeneralSetup.BL.CurrencyRateBL
{
	/// <summary>
	/// Блок конвертации, нужный для вычисления курсов.
	/// </summary>
	public sealed class CurrencyRateConversionUnit
	{
		private readonly string _currencyFromId;
		private readonly string _refCurrencyId;

		public CurrencyRate DirectCurrencyRate { get; private set; }

		public CurrencyRate CrossCurrencyFromRate { get; private set; }

		public CurrencyRate CrossCurrencyToRate { get; private set; }

		public CurrencyRateConversionUnit(string currencyFromId, string refCurrencyId)
		{
			_currencyFromId = currencyFromId;
			_refCurrencyId = refCurrencyId;
		}
		
		/// <summary>
		/// Устанавливает прямой курс
		/// </summary>
		/// <param name="rate">Прямой курс</param>
		/// <returns>Reference на себя</returns>
		public CurrencyRateConversionUnit SetDirectRate(CurrencyRate rate)
		{
			this.DirectCurrencyRate = rate;
			return this;
		}

		/// <summary>
		/// Устанавливает перекрестный курс к опорной валюте
		/// </summary>
		/// <param name="rate">Перекрестный курс к опорной валюте</param>
		/// <returns>Reference на себя</returns>
		public CurrencyRateConversionUnit SetCrossRate(CurrencyRate rate)
		{
			// A null rate is ignored so callers can chain lookups that found nothing.
			if (rate == null)
			{
				return this;
			}
			// A rate that links the source currency with the reference currency in either
			// direction is the "from" leg; any other rate becomes the "to" leg.
			if (this.IsCrossCurrencyRateFrom(rate))
			{
				this.CrossCurrencyFromRate = rate;
			}
			else
			{
				this.CrossCurrencyToRate = rate;
			}
			return this;
		}

		/// <summary>
		/// Проверяет, что найдены все курса для конвертации
		/// </summary>
		/// <returns>результат проверки</returns>
		public bool AllRatesFilled()
		{
			// True only when the direct rate and both cross legs are all present.
			return this.CrossCurrencyFromRate != null && this.CrossCurrencyToRate != null && this.DirectCurrencyRate != null;
		}

		/// <summary>
		/// Проверяет, что блок конвертации содержит либо прямой курс, либо перекрестный
		/// </summary>
		public bool IsConversionUnitConsistent()
		{
			// Enough data means a direct rate or both cross legs; a single cross leg is not
			// enough.
			return this.DirectCurrencyRate != null || (this.CrossCurrencyFromRate != null && this.CrossCurrencyToRate != null);
		}

		private bool IsCrossCurrencyRateFrom(CurrencyRate rate)
		{
			return (rate.CurrFrom.Id == _currencyFromId && rate.CurrTo.Id == _refCurrencyId) ||
				   (rate.CurrFrom.Id == _refCurrencyId && rate.CurrTo.Id == _currencyFromId);
		}
	}
}

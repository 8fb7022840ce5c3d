using System;

namespace BRADEREX.GeneralSetup.BL.CurrencyRateBL
{
	/// <summary>
	/// Результат конвертации курсов для отображения
	/// </summary>
	public class CurrencyConversionResult
	{
		/// <summary>
		/// Результат вычисления курса
		/// </summary>
		public CurrencyRate CalculatedRate { get; }

		/// <summary>
		/// Курс, найденный в базе данных. Null, если курс вычислен через кросс курсы к опорной валюте.
		/// </summary>
		public CurrencyRate OriginalDirectRate { get; }

		public CurrencyConversionResult(CurrencyRate calculatedRate, CurrencyRate originalDirectRate)
		{
			// A calculated rate is always required; the direct rate may be null when the cross
			// path was used.
			CalculatedRate = calculatedRate ?? throw new ArgumentNullException(nameof(calculatedRate));
			OriginalDirectRate = originalDirectRate;
		}
	}
}

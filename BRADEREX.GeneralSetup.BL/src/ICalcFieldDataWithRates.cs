/*
 * Extends calculated-field data with currency rates keyed by string, exposed through a get-only
 * dictionary property.
 */
using System.ComponentModel.DataAnnotations;

using MiroLin;
using MiroLin.Tech.BL.CalcFields;
using System.Collections.Generic;

namespace BRADEREX.GeneralSetup.BL
{
	public interface ICalcFieldDataWithRates : ICalcFieldData
	{
		Dictionary<string, CurrencyRate> Rates { get; }
	}
}

/*
 * Declares a disposable service that returns a reference currency as a string.
 */
using System;

using BRADEREX.GeneralSetup.BL.CurrencyRateBL;

namespace BRADEREX.GeneralSetup.BL
{
	public interface ICountryRegionBL : IDisposable
	{
		string GetReferenceCurrency();
	}
}

/*
 * Holds the data passed to calculated fields on GL account rows: a flag, balances and theoretical
 * balances keyed by id, and currency rates.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.CalcFields;
using System.Collections.Generic;

namespace BRADEREX.Reconciliation.Web.Models.Setup
{
	public class GlAccount2RecCalcFieldData : ICalcFieldDataWithRates
	{
		public int Flag { get; set; }
		public IReadOnlyDictionary<long, BalanceResult> BalancesForDateOrLast { get; set; }
		public IReadOnlyDictionary<long, TheoreticalBalanceResult> TheorBalancesForDateOrLast { get; set; }
		/// <summary>
		/// The constructor creates the dictionary and the property has no setter, so callers add
		/// rates to this one instance instead of replacing it.
		/// </summary>
		public Dictionary<string, CurrencyRate> Rates { get; }

		public GlAccount2RecCalcFieldData()
		{
			Rates = new Dictionary<string, CurrencyRate>();
		}
	}
}

/*
 * Holds the filter values for the by-date reconciliation statistics: sets of company, bank and
 * branch ids, short BTC codes and a DateStep, on top of a base filter typed by
 * RcnStatsDateFilterType.
 */
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.Web.Models.CashRcnStatsByDatePortlet
{
	public class CashRcnStatsByDateFilterDto : ALRIMEX.Web.Main.Models.RecPortlets.RecStatsByDate.RcnStatsByDateFilterDtoBase<RcnStatsDateFilterType>
	{
		public virtual IEnumerable<int> Companies { get; set; }
		public virtual IEnumerable<int> Banks { get; set; }
		public virtual IEnumerable<int> Branches { get; set; }
		public virtual IEnumerable<short> BTCs { get; set; }
		public virtual DateStep DateStep { get; set; }
	}
}

/*
 * Filter for cash reconciliation result statistics: on top of the base filter with an
 * RcnStatsDateFilterType date kind, it adds company, bank, branch and BTC id lists and the
 * dimension that statistics are grouped by.
 */
using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;
using BRADEREX.GeneralSetup.BL;
using ALRIMEX.Web.Main.Models.RecPortlets.RecResultStats;
using System.Collections.Generic;

namespace BRADEREX.Cash.Web.Models.CashRcnResultStatsPortlet
{
	public class CashRcnResultStatsFilterDto : RcnResultStatsFilterDtoBase<RcnStatsDateFilterType>
	{
		public virtual IEnumerable<int> Companies { get; set; }
		public virtual IEnumerable<int> Banks { get; set; }
		public virtual IEnumerable<int> Branches { get; set; }
		public virtual IEnumerable<short> BTCs { get; set; }
		public virtual RcnStatsDimention DimentionForStats { get; set; }
	}
}

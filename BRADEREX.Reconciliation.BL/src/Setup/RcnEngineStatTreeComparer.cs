/*
 * Adds the reconciliation engine statistics' own properties to the base tree comparer's sort
 * groups for RcnEngineStat entities: Account goes into the main group, and ten statistics
 * properties go into the stats group after the base class's properties.
 */
using System;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Reconciliation.BL.Setup
{
	public class RcnEngineStatTreeComparer :
		RcnEngineStatisticsBaseTreeComparer<RcnEngineStat, RcnProcess, RcnRule>
	{
		protected override void ConfigureMainGrp(EntityTreeSortGroup<RcnEngineStat> mainGrp)
		{
			if (mainGrp == null)
				throw new ArgumentNullException("mainGrp");

			// Account is added before the base call, so it is registered ahead of whatever the
			// base adds to the main group.
			mainGrp.AddProperty(e => e.Account);

			base.ConfigureMainGrp(mainGrp);
		}

		protected override void ConfigureStatsGrp(EntityTreeSortGroup<RcnEngineStat> statsGrp)
		{
			if (statsGrp == null)
				throw new ArgumentNullException("statsGrp");

			base.ConfigureStatsGrp(statsGrp);

			// These are appended after the base's statistics properties, in the order listed.
			statsGrp.AddProperty(e => e.Cncl1Results);
			statsGrp.AddProperty(e => e.CnclEnt1);
			statsGrp.AddProperty(e => e.PreCncl1Results);
			statsGrp.AddProperty(e => e.PreCnclEnt1);
			statsGrp.AddProperty(e => e.Cncl2Results);
			statsGrp.AddProperty(e => e.CnclEnt2);
			statsGrp.AddProperty(e => e.PreCncl2Results);
			statsGrp.AddProperty(e => e.PreCnclEnt2);
			statsGrp.AddProperty(e => e.RecEnt2Bal);
			statsGrp.AddProperty(e => e.PreEnt2NewBal);
		}
	}
}

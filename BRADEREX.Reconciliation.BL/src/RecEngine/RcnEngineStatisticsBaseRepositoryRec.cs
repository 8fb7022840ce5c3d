/*
 * Adjusts reconciliation statistics for results that match bank statement entries against GL
 * statement entries. UpdateRecCounters adds to the counters when a result is counted, and
 * UpdateUnrecCounters subtracts from them when it is withdrawn. Each method runs the base logic
 * first, then changes the counters that belong to the result's type. OnInitNewStat fills in the
 * account when a new statistic is created.
 */
using System;
using System.Linq;

using MiroLin.Tech.BL.RecEngine;

using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;

namespace BRADEREX.Reconciliation.BL.RecEngine
{
    public class RcnEngineStatisticsBaseRepositoryRec :
        RcnEngineStatisticsBaseRepository<
            RcnBnkGlResult, BnkStatement, long, RcnBnkGl2Bnk,
            GlStatement, long, RcnBnkGl2Gl,
            RcnEngineStat, RcnProcess, RcnRule>
    {
        protected override void OnInitNewStat(RcnBnkGlResult result, RcnEngineStat stat)
        {
            if (result == null)
            {
                throw new ArgumentNullException("result");
            }
            if (stat == null)
            {
                throw new ArgumentNullException("stat");
            }

            // Takes the account of the first side-1 entity, or else that of the first side-2
            // entity, which is reached one level deeper through Ent.Account.Account. If both sides
            // are empty, the account stays null.
            stat.Account = result.Entities1.FirstOrDefault()?.Ent.Account ??
                result.Entities2.FirstOrDefault()?.Ent.Account.Account;
        }

        protected override void UpdateRecCounters(
            RcnBnkGlResult result,
            RcnEngineStat statistic,
            DbRequests rq)
        {
            if (result == null)
            {
                throw new ArgumentNullException("result");
            }
            if (statistic == null)
            {
                throw new ArgumentNullException("statistic");
            }
            if (rq == null)
            {
                throw new ArgumentNullException("rq");
            }

            // The base class updates its general counters first, and the switch then handles only
            // the counters specific to this result type.
            base.UpdateRecCounters(result, statistic, rq);

            switch (result.ResTp)
            {
                case RcnType.Reconciliation:
                    // Counts results, not amounts. A discrepancy of 0 adds nothing, and any
                    // nonzero discrepancy, such as 12.50, adds exactly 1.
                    statistic.RecEnt2Bal +=
                            result.Discrepancy == 0 ? 0 : 1;

                    break;
                case RcnType.Cancellation:
                    // Each side is counted on its own. For example, three side-1 entities and none
                    // on side 2 add 1 to Cncl1Results and 3 to CnclEnt1, and leave the side-2
                    // counters unchanged.
                    if (result.Entities1.Count > 0)
                    {
                        statistic.Cncl1Results++;
                        statistic.CnclEnt1 += result.Entities1.Count;
                    }
                    if (result.Entities2.Count > 0)
                    {
                        statistic.Cncl2Results++;
                        statistic.CnclEnt2 += result.Entities2.Count;
                    }
                    break;
                case RcnType.CancellProposition:
                    if (result.Entities1.Count > 0)
                    {
                        statistic.PreCncl1Results++;
                        // The entity total is reduced by whatever rq.Dec1() returns. For example,
                        // 4 entities with Dec1 returning 1 add 3.
                        statistic.PreCnclEnt1 += result.Entities1.Count - rq.Dec1();
                    }
                    if (result.Entities2.Count > 0)
                    {
                        statistic.PreCncl2Results++;
                        statistic.PreCnclEnt2 += result.Entities2.Count - rq.Dec2();
                    }
                    break;
            }
        }

        protected override void UpdateUnrecCounters(
            RcnBnkGlResult result,
            RcnEngineStat statistic,
            DbRequests rq)
        {
            if (result == null)
            {
                throw new ArgumentNullException("result");
            }
            if (statistic == null)
            {
                throw new ArgumentNullException("statistic");
            }
            if (rq == null)
            {
                throw new ArgumentNullException("rq");
            }

            // Mirrors UpdateRecCounters by subtracting the same amounts. The result must still
            // have the same type, entity counts and discrepancy as when it was counted, and rq
            // must return the same values, or the counters drift.
            base.UpdateUnrecCounters(result, statistic, rq);

            switch (result.ResTp)
            {
                case RcnType.Reconciliation:
                    // Removes one entry for each side-2 entity. The nonzero-discrepancy counter
                    // drops by at most 1 per result.
                    statistic.RecEnt2 -= result.Entities2.Count;
                    statistic.RecEnt2Bal -=
                            result.Discrepancy == 0 ? 0 : 1;
                    break;
                case RcnType.ReconProposition:
                    // Handles balance proposals the same way: only a result with a nonzero
                    // discrepancy lowers the counter.
                    statistic.PreEnt2NewBal -=
                            result.Discrepancy == 0 ? 0 : 1;
                    break;
                case RcnType.Cancellation:
                    if (result.Entities1.Count > 0)
                    {
                        statistic.Cncl1Results--;
                        statistic.CnclEnt1 -= result.Entities1.Count;
                    }
                    if (result.Entities2.Count > 0)
                    {
                        statistic.Cncl2Results--;
                        statistic.CnclEnt2 -= result.Entities2.Count;
                    }
                    break;
                case RcnType.CancellProposition:
                    if (result.Entities1.Count > 0)
                    {
                        statistic.PreCncl1Results--;
                        // Uses the same reduced count as the addition, so the two cancel only if
                        // rq.Dec1() returns the same value both times.
                        statistic.PreCnclEnt1 -= result.Entities1.Count - rq.Dec1();
                    }
                    if (result.Entities2.Count > 0)
                    {
                        statistic.PreCncl2Results--;
                        statistic.PreCnclEnt2 -= result.Entities2.Count - rq.Dec2();
                    }
                    break;
            }
        }
    }
}

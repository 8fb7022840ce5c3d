/*
 * Specialises the generic reconciliation statistics repository for bank transactions matched
 * against cash flows. When a new statistic is created, it takes its account from the first
 * bank-side entity in the result. When unreconciled counters are updated, the generic logic runs
 * first and then RecEnt2 is lowered. Both overrides reject null result or statistic arguments.
 */
using System;
using System.Linq;

using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.RecEngine;
using NHibernate;


using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.BL.RecEngine
{
    public class RcnEngineStatisticsBaseRepositoryCash :
        RcnEngineStatisticsBaseRepository<RcnBnkFlowResult, BankTransaction, long, RcnBnkFlow2Bnk,
            CashFlow, long, RcnBnkFlow2Flow, CashRcnEngineStat, CashRcnProcess, CashRcnRule>
    {
        protected override void OnInitNewStat(RcnBnkFlowResult result, CashRcnEngineStat stat)
        {
            if (result == null)
            {
                throw new ArgumentNullException(nameof(result));
            }

            if (stat == null)
            {
                throw new ArgumentNullException(nameof(stat));
            }

            // An empty Entities1 yields null here, and the null-conditional then leaves
            // stat.Account null.
            var ent1 = result.Entities1.FirstOrDefault();
            stat.Account = ent1?.Ent.Account;
        }
        protected override void UpdateUnrecCounters(RcnBnkFlowResult result, CashRcnEngineStat statistic,
            DbRequests rq)
        {
            if (result == null)
            {
                throw new ArgumentNullException(nameof(result));
            }

            if (statistic == null)
            {
                throw new ArgumentNullException(nameof(statistic));
            }

            // The generic counter update runs before the cash-specific RecEnt2 adjustment.
            base.UpdateUnrecCounters(result, statistic, rq);

            // For example, with three entries in Entities2, RecEnt2 drops by 3. With none, it
            // still drops by 1.
            if (result.Entities2.Count > 0)//кодда больше нуля, что отнимаем Count,иначе -1
            {
                statistic.RecEnt2 -= result.Entities2.Count;
            }
            else
            {
                statistic.RecEnt2 -= 1;
            }
        }
    }

}

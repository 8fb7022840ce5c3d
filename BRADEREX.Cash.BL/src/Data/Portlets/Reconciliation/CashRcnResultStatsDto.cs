/*
 * A reconciliation statistics DTO that binds the base class type arguments to cash accounts and
 * adds a settable list of account id strings.
 */
using MiroLin.Tech.BL.RecEngine;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Data.CPW;

namespace BRADEREX.Cash.BL.Data.Portlets.Reconciliation
{
    public class CashRcnResultStatsDto : RcnResultStatsDtoBase
        <CashRcnResultStatsFilter, Account2Cash, RcnStatsDateFilterType, CashRcnResultStatsRights>
    {
        public IEnumerable<string> Acc_Ids
        {
            get; set;
        }
    }
}

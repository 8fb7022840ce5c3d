/*
 * Result-statistics DTO built on the generic base with this module's filter, account, date-filter
 * and rights types, adding an untyped Id and a string-keyed map to string lists.
 */
using System.Collections.Generic; // NOTE: не удалять
using MiroLin.Tech.BL.RecEngine;
using BRADEREX.Reconciliation.BL.Setup;
using JetBrains.Annotations;
using System;

namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    public class RcnResultStatsDto : RcnResultStatsDtoBase<RcnResultStatsFilter, Account2Rec, RcnStatsDateFilterType, RcnResultStatsRights>
    {
        public Object Id { get; set; }

        public Dictionary<string, List<string>> BnkStAccId2GlStAccIdsMap { get; set; }
    }
}

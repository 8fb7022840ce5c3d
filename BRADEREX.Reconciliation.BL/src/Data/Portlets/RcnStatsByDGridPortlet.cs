/*
 * Types for the reconciliation statistics grid portlet: a period with start and end dates, a step
 * and a name, a choice of which date the statistics filter on, and the dimension they are grouped
 * by. Display names come from the SR resources.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Reporting.Filters;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    public interface IRcnStatsByDGridPeriod
    {
        DateTime StartDate { get; set; }
        DateStep Step { get; set; }
        DateTime EndDate { get; set; }
        string GetName();
    }

    public enum RcnStatsDateFilterType
    {
        [Display(Name = "RcnStatsDateFilter_TrnDate", ResourceType = typeof(SR))]
        TrnDate = 0,

        [Display(Name = "RcnStatsDateFilter_ModificationDate", ResourceType = typeof(SR))]
        ModificationDate = 1,
    }

    /// <summary>
    /// Values are set explicitly, so each member keeps its number even if members are reordered.
    /// </summary>
    public enum RcnStatsDimention
    {
        [Display(Name = "RecAccount", ResourceType = typeof(SR))]
        Account = 0,

        [Display(Name = "RecCompany", ResourceType = typeof(SR))]
        Company = 1,

        [Display(Name = "RecBank", ResourceType = typeof(SR))]
        Bank = 2,

        [Display(Name = "RecBranch", ResourceType = typeof(SR))]
        Branch = 3,

        [Display(Name = "RecBTC", ResourceType = typeof(SR))]
        BTC = 4,

        [Display(Name = "Process", ResourceType = typeof(SR))]
        Process = 5,

        [Display(Name = "Rule", ResourceType = typeof(SR))]
        Rule = 6
    }
}

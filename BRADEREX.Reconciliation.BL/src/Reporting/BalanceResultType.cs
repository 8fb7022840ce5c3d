/*
 * Declares a byte-backed enum that chooses whether a balance result covers bank account balances
 * or general ledger account balances.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Reporting;
using BRADEREX.Reconciliation.BL.Reporting.Filters;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using static System.String;
using BSR = BRADEREX.GeneralSetup.BL.SR;

namespace BRADEREX.Reconciliation.BL.Reporting
{
    /// <summary>
    /// Matches the portlet BalanceResultType by value.
    /// </summary>
    public enum BalanceResultType : byte
    {
        /// <summary>
        /// Keep the explicit values 0 and 1 unchanged, since renumbering breaks the value match
        /// with the portlet.
        /// </summary>
        AccountBalances = 0,
        GlAccountBalances = 1
    }
}

/*
 * Extends the internal discrepancy limit contract with a settable DiscrCurrency, so implementers
 * carry a currency alongside the limit.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Reporting.Filters;
using NHibernate;
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using JetBrains.Annotations;

namespace BRADEREX.Reconciliation.BL.Setup
{
    public interface IIntRecDiscrLimWithCur : IDiscrepancyLimitInternal
    {
        Currency DiscrCurrency { get; set; }
    }
}

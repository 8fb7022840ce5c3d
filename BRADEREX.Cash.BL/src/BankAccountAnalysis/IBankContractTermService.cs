/*
 * Reads bank contract terms for an entity. These cover an analysis interval for a date range or
 * for one date, and a reworking balance interval derived from an analysis interval. They also
 * cover indicators from statements, and the balance, capitalized and reworking settings that apply
 * on a date. The Try methods return whether an interval was found.
 */
using System;
using MiroLin.BL;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public interface IBankContractTermService
    {
        Account2Cash AccountForTerms { get; set; }

        DateRange GetAnalysisInterval(ISelectByEntity entity, DateTime fromDate, DateTime toDate);

        bool TryGetAnalysisInterval(ISelectByEntity entity, DateTime onDate, out DateRange interval);

        bool TryGetReworkingBalanceInterval(ISelectByEntity entity, DateRange analysisInterval, out DateRange interval);

        BankContractIndicators GetIndicators(ISelectByEntity entity, Statements statements, DateRange dateRange);

        BalanceSettings GetBalanceSettings(ISelectByEntity entity, DateTime onDate);

        CapitalizedSettings GetCapitalizedSettings(ISelectByEntity entity, DateTime onDate);

        ReworkingSettings GetReworkingSettings(ISelectByEntity entity, DateTime onDate);
    }
}

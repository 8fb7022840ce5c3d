/*
 * Runs bank account analysis for entities from a start date to an optional end date. It returns
 * per-entity models, models divided into sub-periods of a given number of months, or one totalized
 * model. The terms account, reworking settings and cash flow statuses are held as settable
 * properties rather than passed to each call.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public interface IBankAccountAnalysisCalculator
    {
        Account2Cash AccountForTerms { get; set; }
        ReworkingSettings ReworkingSettings { get; set; }
        ISet<CashFlowStatus> CashFlowStatuses { get; set; }

        IReadOnlyCollection<BankAccountAnalysisModel> Calculate(IReadOnlyCollection<ISelectByEntity> entities, DateTime fromDate, DateTime? toDate);

        IReadOnlyCollection<BankAccountAnalysisDividedModel> CalculateDivided(IReadOnlyCollection<ISelectByEntity> entities, DateTime fromDate, DateTime? toDate, int numberOfMonthsInSubPeriod);

        BankAccountAnalysisTotalizedModel CalculateTotalized(IReadOnlyCollection<ISelectByEntity> entities, DateTime fromDate, DateTime? toDate);
    }
}

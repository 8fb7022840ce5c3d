/*
 * MapModel takes three mappers, one per model shape (simple, divided, totalized), and returns a
 * single TResult; GeneratePremiums builds premiums from the same kind of report filter.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Reporting;
using BRADEREX.Cash.BL.Reporting.Filters;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public interface IBankAccountAnalysisService
    {
        TResult MapModel<TResult>(BankAccountAnalysisRptFilter filter,
            Func<IEnumerable<BankAccountAnalysisModel>, TResult> mapSimple,
            Func<IEnumerable<BankAccountAnalysisDividedModel>, TResult> mapDivided,
            Func<BankAccountAnalysisTotalizedModel, TResult> mapTotalized);

        IReadOnlyList<Premium> GeneratePremiums(BankAccountAnalysisRptFilter filter);
    }
}

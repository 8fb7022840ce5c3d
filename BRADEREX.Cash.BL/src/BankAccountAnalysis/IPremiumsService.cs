/*
 * Generates premiums from one or many bank account analysis models under premium options, and
 * returns the cash flows that intersect a set of premiums.
 */
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Reporting.Filters;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public interface IPremiumsService
    {
        IReadOnlyList<Premium> GeneratePremiums(IEnumerable<BankAccountAnalysisModel> models, PremiumsOptions options);

        IReadOnlyList<Premium> GeneratePremiums(BankAccountAnalysisModel model, PremiumsOptions options);

        IReadOnlyList<CashFlow> GetIntersectedFlows(IReadOnlyCollection<Premium> premiums);
    }
}

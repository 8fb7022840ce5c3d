/*
 * Builds statements for an entity from a date-to-balance map, either plain with an averaging flag
 * or capitalized with an option to exclude closed days.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public interface IInterestTermService
    {
        Account2Cash AccountForTerms { get; set; }

        Statements GetStatements(ISelectByEntity entity, IDictionary<DateTime, decimal> balanceResults, bool isBalAvrg);

        Statements GetCapitalizedStatements(ISelectByEntity entity, IDictionary<DateTime, decimal> balanceResults, bool excludeClosedDays);
    }
}

/*
 * Gets analysis intervals and reworking balance intervals from a bank contract term. Each comes
 * with and without an explicit calendar, and the analysis interval also comes with or without an
 * end date.
 */
using System;
using MiroLin.BL.SlidingDate;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public interface IIntervalService
    {
        DateRange GetAnalysisInterval(BankContractTerm bankContractTerm, DateTime fromDate);

        DateRange GetAnalysisInterval(BankContractTerm bankContractTerm, DateTime fromDate, BaseCalendar calendar);

        DateRange GetAnalysisInterval(BankContractTerm bankContractTerm, DateTime fromDate, DateTime toDate);

        DateRange GetAnalysisInterval(BankContractTerm bankContractTerm, DateTime fromDate, DateTime toDate, BaseCalendar calendar);

        DateRange GetReworkingBalanceInterval(BankContractTerm bankContractTerm, DateRange analysisInterval);

        DateRange GetReworkingBalanceInterval(BankContractTerm bankContractTerm, DateRange analysisInterval, BaseCalendar calendar);
    }
}

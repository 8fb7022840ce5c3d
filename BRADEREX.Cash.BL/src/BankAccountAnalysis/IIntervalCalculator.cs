/*
 * Computes analysis intervals from a start date plus one of three inputs: a contract start and a
 * period length in months, an end date with a proximity formula and calendar, or all of these
 * together. It also derives a reworking balance interval from an analysis interval, an additional
 * reworking days formula and a calendar.
 */
using System;
using MiroLin.BL.SlidingDate;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public interface IIntervalCalculator
    {
        DateRange CalculateAnalysisInterval(DateTime fromDate, DateTime contractStartDate, int numberOfMonthsInPeriod);

        DateRange CalculateAnalysisInterval(DateTime fromDate, DateTime toDate, string proximityFormula, BaseCalendar calendar);

        DateRange CalculateAnalysisInterval(DateTime fromDate, DateTime contractStartDate, int numberOfMonthsInPeriod, string proximityFormula, BaseCalendar calendar);

        DateRange CalculateReworkingBalanceInterval(DateRange analysisInterval, string additionalReworkingDaysFormula, BaseCalendar calendar);
    }
}

/*
 * Describes entities with an optional start date and end date, either of which may be null.
 */
using System;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public interface IDateRangeEntity
    {
        DateTime? StartDate { get; set; }

        DateTime? DateEnd { get; set; }
    }
}

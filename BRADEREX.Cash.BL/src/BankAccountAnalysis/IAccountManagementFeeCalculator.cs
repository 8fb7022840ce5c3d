/*
 * Computes an account management fee for a date range from a fee amount, a periodicity and a
 * payment end-of period, and lists the payment dates between two dates.
 */
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public interface IAccountManagementFeeCalculator
    {
        decimal Calculate(DateTime fromDate, DateTime toDate, Periodicity periodicity, Periodicity paymentEndOf, decimal feeAmount);

        ISet<DateTime> GetDatesOfPaymentDays(DateTime fromDate, DateTime toDate, Periodicity paymentEndOf);
    }
}

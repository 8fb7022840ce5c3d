namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using MiroLin.BL;
    using MiroLin.BL.Exceptions;
    using BRADEREX.Cash.BL;
    using BL;
    using Microsoft.AspNet.OData;
    using MiroLin.OData;


    // <summary>
    // Base statement class for the reports
    // </summary>
    public class BaseStatement
    {
        // <summary>
        // Statement date
        // </summary>
        public DateTime Date
        {
            get;
            set;
        }

        // <summary>
        // Balance
        // </summary>
        public decimal Balance
        {
            get;
            set;
        }

        // <summary>
        // Capitalized balance
        // </summary>
        public decimal CapitalizedBalance
        {
            get;
            set;
        }

        // <summary>
        // Apply interest rate
        // </summary>
        public decimal AppliedRate
        {
            get;
            set;
        }

        // <summary>
        // Debit interests
        // </summary>
        public decimal? DebitInterest
        {
            get;
            set;
        }

        // <summary>
        // Credit interests
        // </summary>
        public decimal? CreditInterest
        {
            get;
            set;
        }
    }


    // <summary>
    // Accrued CalculateRate Report statement element for a day
    // </summary>
    public class AccruedStatement : BaseStatement
    {
        // <summary>
        // N. of days in the application interval
        // </summary>
        public int NumberOfDays
        {
            get;
            set;
        }
    }


    // <summary>
    // Apply Interest Detailed Report statement element for a day
    // </summary>
    public class DetailedStatement : BaseStatement
    {
        // <summary>
        // Cash flow amounts in the day
        // </summary>
        public IEnumerable<decimal> CashFlowAmounts
        {
            get;
            set;
        }
    }
}

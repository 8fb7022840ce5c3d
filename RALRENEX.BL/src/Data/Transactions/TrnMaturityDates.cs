/*
 * Holds the settings of a repeating payment schedule (periodicity, first date, number of payments,
 * end-of-month and prepaid flags) as a mapped component, with a generic mapping and a generic
 * validator that derived component types can reuse. The mapping only sets the column for the
 * payment count. The validator accepts an instance unless end-of-month is set while the first
 * date's day lies outside 27 to 30.
 */
using System;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Engine;
using SR = RALRENEX.BL.SR;

namespace RALRENEX.BL.Data.Transactions
{
    [DisplayResource(typeof(SR), typeof(BRADEREX.Cash.BL.SR))]
    public class TrnMaturityDates : Cmp
    {
        public virtual TrnPeriodicity Periodicity { get; set; }
        public virtual DateTime FirstDate { get; set; }
        public virtual int NumberOfPayments { get; set; }
        public virtual bool EndOfMonth { get; set; }
        public virtual bool Prepaid { get; set; }
    }

    public abstract class TrnMaturityDatesNHibMap<T> : ComponentMapping<T> where T : TrnMaturityDates
    {
        protected TrnMaturityDatesNHibMap()
        {
            // NumberOfPayments is stored in column N_PMTS.
            this.BasePropName(t => t.NumberOfPayments, "N_PMTS");
        }
    }

    public abstract class TrnMaturityDatesValidator<T> : ValidationDefEx<T> where T : TrnMaturityDates
    {
        protected TrnMaturityDatesValidator()
        {
            ValidateInstance.By((cmp, validationContext) =>
            {
                bool result = true;
                // End-of-month is allowed only when FirstDate falls on day 27 to 30.
                if (cmp.EndOfMonth && (cmp.FirstDate.Day < 27 || cmp.FirstDate.Day > 30))
                {
                    result = false;
                    // The error is tied to EndOfMonth so it is reported against that property;
                    // returning false marks the whole instance invalid.
                    validationContext.AddInvalid(SR.ErrorEndOfMonthOptionIsNotAvailableForSuchDate, (T a) => a.EndOfMonth);
                }
                return result;
            });
        }
    }

    /// <summary>
    /// Non-generic forms bound to the base component itself.
    /// </summary>
    public class TrnMaturityDatesNHibMap : TrnMaturityDatesNHibMap<TrnMaturityDates> { }

    public class TrnMaturityDatesValidator : TrnMaturityDatesValidator<TrnMaturityDates> { }
}

/*
 * Defines the column layout and client event hooks for the editable spreadsheet of a long-term
 * transaction's repayment schedule, built on the shared schedule model. Subclasses supply
 * IsFinancing, which decides whether fees and taxes are added to or subtracted from each row's
 * maturity amount. FillColumns starts from the base columns. It then appends hidden flag columns,
 * dated amount and rate columns, and a MaturityAmount column computed by formula. The handler
 * overrides point grid events at methods of one client-side script object.
 */
using System;
using System.Collections.Generic;

using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions.Term;


namespace RALRENEX.Web.Models.Schedule
{
    using SR = RALRENEX.BL.SR;

    public abstract class LongTermScheduleModel : BaseScheduleModel<LongTermScheduleItem>
    {
        /// <summary>
        /// Script expression prefix for the client-side object that receives grid events. Each
        /// handler name is appended straight after it, so it must keep its trailing dot.
        /// </summary>
        private const string EVENTS_HANDLER_BASE = "braderex.moduleData[\"braderex.termTrnCard\"].instance.";

        /// <summary>
        /// Only stores the amount, the prepaid-interest flag and the end date. Nothing is validated
        /// here, so a zero or negative amount is kept as given.
        /// </summary>
        protected LongTermScheduleModel(decimal trnAmount, bool prepaidInterests, DateTime endDate)
        {
            TrnAmount = trnAmount;
            PrepaidInterests = prepaidInterests;
            EndDate = endDate;
        }

        protected abstract bool IsFinancing();

        /// <summary>
        /// Sign put before the Fees and Taxes terms of the MaturityAmount formula. For example,
        /// amortization 1000, interest 50, fees 10 and taxes 5 give 1065 when financing ("+") and
        /// 1035 otherwise ("-").
        /// </summary>
        protected string GetFeesMaturitySign() => IsFinancing() ? "+" : "-";

        protected decimal TrnAmount { get; set; }


        /// <summary>
        /// Wraps the base implementation so the override below can start its own list from the base
        /// columns.
        /// </summary>
        private IReadOnlyList<PaymentScheduleColumn> FillColumnsBase() => base.FillColumns();

        protected override IReadOnlyList<PaymentScheduleColumn> FillColumns()
        {
            var list = new List<PaymentScheduleColumn>();

            // Base columns come first, and the columns below follow in the order they are added.
            list.AddRange(FillColumnsBase());

            // These flag columns are hidden from the user but remain part of the column list.
            list.Add(new PaymentScheduleColumn { Name = "GlobalVersion", ColType = typeof(int), Caption = "GlobalVersion", IsHidden = true });
            list.Add(new PaymentScheduleColumn { Name = "IsManuallyChanged", ColType = typeof(bool), Caption = "IsManuallyChanged", IsHidden = true });
            list.Add(new PaymentScheduleColumn { Name = "IsRegulatedInterest", ColType = typeof(bool), Caption = "IsRegulatedInterest", IsHidden = true });
            list.Add(new PaymentScheduleColumn { Name = "IsEarlyRedemption", ColType = typeof(bool), Caption = "IsEarlyRedemption", IsHidden = true });
            
            
            list.Add(new PaymentScheduleColumn { Name = "IsCarryForward", ColType = typeof(bool), Caption = "IsCarryForward", IsHidden = true });

            list.Add(new PaymentScheduleColumn { Name = "TheorDate", ColType = typeof(DateTime), Caption = SR.TheorDate });
            
            list.Add(new PaymentScheduleColumn { Name = "MaturityDate", ColType = typeof(DateTime), Caption = SR.MaturityDate, ReadOnly = true });
            // Amount columns take their decimal places from GetCcyDecimalsNumber, while the two
            // rate columns further down use a fixed 6.
            list.Add(new PaymentScheduleColumn { Name = "AWP", ColType = typeof(decimal), Caption = SR.AWP, ReadOnly = true, Decimals = GetCcyDecimalsNumber() });
            list.Add(new PaymentScheduleColumn { Name = "Principal", ColType = typeof(decimal), Caption = SR.Principal, ReadOnly = true, Decimals = GetCcyDecimalsNumber() });

            // Initial through MaturityAmount are the columns marked IncludeInTotal, which the
            // totals row works from.
            list.Add(new PaymentScheduleColumn { Name = "Initial", ColType = typeof(decimal), Caption = SR.Initial, IncludeInTotal = true, ReadOnly = true, Decimals = GetCcyDecimalsNumber() });
            list.Add(new PaymentScheduleColumn { Name = "Amortization", ColType = typeof(decimal), Caption = SR.Amortization, IncludeInTotal = true, Decimals = GetCcyDecimalsNumber() });
            list.Add(new PaymentScheduleColumn { Name = "Interest", ColType = typeof(decimal), Caption = SR.Interest, IncludeInTotal = true, Decimals = GetCcyDecimalsNumber() });
            
            list.Add(new PaymentScheduleColumn { Name = "TheoreticalInterest", ColType = typeof(decimal), Caption = SR.TheoreticalInterest, IsHidden = true, Decimals = GetCcyDecimalsNumber() });
           
            list.Add(new PaymentScheduleColumn { Name = "Fees", ColType = typeof(decimal), Caption = SR.Fees, IncludeInTotal = true, Decimals = GetCcyDecimalsNumber() });
            list.Add(new PaymentScheduleColumn { Name = "Taxes", ColType = typeof(decimal), Caption = SR.Taxes, IncludeInTotal = true, Decimals = GetCcyDecimalsNumber() });

            // Filled by a spreadsheet formula in which each INDIRECT(ADDRESS(ROW(), [[Name]]))
            // reads the named column in the same row. The names inside the brackets must stay in
            // step with the Amortization, Interest, Fees and Taxes column names.
            list.Add(new PaymentScheduleColumn
            {
                Name = "MaturityAmount",
                ColType = typeof(decimal),
                Caption = SR.MaturityAmount,
                IncludeInTotal = true,
                Formula = "INDIRECT(ADDRESS(ROW(),[[Amortization]]))"
                + "+INDIRECT(ADDRESS(ROW(),[[Interest]]))"
                + GetFeesMaturitySign() + "INDIRECT(ADDRESS(ROW(),[[Fees]]))"
                + GetFeesMaturitySign() + "INDIRECT(ADDRESS(ROW(),[[Taxes]]))"
                , Decimals = GetCcyDecimalsNumber()
            });

            list.Add(new PaymentScheduleColumn { Name = "Ccy", ColType = typeof(string), Caption = SR.PaymentCcy, ReadOnly = true });

            list.Add(new PaymentScheduleColumn { Name = "Annuity", ColType = typeof(decimal), Caption = "Annuity", IsHidden = true, Decimals = GetCcyDecimalsNumber() });
            
            list.Add(new PaymentScheduleColumn { Name = "AmortizationRate", ColType = typeof(decimal), Caption = SR.AmortizationRate, Decimals = 6 });
            list.Add(new PaymentScheduleColumn { Name = "InterestRate", ColType = typeof(decimal), Caption = SR.InterestRate, Decimals = 6 });
            list.Add(new PaymentScheduleColumn { Name = "IsInterest", ColType = typeof(bool), Caption = SR.IsInterest });
            list.Add(new PaymentScheduleColumn { Name = "DaysNumber", ColType = typeof(int), Caption = SR.DaysNumber, ReadOnly = true });
            list.Add(new PaymentScheduleColumn { Name = "PaymentDate", ColType = typeof(DateTime), Caption = SR.PaymentDate });
            list.Add(new PaymentScheduleColumn { Name = "ActualAmount", ColType = typeof(decimal), Caption = SR.ActualAmount, ReadOnly = true, Decimals = GetCcyDecimalsNumber() });
            list.Add(new PaymentScheduleColumn { Name = "Discrepancy", ColType = typeof(decimal), Caption = MiroLin.Tech.BL.SR.Discrepancy, ReadOnly = true, Decimals = GetCcyDecimalsNumber() });
            
            return list;
        }

        /// <summary>
        /// Each handler string is the shared prefix plus a method name, so the client object must
        /// expose termBorrowingOnChange, termBorrowingOnDeleteRow and onRecalculate.
        /// </summary>
        protected override string GetOnChangeHandler() => GetEventsHandlerBase() + "termBorrowingOnChange";

        protected override string GetOnDeleteRowHandler() => GetEventsHandlerBase() + "termBorrowingOnDeleteRow";

        protected override string GetOnRecalculateHandler() => GetEventsHandlerBase() + "onRecalculate";

        protected static string GetEventsHandlerBase() => EVENTS_HANDLER_BASE;
    }
}

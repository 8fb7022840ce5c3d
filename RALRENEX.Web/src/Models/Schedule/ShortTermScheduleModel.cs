/*
 * Defines the grid columns and client event hooks shared by short-term transaction payment
 * schedules, and leaves subclasses to say whether the deal is financing. FillColumns starts from
 * the base schedule's columns, then appends hidden bookkeeping flags, dates, amount columns, rate
 * fields and payment columns in a fixed order. The MaturityAmount column carries a spreadsheet
 * formula whose fees and taxes sign comes from IsFinancing, so the subclass's answer decides
 * whether those amounts add to or reduce the total. Every handler name is prefixed with one
 * JavaScript path into the client module registry.
 */
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web.Controllers.Tools;
using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.Web.Controllers;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Controllers.ExtentionController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using System;
using System.Collections.Generic;

namespace RALRENEX.Web.Models.Schedule
{
    using SR = RALRENEX.BL.SR;

    public abstract class ShortTermScheduleModel : BaseScheduleModel<ShortTermScheduleItem>
    {
        /// <summary>
        /// This is a JavaScript expression that reaches the short-term transaction card module
        /// instance. A handler string is this prefix followed by a method name, for example the
        /// prefix plus "onRecalculate".
        /// </summary>
        private const string EVENTS_HANDLER_BASE = "braderex.moduleData[\"braderex.shortTermTrnCard\"].instance.";
        /// <summary>
        /// Queried by GetFeesMaturitySign, which FillColumns calls twice while building the
        /// maturity formula.
        /// </summary>
        protected abstract bool IsFinancing();

        protected ShortTermScheduleModel(bool prepaidInterests, DateTime endDate)
        {
            PrepaidInterests = prepaidInterests;
            EndDate = endDate;
        }

        protected string GetFeesMaturitySign()
        {
            return IsFinancing() ? "+" : "-";
        }

        /// <summary>
        /// The base FillColumns is called non-virtually here, so it returns the parent's columns
        /// and never recurses into the override below.
        /// </summary>
        IReadOnlyList<PaymentScheduleColumn> FillColumnsBase()
        {
            return base.FillColumns();
        }

        protected override IReadOnlyList<PaymentScheduleColumn> FillColumns()
        {
            var cols = new List<PaymentScheduleColumn>();

            // The base columns come first, and the short-term columns follow in the order they are
            // added here.
            cols.AddRange(FillColumnsBase());

            // Hidden columns carry the row version and the per-row flags in the grid data without
            // displaying them.
            cols.Add(new PaymentScheduleColumn { Name = "GlobalVersion", ColType = typeof(int), Caption = "GlobalVersion", IsHidden = true });
            cols.Add(new PaymentScheduleColumn { Name = "IsManuallyChanged", ColType = typeof(bool), Caption = "IsManuallyChanged", IsHidden = true });
            cols.Add(new PaymentScheduleColumn { Name = "IsRegulatedInterest", ColType = typeof(bool), Caption = "IsRegulatedInterest", IsHidden = true });
            cols.Add(new PaymentScheduleColumn { Name = "IsEarlyRedemption", ColType = typeof(bool), Caption = "IsEarlyRedemption", IsHidden = true });
            cols.Add(new PaymentScheduleColumn { Name = "IsCarryForward", ColType = typeof(bool), Caption = "IsCarryForward", IsHidden = true });

            // Among the date columns, TheorDate and PaymentDate stay editable, while MaturityDate
            // is read-only.
            cols.Add(new PaymentScheduleColumn { Name = "TheorDate", ColType = typeof(DateTime), Caption = SR.TheorDate });
            cols.Add(new PaymentScheduleColumn { Name = "MaturityDate", ColType = typeof(DateTime), Caption = SR.MaturityDate, ReadOnly = true });
            // Amount columns take their precision from the currency via GetCcyDecimalsNumber.
            cols.Add(new PaymentScheduleColumn { Name = "AWP", ColType = typeof(decimal), Caption = SR.AWP, ReadOnly = true, Decimals = GetCcyDecimalsNumber() });
            cols.Add(new PaymentScheduleColumn { Name = "Principal", ColType = typeof(decimal), Caption = SR.Principal, ReadOnly = true, Decimals = GetCcyDecimalsNumber() });

            // Initial, Amortization, Interest, Fees, Taxes and MaturityAmount are flagged
            // IncludeInTotal and add to the totals row.
            cols.Add(new PaymentScheduleColumn { Name = "Initial", ColType = typeof(decimal), Caption = SR.Initial, IncludeInTotal = true, ReadOnly = true, Decimals = GetCcyDecimalsNumber() });
            cols.Add(new PaymentScheduleColumn { Name = "Amortization", ColType = typeof(decimal), Caption = SR.Amortization, IncludeInTotal = true, Decimals = GetCcyDecimalsNumber() });
            cols.Add(new PaymentScheduleColumn { Name = "Interest", ColType = typeof(decimal), Caption = SR.Interest, IncludeInTotal = true, Decimals = GetCcyDecimalsNumber() });
            cols.Add(new PaymentScheduleColumn { Name = "TheoreticalInterest", ColType = typeof(decimal), Caption = SR.TheoreticalInterest, IsHidden = true, Decimals = GetCcyDecimalsNumber() });
            cols.Add(new PaymentScheduleColumn { Name = "Fees", ColType = typeof(decimal), Caption = SR.Fees, IncludeInTotal = true, Decimals = GetCcyDecimalsNumber() });
            cols.Add(new PaymentScheduleColumn { Name = "Taxes", ColType = typeof(decimal), Caption = SR.Taxes, IncludeInTotal = true, Decimals = GetCcyDecimalsNumber() });
            // The formula sums Amortization and Interest in the current row and applies the fees
            // sign to Fees and Taxes. With amortization 1000, interest 50, fees 10 and taxes 5, it
            // gives 1065 for a financing deal and 1035 otherwise.
            cols.Add(new PaymentScheduleColumn {
                Name = "MaturityAmount",
                ColType = typeof(decimal),
                Caption = SR.MaturityAmount,
                IncludeInTotal = true,
                Formula = "INDIRECT(ADDRESS(ROW(),[[Amortization]]))+INDIRECT(ADDRESS(ROW(),[[Interest]]))"
		            + GetFeesMaturitySign() + "INDIRECT(ADDRESS(ROW(),[[Fees]]))"
		            + GetFeesMaturitySign() + "INDIRECT(ADDRESS(ROW(),[[Taxes]]))",
                Decimals = GetCcyDecimalsNumber()
            });

            cols.Add(new PaymentScheduleColumn { Name = "Ccy", ColType = typeof(string), Caption = SR.PaymentCcy, ReadOnly = true });

            // InterestRate uses a fixed six decimals rather than the currency precision.
            cols.Add(new PaymentScheduleColumn { Name = "InterestRate", ColType = typeof(decimal), Caption = SR.InterestRate, Decimals = 6 });
            cols.Add(new PaymentScheduleColumn { Name = "IsInterest", ColType = typeof(bool), Caption = SR.IsInterest });
            cols.Add(new PaymentScheduleColumn { Name = "DaysNumber", ColType = typeof(int), Caption = SR.DaysNumber, ReadOnly = true });

            cols.Add(new PaymentScheduleColumn { Name = "PaymentDate", ColType = typeof(DateTime), Caption = SR.PaymentDate });
            cols.Add(new PaymentScheduleColumn { Name = "ActualAmount", ColType = typeof(decimal), Caption = SR.ActualAmount, ReadOnly = true, Decimals = GetCcyDecimalsNumber() });
            // This caption comes from the MiroLin.Tech resource class, because the SR alias in
            // this file points to RALRENEX.BL.SR.
            cols.Add(new PaymentScheduleColumn { Name = "Discrepancy", ColType = typeof(decimal), Caption = MiroLin.Tech.BL.SR.Discrepancy, ReadOnly = true, Decimals = GetCcyDecimalsNumber() });

            return cols;
        }

        /// <summary>
        /// The change, row-delete and recalculate callbacks all resolve through the same module
        /// instance prefix.
        /// </summary>
        protected override string GetOnChangeHandler()
        {
            return GetEventsHandlerBase() + "shortTermOnChange";
        }

        protected override string GetOnDeleteRowHandler()
        {
            return GetEventsHandlerBase() + "shortTermOnDeleteRow";
        }

        protected override string GetOnRecalculateHandler()
        {
            return GetEventsHandlerBase() + "onRecalculate";
        }

        /// <summary>
        /// The method is static and protected so derived models can build the handler strings in
        /// their action lists.
        /// </summary>
        protected static string GetEventsHandlerBase()
        {
            return EVENTS_HANDLER_BASE;
        }
    }
}

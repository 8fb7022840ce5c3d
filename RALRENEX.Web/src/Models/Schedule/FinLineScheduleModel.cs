/*
 * Builds the spreadsheet column set for a financing-line payment schedule on top of the base
 * payment schedule model, and names the client-side script functions for cell change, row deletion
 * and recalculation. FillColumns puts the base columns first and then appends fixed columns. Five
 * of these are amount columns that start with IncludeInTotal set. Before the totals row is
 * written, AddTotalsRow clears that flag on each amount column whose nonzero values are not in
 * exactly one currency, then hands over to the base totals logic. The flag update finds columns by
 * name in the inherited Columns, so it must stay in step with the names added in FillColumns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Kendo.Mvc.UI.Fluent;
using RALRENEX.BL;

namespace RALRENEX.Web.Models.Schedule
{
    using SR = RALRENEX.BL.SR;

    /// <summary>
    /// FinLine schedule model
    /// </summary>
    public abstract class FinLineScheduleModel : BasePaymentScheduleModel<FinLineScheduleItem>
    {
        /// <summary>
        /// Script expression prefix shared by every handler name. The handler getters append a
        /// function name, so onRecalculate yields
        /// braderex.moduleData["braderex.finLineCard"].instance.onRecalculate.
        /// </summary>
        private const string EVENTS_HANDLER_BASE = "braderex.moduleData[\"braderex.finLineCard\"].instance.";

        /// <summary>
        /// The currency check runs on every call, before the base class lays out the totals row, so
        /// the flags reflect the current Data. It only clears flags and never sets one back to
        /// true.
        /// </summary>
        protected override int AddTotalsRow(SpreadsheetSheetRowFactory rowFactory, int curRowIndex, int startRow, int endRow)
        {
            if (rowFactory == null) throw new ArgumentNullException("rowFactory");

            UpdateIncludeInTotalFlagAccordingData();

            return base.AddTotalsRow(rowFactory, curRowIndex, startRow, endRow);
        }

        /// <summary>
        /// A column keeps its total only when its nonzero amounts share exactly one currency. With
        /// Data empty, or with no nonzero amount, the count is zero, so the flag is cleared too.
        /// Example: amounts of 100 EUR and 50 USD give two currencies, so there is no total.
        /// </summary>
        private void UpdateIncludeInTotalFlagAccordingData()
        {
            // Only nonzero amounts take part. A zero amount in another currency
            // does not block the total.
            var isOneTimeAmountIncluded = Data.Where(x => x.OneTimeAmount != 0).Select(x => x.Ccy).Distinct().Count() == 1;
            var isPeriodicAmountIncluded = Data.Where(x => x.PeriodicAmount != 0).Select(x => x.Ccy).Distinct().Count() == 1;
            var isAuthorizationAmountIncluded = Data.Where(x => x.AuthorizationAmount != 0).Select(x => x.Ccy).Distinct().Count() == 1;
            var isUtilizationAmountIncluded = Data.Where(x => x.UtilizationAmount != 0).Select(x => x.Ccy).Distinct().Count() == 1;
            var isNonUtilizationAmountIncluded = Data.Where(x => x.NonUtilizationAmount != 0).Select(x => x.Ccy).Distinct().Count() == 1;
            

            // First throws InvalidOperationException if Columns holds no column with this name, so
            // renaming or dropping one of these columns in FillColumns breaks every totals row.
            if (!isOneTimeAmountIncluded) Columns.First(x => x.Name == nameof(FinLineScheduleItem.OneTimeAmount)).IncludeInTotal = false;
            if (!isPeriodicAmountIncluded) Columns.First(x => x.Name == nameof(FinLineScheduleItem.PeriodicAmount)).IncludeInTotal = false;
            if (!isAuthorizationAmountIncluded) Columns.First(x => x.Name == nameof(FinLineScheduleItem.AuthorizationAmount)).IncludeInTotal = false;
            if (!isUtilizationAmountIncluded) Columns.First(x => x.Name == nameof(FinLineScheduleItem.UtilizationAmount)).IncludeInTotal = false;
            if (!isNonUtilizationAmountIncluded) Columns.First(x => x.Name == nameof(FinLineScheduleItem.NonUtilizationAmount)).IncludeInTotal = false;
        }

        /// <summary>
        /// Gives FillColumns the base class column list so that those columns come before the
        /// financing-line ones.
        /// </summary>
        private IReadOnlyList<PaymentScheduleColumn> FillColumnsBase()
        {
            return base.FillColumns();
        }

        protected override IReadOnlyList<PaymentScheduleColumn> FillColumns()
        {
            var cols = new List<PaymentScheduleColumn>();

            cols.AddRange(FillColumnsBase());
            cols.Add(new PaymentScheduleColumn { Name = nameof(FinLineScheduleItem.MaturityDate), ColType = typeof(DateTime), Caption = SR.MaturityDate, ReadOnly = true });
            // The five amount columns start with IncludeInTotal set, and AddTotalsRow may later
            // clear it per column. ActualAmount and Discrepancy do not set it.
            cols.Add(new PaymentScheduleColumn { Name = nameof(FinLineScheduleItem.OneTimeAmount), ColType = typeof(decimal), Caption = SR.OneTimeAmount, ReadOnly = true, Decimals = GetCcyDecimalsNumber(), IncludeInTotal = true });
            cols.Add(new PaymentScheduleColumn { Name = nameof(FinLineScheduleItem.PeriodicAmount), ColType = typeof(decimal), Caption = SR.PeriodicAmount, ReadOnly = true, Decimals = GetCcyDecimalsNumber(), IncludeInTotal = true });
            cols.Add(new PaymentScheduleColumn { Name = nameof(FinLineScheduleItem.AuthorizationAmount), ColType = typeof(decimal), Caption = SR.PercentOfAuthorization, ReadOnly = true, Decimals = GetCcyDecimalsNumber(), IncludeInTotal = true });
            cols.Add(new PaymentScheduleColumn { Name = nameof(FinLineScheduleItem.UtilizationAmount), ColType = typeof(decimal), Caption = SR.PercentOfUtilization, ReadOnly = true, Decimals = GetCcyDecimalsNumber(), IncludeInTotal = true });
            cols.Add(new PaymentScheduleColumn { Name = nameof(FinLineScheduleItem.NonUtilizationAmount), ColType = typeof(decimal), Caption = SR.PercentOfNonUtilization, ReadOnly = true, Decimals = GetCcyDecimalsNumber(), IncludeInTotal = true });
            cols.Add(new PaymentScheduleColumn { Name = nameof(FinLineScheduleItem.Ccy), ColType = typeof(string), Caption = SR.PaymentCcy, ReadOnly = true });
            // PaymentDate is the only column added here that does not set ReadOnly to true.
            cols.Add(new PaymentScheduleColumn { Name = nameof(FinLineScheduleItem.PaymentDate), ColType = typeof(DateTime), Caption = SR.PaymentDate });
            cols.Add(new PaymentScheduleColumn { Name = nameof(FinLineScheduleItem.ActualAmount), ColType = typeof(decimal), Caption = SR.ActualAmount, ReadOnly = true, Decimals = GetCcyDecimalsNumber() });
            // This caption comes from MiroLin.Tech.BL.SR, not from the RALRENEX.BL.SR alias used
            // for the other captions.
            cols.Add(new PaymentScheduleColumn { Name = nameof(FinLineScheduleItem.Discrepancy), ColType = typeof(decimal), Caption = MiroLin.Tech.BL.SR.Discrepancy, ReadOnly = true, Decimals = GetCcyDecimalsNumber() });

            return cols;
        }

        /// <summary>
        /// The change and delete-row handlers point at the shortTerm-prefixed functions of the same
        /// script instance.
        /// </summary>
        protected override string GetOnChangeHandler()
        {
            return $"{GetEventsHandlerBase()}shortTermOnChange";
        }

        protected override string GetOnDeleteRowHandler()
        {
            return $"{GetEventsHandlerBase()}shortTermOnDeleteRow";
        }

        protected override string GetOnRecalculateHandler()
        {
            return $"{GetEventsHandlerBase()}onRecalculate";
        }

        /// <summary>
        /// Protected and static so that subclasses can build further handler names on the same
        /// prefix.
        /// </summary>
        protected static string GetEventsHandlerBase()
        {
            return EVENTS_HANDLER_BASE;
        }
    }
}

/*
 * Configures the spreadsheet grid for a term transaction's payments: a hidden Id, a date, a
 * read-only currency and a totalled Amount, with 50 trailing empty rows and a fixed 300px height.
 * Grid events go to methods on the same client object used by the long-term schedule. AddTotalsRow
 * lets the base add its totals row first. It then appends one extra row, in which each totalled
 * column gets a formula built from GetCoords of the previous column in that row and of its own
 * column one row up.
 */
using AutoMapper;

using BRADEREX.GeneralSetup.BL;
using Kendo.Mvc.UI.Fluent;

using MiroLin.Tools;
using RALRENEX.BL.Data.Transactions.Term;
using RALRENEX.BL.Schedule;

using ALRIMEX.Web.Main;

using System;
using System.Collections.Generic;


namespace RALRENEX.Web.Models.Schedule.Payments
{
    public class TermTrnPaymentModel : BasePaymentScheduleModel<TermTrnPaymentItem>
    {
        private const string EVENTS_HANDLER_BASE = "braderex.moduleData[\"braderex.termTrnCard\"].instance.";


        public override string GetStyle()
        {
            return "height:300px;";
        }

        public override int GetLastEmptyRows() => 50;

        protected static string GetEventsHandlerBase() => EVENTS_HANDLER_BASE;

        protected override string GetOnChangeHandler() => GetEventsHandlerBase() + "termBorrowingPaymentOnChange";

        protected override string GetOnDeleteRowHandler() => GetEventsHandlerBase() + "termBorrowingPaymentOnDeleteRow";

        protected override string GetOnInsertRowHandler() => GetEventsHandlerBase() + "termBorrowingPaymentOnInsertRow";

        /// <summary>
        /// This column order is the order j walks in AddTotalsRow. Ccy sitting directly before
        /// Amount is what puts the zero cell next to the Amount formula.
        /// </summary>
        protected override IReadOnlyList<PaymentScheduleColumn> FillColumns()
        {
            return new[]
            {
                new PaymentScheduleColumn { Name = "Id", ColType = typeof(long), Caption = "Id", IsHidden = true },
                new PaymentScheduleColumn { Name = "PayDate", ColType = typeof(DateTime), Caption = SR.Date },
                new PaymentScheduleColumn { Name = "Ccy", ColType = typeof(string), Caption = RALRENEX.BL.SR.PaymentCcy, ReadOnly = true },
                new PaymentScheduleColumn { Name = "Amount", ColType = typeof(decimal), Caption = RALRENEX.BL.SR.Amount, IncludeInTotal = true, Decimals = GetCcyDecimalsNumber() }
            };
        }

        protected override int AddTotalsRow(SpreadsheetSheetRowFactory rowFactory, int curRowIndex, int startRow,
            int endRow)
        {

            // Checked before calling the base, so a null factory fails here with this parameter
            // name.
            if (rowFactory == null)
            {
                throw new ArgumentNullException(nameof(rowFactory));
            }
            // The base adds its own totals row and returns an index. The extra row's formulas use
            // that index for column k-1 and the index minus one for column k, and the method
            // finally returns the index plus one.
            curRowIndex = base.AddTotalsRow(rowFactory, curRowIndex, startRow, endRow);

            rowFactory
                .Add()
                .Cells(
                    cells =>
                    {
                        // Records whether the single Gap label has been placed. Only the first
                        // visible column that is neither totalled nor followed by a totalled
                        // column gets it.
                        bool cols = false;
                        // Advances together with j, so it always equals j inside the formulas.
                        int k = 0;

                        for (int j = 0; j < Columns.Count; j++)
                        {
                            // Every column gets a bold, disabled cell with borders, so no cell of
                            // the extra row can be edited.
                            var cellBldr = cells
                                .Add()
                                .BorderRight(ConfigBStyle)
                                .BorderBottom(ConfigBStyle)
                                .VerticalAlign(Kendo.Mvc.UI.SpreadsheetVerticalAlign.Top)
                                .Bold(true)
                                .Enable(false);

                            // A column followed by a totalled column gets a 0 in white text,
                            // formatted like that neighbour, to act as the left operand of the
                            // neighbour's formula. This branch wins even when the column is itself
                            // totalled.
                            if ((j < (Columns.Count - 1)) && Columns[j + 1].IncludeInTotal)
                            {
                                cellBldr
                                    .Value(0)
                                    .Color("#fff");

                                if (!string.IsNullOrEmpty(Columns[j + 1].Format))
                                {
                                    cellBldr.Format(Columns[j + 1].Format);
                                }
                            }
                            else if (Columns[j].IncludeInTotal)
                            {
                                // With the columns above, Amount is index 3, so its formula is
                                // GetCoords(2, curRowIndex) - GetCoords(3, curRowIndex - 1), and
                                // the Ccy cell holds the 0.
                                cellBldr
                                    .Formula(GetCoords(k - 1, curRowIndex) + "-" + GetCoords(k, curRowIndex - 1));

                                if (!string.IsNullOrEmpty(Columns[j].Format))
                                {
                                    cellBldr.Format(Columns[j].Format);
                                }
                            }
                            else if (!Columns[j].IsHidden && !cols)
                            {
                                cellBldr
                                   .Value("Gap");
                                cols = true;
                            }

                            k++;
                        }
                    } 
                );

            // Returns the index after this extra row so that later rows follow it.
            return ++curRowIndex;

        }
    }
}

/*
 * Describes the movable leasing payment schedule grid. It builds the validate, recalculate and
 * export URLs from MovableLeasingController and MovableLeasingScheduleController, and lists the
 * grid columns. Every client callback is a method name appended to one constant prefix. In edit
 * mode the grid offers recalculate and export; view-only mode offers export alone. The columns
 * keep the base set first and append leasing-specific ones, some of which are spreadsheet formulas
 * over other columns of the same row.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using AutoMapper;
using MiroLin.Web.Controllers.Tools;
using RALRENEX.BL.Schedule;
using RALRENEX.Web.Controllers;
using RALRENEX.Web.Models.Transactions;
using ALRIMEX.Web.Main.Controllers.ExtentionController;
using NHibernate.Validator.Constraints;

namespace RALRENEX.Web.Models.Schedule
{
    public class MovableLeasingScheduleModel : BaseScheduleModel<MovableLeasingScheduleItem>
    {
        /// <summary>
        /// Prefix for every client handler string returned here, so it must end with the dot.
        /// Changing it redirects all callbacks at once.
        /// </summary>
        private const string EVENTS_HANDLER_BASE = "braderex.moduleData[\"braderex.movableLeasingCard\"].instance.";

        /// <summary>
        /// The null argument only fills the Validate parameter so the action can be named inside
        /// the lambda.
        /// </summary>
        public override string GetValidateUrl()
        {
            return ControllerTools.GetControllerActionLink<MovableLeasingController>
                        (eReference => eReference.Validate(null)
                        );
        }

        /// <summary>
        /// Targets RecalculateScheduleAll, a different action from the RecalculateSchedule used by
        /// the edit-mode Recalculate button.
        /// </summary>
        public override string GetRecalculateAllUrl()
        {
            return ControllerTools.GetControllerActionLink<MovableLeasingController>
                        (eReference => eReference.RecalculateScheduleAll(null)
                        );
        }

        /// <summary>
        /// Edit mode gets two actions in this order: recalculate, then export. The export link is
        /// resolved through the IUserExportController&lt;long&gt; extension action on
        /// MovableLeasingScheduleController rather than on the leasing controller.
        /// </summary>
        protected override IReadOnlyList<PaymentScheduleAction> FillActionsForEdit()
        {
            return new[]
            {
                new PaymentScheduleAction
                {
                    Name = SR.Recalculate,
                    Url = ControllerTools.GetControllerActionLink<MovableLeasingController>(eReference => eReference.RecalculateSchedule(null)),
                    Handler = GetEventsHandlerBase() + "recalculate"
                },
                new PaymentScheduleAction
                {
                    Name = SR.ExportSchedule,
                    Url = ControllerTools.GetControllerActionLinkOnExtensionAction<MovableLeasingScheduleController, IUserExportController<long>>(x => x.GetExcel(null, null)),
                    Handler = GetEventsHandlerBase() + "scheduleExport"
                }
            };
        }

        /// <summary>
        /// Same export action as in edit mode, but without Recalculate, so a view-only grid cannot
        /// trigger a recalculation.
        /// </summary>
        protected override IReadOnlyList<PaymentScheduleAction> FillActionsForViewOnly()
        {
            return new[]
            {
                new PaymentScheduleAction
                {
                    Name = SR.ExportSchedule,
                    Url = ControllerTools.GetControllerActionLinkOnExtensionAction<MovableLeasingScheduleController, IUserExportController<long>>(x => x.GetExcel(null, null)),
                    Handler = GetEventsHandlerBase() + "scheduleExport"
                }
            };
        }

        /// <summary>
        /// The modal lives on the schedule controller, the same one that serves the Excel export
        /// itself.
        /// </summary>
        public override string GetScheduleExortModalUrl()
        {
            return ControllerTools.GetControllerActionLink<MovableLeasingScheduleController>(x => x.GetExcelSettingsModal(true, null));
        }

        /// <summary>
        /// Returns the inherited column list unchanged so the override below can extend it.
        /// </summary>
        private IReadOnlyList<PaymentScheduleColumn> FillColumnsBase()
        {
            return base.FillColumns();
        }

        protected override IReadOnlyList<PaymentScheduleColumn> FillColumns()
        {
            var result = new List<PaymentScheduleColumn>();
            // Base columns go in first, so the leasing columns always follow them in the list.
            result.AddRange(FillColumnsBase());
            // These bookkeeping columns are hidden, so their captions are just their names.
            result.Add(new PaymentScheduleColumn { Name = "GlobalVersion", ColType = typeof(int), Caption = "GlobalVersion", IsHidden = true });
            result.Add(new PaymentScheduleColumn { Name = "ItemType", ColType = typeof(byte), Caption = "ItemType", IsHidden = true });
            result.Add(new PaymentScheduleColumn { Name = "IsManuallyChanged", ColType = typeof(bool), Caption = "IsManuallyChanged", IsHidden = true });
            result.Add(new PaymentScheduleColumn { Name = "IsRegulatedInterest", ColType = typeof(bool), Caption = "IsRegulatedInterest", IsHidden = true });
            result.Add(new PaymentScheduleColumn { Name = "IsEarlyRedemption", ColType = typeof(bool), Caption = "IsEarlyRedemption", IsHidden = true });
            result.Add(new PaymentScheduleColumn { Name = "IsCarryForward", ColType = typeof(bool), Caption = "IsCarryForward", IsHidden = true });
            // Visible columns take localized captions from the RALRENEX business-layer resources.
            result.Add(new PaymentScheduleColumn { Name = "TheorDate", ColType = typeof(DateTime), Caption = RALRENEX.BL.SR.TheorDate });
            result.Add(new PaymentScheduleColumn { Name = "MaturityDate", ColType = typeof(DateTime), Caption = RALRENEX.BL.SR.MaturityDate, ReadOnly = true });
            // Money columns use the currency's decimal count from GetCcyDecimalsNumber instead of
            // a fixed precision.
            result.Add(new PaymentScheduleColumn { Name = "AWP", ColType = typeof(decimal), Caption = RALRENEX.BL.SR.AWP, ReadOnly = true, Decimals = GetCcyDecimalsNumber() });
            result.Add(new PaymentScheduleColumn { Name = "Principal", ColType = typeof(decimal), Caption = RALRENEX.BL.SR.Principal, ReadOnly = true, Decimals = GetCcyDecimalsNumber() });
            // Columns flagged IncludeInTotal take part in the grid's totals.
            result.Add(new PaymentScheduleColumn { Name = "Amortization", ColType = typeof(decimal), Caption = RALRENEX.BL.SR.Amortization, IncludeInTotal = true, Decimals = GetCcyDecimalsNumber() });
            result.Add(new PaymentScheduleColumn { Name = "Interest", ColType = typeof(decimal), Caption = RALRENEX.BL.SR.Interest, IncludeInTotal = true, Decimals = GetCcyDecimalsNumber() });
            // Each [[Name]] placeholder stands for another column's position, since ADDRESS(ROW(),
            // n) needs a column number. So NetRent equals Amortization plus Interest on the same
            // row, for example 100 + 20 = 120.
            result.Add(new PaymentScheduleColumn { Name = "NetRent", ColType = typeof(decimal), Caption = RALRENEX.BL.SR.NetRent, IncludeInTotal = true, Formula = "INDIRECT(ADDRESS(ROW(),[[Amortization]]))+INDIRECT(ADDRESS(ROW(),[[Interest]]))", Decimals = GetCcyDecimalsNumber() });
            result.Add(new PaymentScheduleColumn { Name = "TheoreticalInterest", ColType = typeof(decimal), Caption = RALRENEX.BL.SR.TheoreticalInterest, IsHidden = true, Decimals = GetCcyDecimalsNumber() });
            result.Add(new PaymentScheduleColumn { Name = "Taxes", ColType = typeof(decimal), Caption = RALRENEX.BL.SR.Taxes, IncludeInTotal = true, Decimals = GetCcyDecimalsNumber() });
            // Builds on NetRent, so NetRent must stay defined. With NetRent 120 and Taxes 24,
            // RentIT is 144.
            result.Add(new PaymentScheduleColumn { Name = "RentIT", ColType = typeof(decimal), Caption = RALRENEX.BL.SR.RentIT, IncludeInTotal = true, Formula = "INDIRECT(ADDRESS(ROW(),[[NetRent]]))+INDIRECT(ADDRESS(ROW(),[[Taxes]]))", Decimals = GetCcyDecimalsNumber() });
            result.Add(new PaymentScheduleColumn { Name = "Fees", ColType = typeof(decimal), Caption = RALRENEX.BL.SR.Fees, IncludeInTotal = true, Decimals = GetCcyDecimalsNumber() });
            // Sums the four parts directly rather than through RentIT. With 100 + 20 + 5 fees + 24
            // taxes it gives 149.
            result.Add(new PaymentScheduleColumn { Name = "MaturityAmount", ColType = typeof(decimal), Caption = RALRENEX.BL.SR.MaturityAmount, IncludeInTotal = true, Formula = "INDIRECT(ADDRESS(ROW(),[[Amortization]]))+INDIRECT(ADDRESS(ROW(),[[Interest]]))+INDIRECT(ADDRESS(ROW(),[[Fees]]))+INDIRECT(ADDRESS(ROW(),[[Taxes]]))", Decimals = GetCcyDecimalsNumber() });
            result.Add(new PaymentScheduleColumn { Name = "GuarantyPayment", ColType = typeof(decimal), Caption = RALRENEX.BL.SR.GuarantyPayment, Decimals = GetCcyDecimalsNumber() });
            result.Add(new PaymentScheduleColumn { Name = "Ccy", ColType = typeof(string), Caption = RALRENEX.BL.SR.PaymentCcy, ReadOnly = true });
            // Rates use a fixed six decimals whatever the currency.
            result.Add(new PaymentScheduleColumn { Name = "CalcRate", ColType = typeof(decimal), Caption = RALRENEX.BL.SR.CalcRate, Decimals = 6 });
            result.Add(new PaymentScheduleColumn { Name = "InterestRate", ColType = typeof(decimal), Caption = RALRENEX.BL.SR.InterestRate, Decimals = 6 });
            result.Add(new PaymentScheduleColumn { Name = "IsInterest", ColType = typeof(bool), Caption = RALRENEX.BL.SR.IsInterest });
            result.Add(new PaymentScheduleColumn { Name = "DaysNumber", ColType = typeof(int), Caption = RALRENEX.BL.SR.DaysNumber, ReadOnly = true });
            result.Add(new PaymentScheduleColumn { Name = "PaymentDate", ColType = typeof(DateTime), Caption = RALRENEX.BL.SR.PaymentDate });
            result.Add(new PaymentScheduleColumn { Name = "ActualAmount", ColType = typeof(decimal), Caption = RALRENEX.BL.SR.ActualAmount, ReadOnly = true, Decimals = GetCcyDecimalsNumber() });
            // This caption comes from the MiroLin.Tech resource set, not the RALRENEX one.
            result.Add(new PaymentScheduleColumn { Name = "Discrepancy", ColType = typeof(decimal), Caption = MiroLin.Tech.BL.SR.Discrepancy, ReadOnly = true, Decimals = GetCcyDecimalsNumber() });

            return result;
        }

        /// <summary>
        /// The client instance must define termBorrowingOnChange, and likewise the two handlers
        /// below.
        /// </summary>
        protected override string GetOnChangeHandler()
        {
            return GetEventsHandlerBase() + "termBorrowingOnChange";
        }

        protected override string GetOnDeleteRowHandler()
        {
            return GetEventsHandlerBase() + "termBorrowingOnDeleteRow";
        }

        protected override string GetOnRecalculateHandler()
        {
            return GetEventsHandlerBase() + "onRecalculate";
        }

        /// <summary>
        /// Protected and static so derived models can build handler names from the same prefix.
        /// </summary>
        protected static string GetEventsHandlerBase()
        {
            return EVENTS_HANDLER_BASE;
        }
    }
}

/*
 * Represents one financing-line schedule row by combining the base schedule item with the
 * IFinLineScheduleData currency, amounts and payment date, and reports the row as not editable
 * once it has actuals.
 */
using RALRENEX.BL.Data.FinLines.Schedule;
using RALRENEX.Web.Controllers;
using RALRENEX.Web.Models.CreditLines;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using System;
using System.Linq.Expressions;

namespace RALRENEX.Web.Models.Schedule
{
    public class FinLineScheduleItem : BaseScheduleItem, IFinLineScheduleData
    {
        public DateTime MaturityDate { get; set; }

        #region IFinLineScheduleData
        public string Ccy { get; set; }
        public decimal OneTimeAmount { get; set; }
        public decimal PeriodicAmount { get; set; }
        public decimal AuthorizationAmount { get; set; }
        public decimal UtilizationAmount { get; set; }
        public decimal NonUtilizationAmount { get; set; }
        public decimal ActualAmount { get; set; }
        public decimal Discrepancy { get; set; }
        public DateTime PaymentDate { get; set; }
        public bool HasActuals { get; set; } 
        #endregion

        /// <summary>
        /// This value is derived only from HasActuals and has no setter: it is false when
        /// HasActuals is true and true otherwise, so changing HasActuals is the only way to change
        /// it.
        /// </summary>
        public override bool IsEditable { get => !HasActuals; }

    }
}

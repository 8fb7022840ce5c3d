using System;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.Web.Controllers;
using MiroLin.Web.Controllers.Tools;

namespace BRADEREX.Cash.Web.Models.CashGrid
{
    /// <summary>
    /// The cash grid's periodic flows dialog: the values it opens with and posts back (as "periodicModel") to create one
    /// flow of an account, flow code and budget code (their ids) at each date its frequency formula gives.
    /// </summary>
    public class PeriodicDialogModel
    {
        public string Account { get; set; }
        public string FlowCode { get; set; }
        public string BudgetCode { get; set; }
        public CashFlowStatus Status { get; set; }
        public decimal Amount { get; set; }
        public DateTime StartDate { get; set; } = DateTime.Today;
        /// <summary>With an end date the flows run up to it; without one FlowsNumber flows are made.</summary>
        public DateTime? EndDate { get; set; }
        public int FlowsNumber { get; set; }
        /// <summary>The sliding-date formula that gives each flow's date from a base date.</summary>
        public string Frequency { get; set; }
        /// <summary>The start date itself is one more flow's date.</summary>
        public bool IncludeFirst { get; set; }

        // The pickers offer every cash account, flow code and budget code: no prefilter narrows them.
        public string GetAccFilter() => null;
        public string GetFlowCodeFilter() => null;
        public string GetBudgetCodeFilter() => null;

        public static string GetCreateUrl()
        {
            return ControllerTools.GetControllerActionLink<CashGridController>(c => c.CreatePeriodicFlows(null, false), null);
        }
    }
}

/*
 * Lists the credit line view model properties that schedule handling leaves out: the four
 * all/multiple switches and the four detail sets, followed by the ones the base configuration
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using RALRENEX.Web.Models.Schedule;
using RALRENEX.BL.Setup;
using RALRENEX.BL.Data.FinLines.Schedule;

namespace RALRENEX.Web.Models.CreditLines
{
    public class CreditLineConfiguration : FinLineConfiguration<CreditLine, CreditLineVM, CreditLineSchedule>
    {
        public override IReadOnlyCollection<Expression<Func<CreditLineVM, object>>> GetNotUsedInScheduleProps()
        {
            var listExpr = new List<Expression<Func<CreditLineVM, object>>>
            {
                t => t.TrnTypesSwitch,
                t => t.CompaniesSwitch,
                t => t.CounterpartiesSwitch,
                t => t.AccountsSwitch,
                t => t.GlobalLimits,
                t => t.TrnTypeDetails,
                t => t.CompanyDetails,
                t => t.CounterpartyDetails
            };

            // Appending the base list keeps its exclusions; AddRange does not remove duplicates.
            listExpr.AddRange(base.GetNotUsedInScheduleProps());

            return listExpr.ToArray();
        }
    }
}

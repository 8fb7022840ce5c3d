using System;
using System.Collections.Generic;
using System.Globalization;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.Web.Models.AutomaticBalancing
{
    /// <summary>
    /// Columns of the balances grid: the account, then one balance column per date of the filter's period.
    /// </summary>
    public class AutomaticBalancingGridModel
    {
        public IReadOnlyList<DateTime> Dates { get; }

        public AutomaticBalancingGridModel(AutomaticBalancingFilter filter)
        {
            var dates = new List<DateTime>();
            for (var d = filter.FromDate.Date; d <= filter.ToDate.Date; d = d.AddDays(1))
            {
                dates.Add(d);
            }
            Dates = dates;
        }

        /// <summary>
        /// Key of a date's balance in a row's Balances, e.g. "20261214".
        /// </summary>
        public static string DateKey(DateTime date) => date.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// One row of the balances grid as the page reads it.
    /// </summary>
    public class AutomaticBalancingRowDTO
    {
        public string Entity { get; set; }
        public long AccountId { get; set; }
        public string Account { get; set; }
        public bool IsPivot { get; set; }
        public IDictionary<string, decimal> Balances { get; set; }
    }
}

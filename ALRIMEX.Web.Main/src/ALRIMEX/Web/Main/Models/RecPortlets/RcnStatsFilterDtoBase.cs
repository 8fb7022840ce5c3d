/*
 * Plain transfer shape of a filter, with account ids as longs, a date range kept as strings and a
 * date filter type of the given enum.
 */
namespace ALRIMEX.Web.Main.Models.RecPortlets {
    using System;
    using System.Collections.Generic;

    public abstract class RcnStatsFilterDtoBase<TRcnFilterType> where TRcnFilterType : struct, System.Enum {
        public virtual IEnumerable<long> Accounts { get; set; }

        public virtual string DateFrom { get; set; }

        public virtual string DateTo { get; set; }

        public virtual TRcnFilterType DateFilterType { get; set; }
    }
}

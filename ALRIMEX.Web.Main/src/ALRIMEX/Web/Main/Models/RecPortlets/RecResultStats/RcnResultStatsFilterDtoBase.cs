/*
 * Filter data for reconciliation result statistics: it adds sequences of rule ids and process ids
 * to the generic statistics filter from RcnStatsFilterDtoBase.
 */
using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.Security;

namespace ALRIMEX.Web.Main.Models.RecPortlets.RecResultStats
{
    public class RcnResultStatsFilterDtoBase<TRcnFilterType> : RcnStatsFilterDtoBase<TRcnFilterType>
        where TRcnFilterType : struct, Enum
    {
        public virtual IEnumerable<long> Rules { get; set; }
        public virtual IEnumerable<long> Processes { get; set; }
    }
}

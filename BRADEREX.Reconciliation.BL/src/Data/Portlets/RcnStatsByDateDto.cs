/*
 * Closes the generic date-statistics DTO base over this module's filter, account, date-type and
 * rights types, and adds a list of long IDs.
 */
using System.Collections.Generic;
using MiroLin.Tech.BL.RecEngine;
using BRADEREX.Reconciliation.BL.Setup;

namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    public class RcnStatsByDateDto
        : RcnStatsByDateDtoBase<
            RcnStatsByDateFilter,
            Account2Rec,
            RcnStatsDateFilterType,
            RcnStatsByDateRights>
    {
        public IReadOnlyList<long> BnkIdToGlIdFilter { get; set; }

        /// <summary>
        /// This is false when Filter is null, because the null-conditional result never equals
        /// ModificationDate.
        /// </summary>
        protected override bool ByModificationDate => Filter?.DateFilterType == RcnStatsDateFilterType.ModificationDate;
    }
}

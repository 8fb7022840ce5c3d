/*
 * Cash-account version of the generic reconciliation statistics-by-date DTO; it adds an account id
 * list and reads the date basis from the filter.
 */
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;
using System.Collections.Generic;

namespace BRADEREX.Reconciliation.BL.Data
{
    public class CashRcnStatsByDateDto : MiroLin.Tech.BL.RecEngine.RcnStatsByDateDtoBase<CashRcnStatsByDateFilter, Cash.BL.Setup.Account2Cash, RcnStatsDateFilterType, CashRcnStatsByDatePortletRights>
    {
        public IReadOnlyList<long> AccIds { get; set; }

        /// <summary>
        /// Gives false when Filter is null or its DateFilterType is any other value.
        /// </summary>
        protected override bool ByModificationDate => Filter?.DateFilterType == RcnStatsDateFilterType.ModificationDateTime;
    }
}

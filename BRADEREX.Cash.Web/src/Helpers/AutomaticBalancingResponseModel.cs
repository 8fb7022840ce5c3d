/*
 * Carries two results of one automatic balancing request together: a Kendo grid result with the
 * balances and the proposed balancing transfers, both supplied through the constructor and left
 * settable afterwards.
 */
using System.Collections.Generic;
using BRADEREX.Cash.Web.Models.AutomaticBalancing;
using Kendo.Mvc.UI;

namespace BRADEREX.Cash.Web.Helpers
{
    public class AutomaticBalancingResponseModel
    {
        #region ctor

        /// <summary>
        /// Both arguments are stored exactly as passed, with no null check, so either property can
        /// be null if the caller passes null.
        /// </summary>
        public AutomaticBalancingResponseModel(DataSourceResult balancesData
            , IEnumerable<BalancingTransferDTO> proposalsData)
        {
            BalancesData = balancesData;
            ProposalsData = proposalsData;
        }

        #endregion

        #region Properties

        public DataSourceResult BalancesData { get; set; }

        public IEnumerable<BalancingTransferDTO> ProposalsData { get; set; }

        #endregion
    }
}

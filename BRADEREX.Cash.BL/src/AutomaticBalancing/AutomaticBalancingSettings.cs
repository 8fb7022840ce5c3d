/*
 * Holds fixed balancing configuration that is checked once when built: the balancing service
 * passes BalType and CashFlowStatuses to the proposal lookup and copies Transaction and
 * CreateInterco onto every transfer it creates.
 */
using MiroLin.Tools;
using Castle.Core.Internal;
using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup.Transaction;

namespace BRADEREX.Cash.BL.AutomaticBalancing
{
    public class AutomaticBalancingSettings
    {
        public CashTransactionType Transaction { get; }

        public CashFlowStatus Status { get; }

        public BalTypeCashCf BalType { get; }

        /// <summary>
        /// The caller's set is stored by reference, not copied, so later changes to it show up
        /// here.
        /// </summary>
        public ISet<CashFlowStatus> CashFlowStatuses { get; }

        public bool CreateInterco { get; }

        public AutomaticBalancingSettings(
            CashTransactionType transaction,
            CashFlowStatus status,
            BalTypeCashCf balType,
            ISet<CashFlowStatus> statuses,
            bool createInterco)
        {
            // An empty set is rejected with ArgumentNullException as well as null.
            if (statuses.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(statuses));
            }

            // Checked after statuses, so when both are missing the exception names statuses.
            Transaction = transaction ?? throw new ArgumentNullException(nameof(transaction));
            // Status is stored but not checked.
            Status = status;
            CashFlowStatuses = statuses;
            BalType = balType;
            CreateInterco = createInterco;
        }
    }
}

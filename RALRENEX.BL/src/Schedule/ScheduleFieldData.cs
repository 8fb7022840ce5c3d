/*
 * Carries data for schedule calculated fields: a flag, cash flow tuples of creation state, status
 * and amount keyed by schedule id, a bank-flow indicator and an optional interco flow type.
 */
using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup.Transaction;
using MiroLin.Tech.BL.CalcFields;

namespace RALRENEX.BL.Schedule
{
    public class ScheduleFieldData : ICalcFieldData
    {
        public int Flag { get; set; }

        public IDictionary<long, IEnumerable<(bool transactionCreated, BRADEREX.Cash.BL.Data.CashFlowStatus transactionStatus, decimal amount)>> CashFlowsByScheduleId { get; set; }

        public bool HasBankFlows { get; set; }

        public IntercoFlowsType? IntercoFlowsType { get; set; }
    }
}

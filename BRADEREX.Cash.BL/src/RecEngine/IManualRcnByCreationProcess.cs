/*
 * Declares a manual reconciliation process that validates the given ids and returns
 * RcnByCreationCashFlowExtended items; the second id array is optional.
 */
using BRADEREX.Cash.BL.Data;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace BRADEREX.Cash.BL.RecEngine
{
    public interface IManualRcnByCreationProcess : IManualRcnProcess
    {
        IReadOnlyCollection<RcnByCreationCashFlowExtended> ValidateAndReturnCashFlows(long[] ent1Ids, long[] ent2Ids= null);
    }
}

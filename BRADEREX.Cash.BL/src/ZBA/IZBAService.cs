/*
 * Contract for ZBA processing: generation driven by an OperationRegistry, and deletion driven by a
 * list of cash flows.
 */
using System.Collections.Generic;
using BRADEREX.Cash.BL.Data;
using MiroLin.Tech.BL.RecEngine;
using BRADEREX.Cash.BL.Setup.Transaction;

namespace BRADEREX.Cash.BL.ZBA
{
    public interface IZBAService
    {
        void ProcessZBAGeneration(OperationRegistry operation);
        void ProcessZBADeletion(IList<CashFlow> cashFlowsToDelete);
    }
}

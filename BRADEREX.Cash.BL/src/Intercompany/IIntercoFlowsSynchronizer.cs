/*
 * Declares syncing interco flow amounts for a given operation registry.
 */
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Intercompany
{
    public interface IIntercoFlowsSynchronizer
    {
        void SyncAmounts(OperationRegistry operation);
    }
}

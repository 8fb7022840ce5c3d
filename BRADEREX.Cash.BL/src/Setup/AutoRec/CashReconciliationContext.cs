/*
 * Names three reconciliation contexts, numbered 0 to 2 in declaration order.
 */
namespace BRADEREX.Cash.BL.Setup.AutoRec;

public enum CashReconciliationContext
{
    AutoReconciliation,
    AutoGeneration,
    ManualGeneration,
}

/*
 * Names the context a cash flow is edited in, with implicit values 0, 1 and 2.
 */
namespace BRADEREX.Cash.BL.Data
{
    public enum CashFlowModificationContext
    {
        EditWithInterco,

        EditCPW,

        EditFromGUI
    }
}

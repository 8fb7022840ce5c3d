/*
 * Names the kinds of flow a schedule item can produce; GetTransactionFlow takes one to choose the
 * flow.
 */
namespace RALRENEX.BL.Data.Transactions
{
    public enum ScheduleFlowType
    {
        Initial,
        Amortization,
        Interest,
        Fee,
        Tax
    }
}

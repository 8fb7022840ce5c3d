/*
 * Names the context a transaction is created in; renegotiation is its only member.
 */
namespace RALRENEX.BL.Data.Transactions
{
    public enum TransactionCreationContext
    {
        Renegotiation
    }
}

/*
 * Validation definition for transaction interests that declares no rules of its own.
 */
using MiroLin.BL.Validation;

namespace RALRENEX.BL.Data.Transactions
{
    public class TrnInterestsValidator : ValidationDefEx<TransactionInterests>
    {
    }
}

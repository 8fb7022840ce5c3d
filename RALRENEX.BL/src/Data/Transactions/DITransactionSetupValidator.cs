/*
 * Validation definition for transaction setups that adds no rules of its own beyond what
 * ValidationDefEx provides.
 */
using MiroLin.BL.Validation;

namespace RALRENEX.BL.Data.Transactions
{
    public class DITransactionSetupValidator<T> : ValidationDefEx<T> where T : TransactionSetup
    {
    }
}

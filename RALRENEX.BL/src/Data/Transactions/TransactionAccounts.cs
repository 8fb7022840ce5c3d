/*
 * Transaction accounts component with no members of its own; its display texts come from two
 * resource types.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;

namespace RALRENEX.BL.Data.Transactions
{
    [DisplayResource(typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
    public class TransactionAccounts : Cmp
    {
    }
}

/*
 * Declares a short-term transaction as a transaction that also carries term transaction accounts
 * and a short-term setup, with a fixed class id and a localized entity name.
 */
using BRADEREX.Cash.BL.Data.Transaction;
using RALRENEX.BL.Setup.Transaction;
using MiroLin.Tools;
using MiroLin.BL.Localization;

namespace RALRENEX.BL.Data.Transactions.ShortTerm
{
    [DisplayEntityName("IShortTermTransaction", typeof(SR))]
    [ClassId("E22EECDC-063C-4C69-809D-3994E06B43D1")]
    public interface IShortTermTransaction : ITransactionDI
    {
        TermTransactionAccounts Accounts { get; set; }

        ShortTermTransactionSetup Setup { get; set; }
    }
}

/*
 * Declares a term transaction as a transaction that also carries its accounts, with a fixed class
 * id and a localized entity name.
 */
using BRADEREX.Cash.BL.Data.Transaction;
using RALRENEX.BL.Setup.Transaction;
using MiroLin.Tools;
using MiroLin.BL.Localization;

namespace RALRENEX.BL.Data.Transactions.Term
{
    [DisplayEntityName("ITermTransaction", typeof(SR))]
    [ClassId("F1A062CB-FCAE-4A2D-94E6-A08BC56251ED")]
    public interface ITermTransaction : ITransactionDI
    {
        TermTransactionAccounts Accounts { get; set; }
    }
}

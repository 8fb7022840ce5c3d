/*
 * Holds the per-transaction references and party data of one statement entry: instruction,
 * end-to-end, transaction and mandate identifiers, a check number, and debtor and creditor names
 * and accounts. It adds no logic of its own. It derives from CmpPsevdoOwned with the entry type as
 * its second argument, and instances are kept in the entry's EntryDetails set.
 */
using MiroLin.BL;
namespace BRADEREX.GeneralSetup.BL.BankArea
{
    public abstract class FileStatementEntryDetailsBase<TFileStatement, TFileStatementEntry, TFileStatementEntryDetails> : CmpPsevdoOwned<long, TFileStatementEntry>
        where TFileStatement: FileStatementBase<TFileStatement, TFileStatementEntry, TFileStatementEntryDetails>

        where TFileStatementEntry : FileStatementEntryBase<TFileStatement, TFileStatementEntry, TFileStatementEntryDetails>, new()

        where TFileStatementEntryDetails : FileStatementEntryDetailsBase<TFileStatement, TFileStatementEntry, TFileStatementEntryDetails>
    {
        #region Declarations
        public virtual string InstructionId { get; set; }

        public virtual string EndToEndId { get; set; }

        public virtual string TransactionId { get; set; }

        public virtual string MandateId { get; set; }

        public virtual string CheckNumber { get; set; }

        public virtual string DebtorName { get; set; }

        public virtual string DebtorAccount { get; set; }

        public virtual string UltimateDebtorName { get; set; }

        public virtual string CreditorName { get; set; }

        public virtual string CreditorAccount { get; set; }

        public virtual string UltimateCreditorName { get; set; }

        #endregion Declarations

    }
}

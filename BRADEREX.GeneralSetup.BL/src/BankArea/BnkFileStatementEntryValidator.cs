/*
 * Validates statement entries: the parent statement must be set, and the details collection must
 * contain at least one item.
 */
using MiroLin.BL.Validation;

namespace BRADEREX.GeneralSetup.BL.BankArea
{
    public class BnkFileStatementEntryValidator : ValidationDefEx<BnkFileStatementEntry>
    {
        public BnkFileStatementEntryValidator()
        {
            Define(x => x.ParentStatement).NotNullable();
            Define(x => x.EntryDetails).NotEmpty();
        }
    }
}

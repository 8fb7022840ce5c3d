/*
 * Holds the header data of one imported statement: its source file, statement identifiers, account
 * details, entry count, an import log and creation and modification times. The three generic
 * parameters bind a concrete statement, entry and entry-details class to one another, so each
 * level is typed by the other two.
 */
using System;
using MiroLin.Tools;
using MiroLin.BL;
using MiroLin.BL.Envers;
using MiroLin.Tech.BL.ExportImport;
namespace BRADEREX.GeneralSetup.BL.BankArea
{
    /// <summary>
    /// A concrete subclass must pass itself as TFileStatement, along with matching entry and
    /// details types; the entry type also needs a public parameterless constructor.
    /// </summary>
    public abstract class FileStatementBase<TFileStatement, TFileStatementEntry, TFileStatementEntryDetails> : EntityVersioned<long>, IFileStatement, IModificationTimeStamps
        where TFileStatement: FileStatementBase<TFileStatement, TFileStatementEntry, TFileStatementEntryDetails>

        where TFileStatementEntry : FileStatementEntryBase<TFileStatement, TFileStatementEntry, TFileStatementEntryDetails>, new()

        where TFileStatementEntryDetails : FileStatementEntryDetailsBase<TFileStatement, TFileStatementEntry, TFileStatementEntryDetails>
    {
        #region Declarations

        private string _importLog ;

        public virtual IncomingFile ParentFile { get; set; }

        public virtual Nullable<long> StatementId { get; set; }

        public virtual string SourceType { get; set; }

        public virtual string GenericType { get; set; }

        public virtual Nullable<long> ElectronicSequenceNumber { get; set; }

        public virtual Nullable<DateTime> StmntCreationDateTime { get; set; }

        public virtual string AccountId { get; set; }

        public virtual string AccountOwner { get; set; }

        public virtual string AccountName { get; set; }

        public virtual string ImportLog 
        {
            get 
            {
                return _importLog ;
            }
            set
            {
                // Every assigned log goes through TruncateMessage with a limit of 8000 before it
                // is stored, so the getter returns what that call produced.
                _importLog = value.TruncateMessage(8000);
            }
        }
        public virtual long NbofEntries { get; set; }
        public virtual DateTime CreationDateTime { get; set; }
        public virtual DateTime ModificationDateTime { get; set; }

        public virtual Account Account { get; set; }

        public virtual Company Company { get; set; }

        #endregion Declarations

    }
}

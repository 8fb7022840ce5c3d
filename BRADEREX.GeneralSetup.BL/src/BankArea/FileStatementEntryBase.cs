/*
 * Describes one booked movement within a statement (amount, currency, credit and reversal flags,
 * booking and value dates, bank transaction code) and owns a set of detail records. The entry
 * points up to its statement through ParentStatement and down to its details through EntryDetails,
 * whose getter and setter both work on the same pair of private fields.
 */
using System;
using System.Collections.Generic;
using MiroLin.Tools;
using MiroLin.BL;
using MiroLin.BL.Envers;
using MiroLin.Tech.BL.ExportImport;
namespace BRADEREX.GeneralSetup.BL.BankArea
{
    public abstract class FileStatementEntryBase<TFileStatement, TFileStatementEntry, TFileStatementEntryDetails> : EntityVersioned<long>, IFileEntry<TFileStatement>, IModificationTimeStamps
        where TFileStatement: FileStatementBase<TFileStatement, TFileStatementEntry, TFileStatementEntryDetails>

        where TFileStatementEntry : FileStatementEntryBase<TFileStatement, TFileStatementEntry, TFileStatementEntryDetails>, new()

        where TFileStatementEntryDetails : FileStatementEntryDetailsBase<TFileStatement, TFileStatementEntry, TFileStatementEntryDetails>
    {
        #region Declarations

        private string _importLog ;

        /// <summary>
        /// Both fields are reached only through the EntryDetails accessors, which pass them by
        /// reference to the collection helpers.
        /// </summary>
        private ISet<TFileStatementEntryDetails> _entryDetails;
        private EventedSetWrapper<TFileStatementEntryDetails> _wrappedEntryDetails;

        public virtual TFileStatement ParentStatement { get; set; }

        public virtual Nullable<long> StatementEntryId { get; set; }

        public virtual Nullable<decimal> Amount { get; set; }

        public virtual string Currency { get; set; }

        public virtual Nullable<bool> CreditIndicator { get; set; }

        public virtual Nullable<bool> ReversalIndicator { get; set; }

        public virtual Nullable<DateTime> BookingDateTime { get; set; }

        public virtual Nullable<DateTime> ValueDateTime { get; set; }

        public virtual string BankTransactionCode { get; set; }

        public virtual string ImportLog 
        {
            get 
            {
                return _importLog ;
            }
            set
            {
                // Applies the same 8000 limit as the statement's import log.
                _importLog = value.TruncateMessage(8000);
            }
        }
        public virtual DateTime CreationDateTime { get; set; }
        public virtual DateTime ModificationDateTime { get; set; }

        #endregion Declarations

        public virtual ISet<TFileStatementEntryDetails> EntryDetails
        {
            get
            {
                // The cast relies on a concrete entry class being its own TFileStatementEntry, so
                // the helper receives this entry as the master of its details.
                var container = (TFileStatementEntry)this;
                return EventedCollectionExtensions.ConfigureRelationForMasterDetail<TFileStatementEntryDetails, long, TFileStatementEntry>(ref _entryDetails, ref _wrappedEntryDetails, container);
            }

            set
            {
                EventedCollectionExtensions.SetContainer(ref _entryDetails, ref _wrappedEntryDetails, value, this);
            }
        }

        public virtual IFileStatement GetPrntStatement()
        {
            // Returns the typed parent through the non-generic IFileStatement interface, which
            // FileStatementBase implements, so callers need no generic parameters.
            return ParentStatement;
        }
    }
}

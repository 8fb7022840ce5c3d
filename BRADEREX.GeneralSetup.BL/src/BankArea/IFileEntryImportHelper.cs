using System.Collections.Generic;
using System.Linq;


using MiroLin;
using MiroLin.BL;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.RecEngine;
using System.Collections.Concurrent;
using MiroLin.BL.Envers;
using MiroLin.Tech.BL.ExportImport;

namespace BRADEREX.GeneralSetup.BL.BankArea
{
	/// <summary>
	/// Per-module helper that imports one statement's entries: find account, post entries, manage
	/// statement link, check balances, undo.
	/// </summary>
	public interface IFileEntryImportHelper<TFileStatement, TFileEntry> : IFileEntryImportHelper
            where TFileStatement : EntityVersioned<long>, IFileStatement
			where TFileEntry : EntityVersioned<long>, IFileEntry<TFileStatement>
	{
			/// <summary>
			/// Gets account matched to validated request (extended with account-specific information)
			/// </summary>
			/// <param name="fileStatement">information that specifies account for which the account extension object attempted to be retrieved</param>
			/// <param name="account">account internal identifier (from some account repository, for example), optionally populated here by helper</param>
			/// <param name="errors">list to report errors occured while getting account extension object</param>
		object GetAccountExtender(IFileStatement fileStatement, ref EntityVersioned<long> account, out IList<IImportError> errors);

			// Posting

			/// <summary>
			/// Posts (imports) input entry.
			/// </summary>
			/// <param name="fileEntry">input entry</param>
			/// <param name="account">account extension object from validated account (Bank account mft123st records, for example)</param>
			/// <param name="parentStatementErrors">list of errors from upper (i.e. parent/file statement) level. The method can add errors here, if any</param>
			/// <param name="run">log file for debugging purpose. Will not given on general import</param>
			/// <param name="fileEntryLnk">an object to keep unite information link input entry (imported operation) and input file (imported set of operations) inside</param>
			/// <returns>if input operation has been successfully imported returns true - otherwise returns false or null</returns>
		bool? PostFileEntryImpl(EntityWithExtenders<TFileEntry, long> fileEntry, object account, IList<IImportError> parentStatementErrors, OperationRegistry run, out IFileEntryLink fileEntryLnk);

			/// <summary>
			/// Clears helper state
			/// </summary>
		void ClearHelperState();

			/// <summary>
			/// Updates entryies
			/// </summary>
			/// <returns>Whether all entries where imported or not</returns>
		FileEntryImportState UpdateEntries();

			/// <summary>
			/// Eviects entryies
			/// </summary>
		void EvictEntries();

			// Statement controlling

			/// <summary>
			/// Gets information about imported statement (statement link object), if any, for provided statement
			/// </summary>
			/// <param name="fileStatementId">input statement id</param>
			/// <returns>information about imported statement (statement link object), if any, for provided statement</returns>
		IFileStatementLink GetStatementLink(long fileStatementId);

			/// <summary>
			/// Gets initialized statement link object
			/// </summary>
			/// <param name="fileStatement">input statement</param>
			/// <param name="account">account for input statement</param>
			/// <param name="statementErrors">list to report errors occured in statement-level operations</param>
			/// <returns>initialized statement link object</returns>
		IFileStatementLink GetInitializedStatementLink(TFileStatement fileStatement, object account, IList<IImportError> statementErrors);

			/// <summary>
			/// Updates existing statement link object
			/// </summary>
			/// <param name="statementLink">statement link object to update</param>
		void UpdateStatementLink(IFileStatementLink statementLink);

			/// <summary>
			/// Deletes statement link for specified imported statement
			/// </summary>
		void DeleteStatementLink(IFileStatementLink statementLink);

			/// <summary>
			/// Сhecks if the statement balance control is passed
			/// </summary>
			/// <param name="fileStatement">input statement</param>
			/// <param name="statementLink">input statement link</param>
			/// <param name="statementEntries">all imported entries from fileStatement</param>
			/// <param name="overrideBalancesControl">will be true for user for authorized post operation</param>
		bool CheckBalancesControl(TFileStatement fileStatement, IFileStatementLink statementLink, IReadOnlyList<EntityWithExtenders<TFileEntry, long>> statementEntries, bool overrideBalancesControl);

			// Undo posting

			/// <summary>
			/// Performs general preparation of imported statement and all entries in this statement for undo post operation
			/// </summary>
			/// <param name="fileStatementId">input statement id</param>
			/// <param name="accountExtender">account to undo posting statement for</param>
		void PrepareStatementEntriesForUndoPosting(long fileStatementId, out IEntityExtender accountExtender);

			/// <summary>
			/// Performs undo posting for each entry
			/// </summary>
			/// <param name="fileStatementId">id of undo posting file</param>
		void UndoPostingStatementEntries(long fileStatementId);


		/// <summary>
		/// Gets number imported statement entries (got from link object extenders, might be imported with the help of several helpers)
		/// <summary>
		int NmbrImported
		{
			// Counted from link extenders, so entries posted by other helpers are included.
			get;
		}

		/// <summary>
		/// Gets number rejected statement entries (got from link object extenders, might be imported with the help of several helpers)
		/// <summary>
		int NmbrRejected
		{
			// Same source as NmbrImported; it covers all helpers.
			get;
		}

		/// <summary>
		/// Builds reconciliation engine statistics for the account into run.
		/// </summary>
		void CreateRcnEngineStatistics(object accountExt, OperationRegistry run);

		/// <summary>
		/// isUndo marks the statistics as coming from undo posting rather than posting.
		/// </summary>
		void AddOperationStatistics(OperationRegistry run, string addMsg = null, bool isUndo = false);

		/// <summary>
		/// Applies the same error to every entry in the current batch.
		/// </summary>
		void SetEntriesError(IImportError error);
	}
}

/*
 * Describes how entries of one module are imported from statements: module switches, path strings
 * to the imported entry, its file, and state and error data, plus per-file counts.
 */
using System;
using MiroLin.Tech.BL.RecEngine;

namespace MiroLin.Tech.BL.ExportImport;

public interface IFileEntryImportHelper
{
	ModuleID ModuleID { get; }
	bool IsBalancesControlEnabled { get; }
	bool IsAutomaticPostingEnabled { get; }

	/// <summary>
	/// GetStatementLink returns an untyped object for a file statement id, and
	/// GetStatementEntriesLinksCount counts that statement's entry links.
	/// </summary>
	object GetStatementLink(long fileStatementId);

	int GetStatementEntriesLinksCount(long fileStatementId);
	Type ImportedEntryType { get; }

	string ImportedEntryPath { get; }

	string ImportedEntry2FilePath { get; }

	string StatementLink2StatePath { get; }
	string StatementLink2ErrorsPath { get; }

	string EntryLink2StatePath { get; }
	string EntryLink2ErrorsPath { get; }

	/// <summary>
	/// Four per-file counters keyed by the parent file id: rejected and ignored statements, and
	/// rejected and imported entries.
	/// </summary>
	long GetRejectedStatementsCountByFile(long parentFileId);

	long GetIgnoredStatementsCountByFile(long parentFileId);

	long GetRejectedEntriesCountByFile(long parentFileId);

	long GetImportedEntriesCountByFile(long parentFileId);

	bool IsPostingIgnoredForAbsentAccounts { get; }

	bool IsPostingIgnoredForAccountsNotUsedInModule { get; }
}

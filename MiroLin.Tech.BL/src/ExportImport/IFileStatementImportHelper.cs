/*
 * Imports, posts and undoes file statements: it inherits the DTS import calls and adds posting to
 * a module, account lookup, child statements, entry helpers, entry counts and fast SQL deletion.
 */
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.BatchTasks;

namespace MiroLin.Tech.BL.ExportImport;

using RecEngine;

public interface IFileStatementImportHelper : IDTSImportHelper
{
	bool PostStatement(long fileStatementId, ModuleID postTo, bool overrideBC);

	void DeleteStatementsFastSQL(IncomingFile file);

	(EntityVersioned<long> Account, IList<IImportError> errors) LookupAccount(IFileStatement fileStatement);

	/// <summary>
	/// The HeavyJob parameter defaults to null, so callers without a job can omit it;
	/// UndoStatementsPosting follows the same pattern.
	/// </summary>
	bool PostStatements(IReadOnlyCollection<long> fileStatementIds, ModuleID postTo, bool overrideBC, HeavyJob job = null);

	/// <summary>
	/// Returns the statement ids of a parent file as a read-only collection of the same type
	/// PostStatements and UndoImportStatements accept.
	/// </summary>
	IReadOnlyCollection<long> GetChildStatements(long parentFileId);

	void UndoStatementsPosting(IReadOnlyCollection<long> fileStatementIds, ModuleID undoPostingTo, HeavyJob job = null);

	/// <summary>
	/// Yields one entry import helper per entry kind the statement helper can post.
	/// </summary>
	IEnumerable<IFileEntryImportHelper> GetEntryHelpers();

	bool PostEntry(long id, ModuleID postTo);

	string EntryPath { get; }

	string Entry2FilePath { get; }

	long GetTotalEntriesCountByFile(long parentFileId);

	void UndoImportStatements(IReadOnlyCollection<long> fileStatementIds);
}

/// <summary>The import helper of file statements of type T.</summary>
public interface IFileStatementImportHelper<T> : IFileStatementImportHelper
{
}

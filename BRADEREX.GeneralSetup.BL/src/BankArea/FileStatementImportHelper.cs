/*
 * Turns parsed statement data into stored file statements and entries, and later posts, reverts or
 * deletes them in the accounting modules. Import1stLevelDTSEntity maps one parsed statement and
 * its entries, saves them in batches and records an EntityFileLink back to the source file and
 * run. Posting first prevalidates a statement through account lookup, saving and the required
 * balance fields. It then hands the statement's stored entries to every registered
 * IFileEntryImportHelper whose ModuleID bit is set in the requested ModuleID, each under the
 * account's lock and a transaction. Rights are checked before any work, and CreateOperations opens
 * one OperationRegistry per selected module; these runs are shared across all statements of a call
 * and ended only after the last one.
 */
using AutoMapper;
using Castle.Windsor;
using FastEnumUtility;
using NHibernate;
using MiroLin.BL;
using MiroLin.BL.ImportExport;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.DatabaseLock;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using MiroLin.Tools.ExtensionClasses;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.BL.Localization;

namespace BRADEREX.GeneralSetup.BL.BankArea
{
    /// <summary>
    /// Import helper for accounting data.
    /// </summary>
    /// <typeparam name="TFileStatement">File statement Type.</typeparam>
    /// <typeparam name="TFileEntry">File statement entry Type.</typeparam>
    /// <typeparam name="TFileEntryDetails">File statement entry details Type.</typeparam>
    public abstract class FileStatementImportHelper<TFileStatement, TFileEntry, TFileEntryDetails> :
        IFileStatementImportHelper<TFileStatement>
        where TFileStatement : FileStatementBase<TFileStatement, TFileEntry, TFileEntryDetails>
        where TFileEntry : FileStatementEntryBase<TFileStatement, TFileEntry, TFileEntryDetails>, new()
        where TFileEntryDetails : FileStatementEntryDetailsBase<TFileStatement, TFileEntry, TFileEntryDetails>
    {
        /// <summary>
        /// Logger for posting failures, created on first use for each closed generic form of this
        /// class; debug timing messages go through FileImportHelper.Log instead.
        /// </summary>
        private static readonly Lazy<Castle.Core.Logging.ILogger> _log = new Lazy<Castle.Core.Logging.ILogger>(
            () => MiroLin.BL.Logging.LogTools.GetLogger(typeof(FileStatementImportHelper<TFileStatement, TFileEntry, TFileEntryDetails>)));

        /// <summary>
        /// Carries what prevalidation found for one statement into the posting step, so
        /// PostStatements can group and order statements before any is posted and PostStatement
        /// does not look the account up a second time.
        /// </summary>
        private class FileStatementPrevalidationResult
        {
            public TFileStatement Statement { get; set; }

            /// <summary>
            /// Account returned by LookupAccount; it can be null when the lookup produced only
            /// warnings or no messages at all.
            /// </summary>
            public EntityVersioned<long> Account { get; set; }

            /// <summary>
            /// Copied from a BnkFileStatement's opening balance date, DateTime.MinValue when that
            /// date is missing, and left at default for other statement types; PostStatements sorts
            /// each account's statements by it.
            /// </summary>
            public DateTime OpeningBalanceDateTime { get; set; }

            /// <summary>
            /// Filled the same way from the closing balance date, with the same default when it is
            /// missing.
            /// </summary>
            public DateTime ClosingBalanceDateTime { get; set; }

            /// <summary>
            /// Lookup, validation and missing-balance messages; prevalidation only returns a result
            /// when this list is empty or holds warnings alone, and PostStatement then appends it
            /// to each helper's own error list.
            /// </summary>
            public IList<IImportError> Errors { get; set; }
        }

        #region Abstract & virtual methods

        /// <summary>
        /// Lookup account by statement fields.
        /// </summary>
        /// <param name="fileStatement">File statement to lookup Account for.</param>
        /// <returns>a tuple which 1st element is account found – or NULL if nothing or many found;
        /// 2nd element contains setup messages if needed for import - succeeded or not.</returns>
        public abstract (EntityVersioned<long> Account, IList<IImportError> errors) LookupAccount(IFileStatement fileStatement);

        #endregion

        #region IFileImportHelper<TFileStatement> implementation
        /// <summary>
        /// Imports a level 1 entity (file statement)
        /// from statement entity of DTS Root Object.
        /// </summary>
        /// <param name="inFile">Incoming data source file.</param>
        /// <param name="dtsRoot">Root object with DTS data.</param>
        /// <param name="dtsEntityNmbr">Index of statement in dtsRoot.Statement collection to import.</param>
        /// <param name="batchSize">Batch size.</param>
        /// <param name="run">Processing run.</param>
        /// <param name="structRev">File data structure's revision number.</param>
        public long Import1stLevelDTSEntity(IncomingFile inFile, DTSRootObject dtsRoot, int dtsEntityNmbr, int batchSize, OperationRegistry run, int structRev)
        {
            // Both the file and the root object are required, while dtsEntityNmbr is used directly
            // as an index into dtsRoot.Statement without a range check here.
            if (inFile == null)
                throw new ArgumentNullException(nameof(inFile));
            if (dtsRoot == null)
                throw new ArgumentNullException(nameof(dtsRoot));

            // The stopwatch only starts when debug logging is on, so elapsed time is measured only
            // when the debug message will actually be written; DebugFormatWatched receives it
            // either way.
            var watch = new Stopwatch();
            if (FileImportHelper.Log.IsDebugEnabled)
                watch.Start();

            var fileStmtRepo = IocContainer.Get<IRepository<TFileStatement, long>>();
            var entityFileLinkRepo = IocContainer.Get<IRepository<EntityFileLink, long>>();

            var dtsStmt = dtsRoot.Statement[dtsEntityNmbr];
            // The global AutoMapper configuration builds a new statement object from the parsed
            // one; the fields set right after come from the incoming file and the root object
            // rather than from the statement's own data.
            var fileStmt = IocContainer.Get<IMapperHelper>().GlobalMapper.Map<DTSStatement, TFileStatement>(dtsStmt);
            fileStmt.ParentFile = inFile;
            fileStmt.GenericType = dtsRoot.GenericType;
            fileStmt.SourceType = dtsRoot.SourceType;
            // A statement without an entry collection is recorded as having zero entries.
            fileStmt.NbofEntries = dtsStmt.Entry?.Count ?? 0;

            // The concrete subclass decides how the account is found; its result sets the
            // statement's Account and Company and, when nothing was found, seeds ImportLog with
            // the first Error-level lookup message marked as a warning.
            var accountSetup = this.LookupAccount(fileStmt);

            SetAccountAndCompanyForSby(fileStmt, accountSetup.Account, accountSetup.errors);

            // The statement is saved before its entries so that each entry created in
            // ImportEntries refers to a persisted parent; the second Update below stores the
            // import log, which can only be built after the entries are mapped.
            fileStmtRepo.Update(fileStmt);

            // Returns how many entries came out of mapping with a non-empty ImportLog; that count
            // drives the warning line added below.
            var fileEntriesWithErrorsCount = ImportEntries(fileStmt, dtsStmt.Entry, batchSize);

            // The log combines, in this order, anything already in ImportLog (such as the lookup
            // warning), the errors carried by the parsed statement, and a count of entries with
            // missing fields; for 3 flawed entries the last line reads Warning, ": ", "3", a space
            // and the EntriesMissingFields text.
            var importLogBuilder = PooledStringBuilder.GetLazy(512);

            if (fileStmt.ImportLog != null)
                importLogBuilder.Value.AppendLine(fileStmt.ImportLog);
            dtsStmt.SetErrors(importLogBuilder, dtsRoot.GenericType, "");
            // The warning line is only added when at least one entry had mapping problems; a clean
            // import adds nothing here.
            if (fileEntriesWithErrorsCount > 0)
                importLogBuilder.Value
                    .Append(SR.Warning).Append(": ")
                    .Append(fileEntriesWithErrorsCount.ToStringInvariant()).Append(' ')
                    .AppendLine(MiroLin.Tech.BL.SR.EntriesMissingFields);

            // Replaces ImportLog with the combined text and hands the pooled builder back, so the
            // builder must not be used after this line.
            fileStmt.ImportLog = PooledStringBuilder.GetStringAndRelease(importLogBuilder);

            fileStmtRepo.Update(fileStmt);

            // Links the saved statement to the file and run it came from; EntityId holds the
            // numeric Id as an invariant string, which is also how UndoImportStatements finds
            // these links again.
            var fileLink = new EntityFileLink
            {
                EntityType = typeof(TFileStatement),
                EntityId = fileStmt.Id.ToStringInvariant(),
                File = inFile,
                Run = run,
                EntityVer = 0,
                UsedStructure = inFile?.ImportStructure,
                UsedStructRev = structRev
            };

            // Saved last, once the statement has its Id and its final import log.
            entityFileLinkRepo.Update(fileLink);

            FileImportHelper.Log.DebugFormatWatched(watch,
                "Statement (Id:'{0}', AccId:'{1}', File:'{2}') imported",
                fileStmt.StatementId?.ToStringInvariant(), fileStmt.AccountId, inFile.FileStore.Name);
            // Returns the Id the statement received when it was first saved.
            return fileStmt.Id;
        }

        /// <summary>
        /// Count of child entities to import in 1st level import procedure.
        /// </summary>
        /// <param name="dtsRoot">Root object with DTS data.</param>
        public int? Get1stLevelDTSEntitiesCount(DTSRootObject dtsRoot)
        {
            if (dtsRoot == null)
                throw new ArgumentNullException(nameof(dtsRoot));

            // Null when the root carries no statement collection at all, as opposed to 0 for an
            // empty one, so callers can tell the two cases apart.
            return dtsRoot.Statement?.Count;
        }

        #endregion

        /// <summary>
        /// Maps each parsed entry onto a new TFileEntry under the given statement and saves them in
        /// batches, flushing the session and evicting entries and details after each batch so the
        /// session does not grow with file size. A batch is written when i is a non-zero multiple
        /// of batchSize or is the last index: with batchSize 100 and 250 entries it writes indices
        /// 0–100 (101 entries), 101–200, then 201–249. A batchSize of 0 raises
        /// DivideByZeroException once the second entry is reached.
        /// </summary>
        private static int ImportEntries(IFileStatement fileStatement, IList<DTSStatementEntry> entries, int batchSize)
        {
            // A missing statement or a null or empty entry list imports nothing and reports no
            // faulty entries.
            if (fileStatement == null || entries == null || entries.Count == 0)
                return 0;

            var fileEntriesWithErrorsCount = 0;
            var ses = IocContainer.Get<ISessionHelper>();
            var entryRepo = IocContainer.Get<IRepository<TFileEntry, long>>();
            // The cast exposes the Map(source, destination) overload, so the object created with
            // its ParentStatement is filled in place rather than replaced by a new one.
            var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper as IMapper;

            var fileEntries = new List<TFileEntry>();
            for (var i = 0; i < entries.Count; i++)
            {
                // The cast back to TFileStatement holds because the only caller passes the
                // statement it built as TFileStatement.
                var fileEntry = new TFileEntry { ParentStatement = (TFileStatement)fileStatement };
                mapper.Map(entries[i], fileEntry);

                fileEntries.Add(fileEntry);
                // An entry counts as faulty when mapping left any text in its ImportLog.
                if (!string.IsNullOrEmpty(fileEntry.ImportLog))
                    fileEntriesWithErrorsCount++;

                if ((i != 0 && i % batchSize == 0) || i == entries.Count - 1)
                {
                    // Saves the pending batch and writes it to the database, then empties the list
                    // so the next batch starts fresh.
                    entryRepo.Update(fileEntries);
                    ses.Flush();
                    fileEntries.Clear();

                    // Evicting after the flush drops the written entries and their details from
                    // the first-level cache, keeping memory bounded however many entries the
                    // statement has.
                    ses.Evict1stLevelCacheByType<TFileEntryDetails>();
                    ses.Evict1stLevelCacheByType<TFileEntry>();
                }
            }

            return fileEntriesWithErrorsCount;
        }

        /// <summary>
        /// Post a statement to the subsystem - Posting
        /// </summary>
        public bool PostStatement(long fileStatementId, ModuleID postTo, bool overrideBC)
        {
            // No selected module means nothing to post; this returns before the rights check and
            // before the statement is loaded.
            if (postTo == ModuleID.None)
                return false;

            // Throws NoFunctionalRightException when the user lacks the posting right on
            // statements or Read and Create rights on any selected module's target entity.
            CheckPostingRights(postTo);

            var fileStatement = IocContainer.Get<IRepository<TFileStatement, long>>().Get(fileStatementId, EagerLoadingMode.None);
            // One operation per selected module, using each module's import operation code; all
            // are ended once this statement is done.
            var runs = CreateOperations(postTo, x => x.CodeIM);

            // A statement that fails prevalidation returns false; otherwise the private overload
            // returns true, whatever each module made of the statement.
            var ret = PostStatement(fileStatement, postTo, overrideBC, runs);

            foreach (var item in runs)
                OperationRegistry.EndOperation(item.Value);

            return ret;
        }

        /// <summary>
        /// Post statement to the subsystem - Posting
        /// </summary>
        public virtual bool PostStatements(IReadOnlyCollection<long> fileStatementIds, ModuleID postTo, bool overrideBC, HeavyJob job = null)
        {
            // Returns false before the null check, so a null id collection combined with
            // ModuleID.None does not throw.
            if (postTo == ModuleID.None)
                return false;

            if (fileStatementIds == null)
                throw new ArgumentNullException(nameof(fileStatementIds));

            CheckPostingRights(postTo);

            var watch = new Stopwatch();
            var atLeastOneStatementPosted = false;

            // Statements that passed prevalidation, keyed by account Id and kept as a list per
            // account.
            var prevalidatedStatements = new Dictionary<long, List<FileStatementPrevalidationResult>>();
            // The runs are created under the optional batch job and shared by all statements, so
            // each module's statistics for the whole call accumulate in one operation.
            var runs = CreateOperations(postTo, x => x.CodeIM, job);

            foreach (var fileStatementId in fileStatementIds)
            {
                if (FileImportHelper.Log.IsDebugEnabled)
                    watch.Restart();

                // A failed prevalidation returns null after writing a rejected or ignored
                // statement link and statistics for each selected module, so such statements are
                // simply left out of posting here.
                var result = PrevalidateStatement(fileStatementId, postTo, runs);
                if (result != null)
                {
                    FileImportHelper.Log.DebugFormatWatched(watch,
                        "Statement (Id:'{0}', AccId:'{1}', File:'{2}') prevalidated",
                        result.Statement.StatementId?.ToStringInvariant(), result.Statement.AccountId, result.Statement.ParentFile?.FileStore.Name);

                    // Statements are grouped by account Id so each account's statements can be
                    // posted in opening-balance order. PrevalidateStatement can return a result
                    // with a null Account when the lookup reported only warnings or nothing; such
                    // statements are grouped under key 0.
                    var accountKey = result.Account?.Id ?? 0L;
                    if (!prevalidatedStatements.TryGetValue(accountKey, out var records))
                    {
                        records = new List<FileStatementPrevalidationResult>();
                        prevalidatedStatements.Add(accountKey, records);
                    }

                    records.Add(result);
                }
            }

            // Within each account the statements are posted oldest opening balance first, so
            // balance control sees them in sequence; a missing opening date counts as
            // DateTime.MinValue and sorts first. The order between accounts follows the
            // dictionary's enumeration.
            foreach (var items in prevalidatedStatements.Values)
            {
                var orderedStatements = items.OrderBy(r => r.OpeningBalanceDateTime).ToList();
                // The balance-control override applies only to the first statement posted for each
                // account: with overrideBC true and statements for one account dated 1 March and 1
                // April, March posts with true and April with false.
                var overrideBCFlag = overrideBC;
                foreach (var item in orderedStatements)
                {
                    // The private overload returns true whenever it is given a prevalidation
                    // result, so this flag becomes true once any statement reaches posting, even
                    // if every module then rejects it.
                    atLeastOneStatementPosted |= PostStatement(item.Statement, postTo, overrideBCFlag, runs, item, job);
                    overrideBCFlag = false;
                }
            }

            // Operations are ended only after every statement is processed, since all statements
            // write into the same runs.
            foreach (var item in runs)
                OperationRegistry.EndOperation(item.Value);

            return atLeastOneStatementPosted;
        }

        /// <summary>
        /// Deleting statements using plain SQL: POSTGREe  does not support DELETE WHERE IN
        /// after 'INNER JOIN'
        /// </summary>
        /// <param name="file">Source incoming file to delete statements for.</param>
        public void DeleteStatementsFastSQL(IncomingFile file)
        {
            if (file == null)
                throw new ArgumentNullException(nameof(file));

            // Table and key names come from entity metadata; the subqueries expect each child
            // table to hold its parent's key under the parent's primary-key column name and join
            // on that.
            var ifMtda = EntityMetaDataManager.EntityMetaData(typeof(IncomingFile));
            var stMtda = EntityMetaDataManager.EntityMetaData(typeof(TFileStatement));
            var entMtda = EntityMetaDataManager.EntityMetaData(typeof(TFileEntry));
            var dtlsMtda = EntityMetaDataManager.EntityMetaData(typeof(TFileEntryDetails));

            // Deletes the details of every entry whose statement belongs to the file, joining
            // entries and statements in the subquery; the file Id is written into the SQL as a
            // quoted invariant string.
            var dtlsDelSql = "DELETE FROM " + dtlsMtda.TableName + " WHERE " + entMtda.PKName + " IN " +
                "(SELECT ent." + entMtda.PKName + " FROM " + entMtda.TableName + " ent, " + stMtda.TableName + " st" +
                " WHERE st." + stMtda.PKName + "=ent." + stMtda.PKName + " and st." + ifMtda.PKName + "='" + file.Id.ToStringInvariant() + "'" +
                ")";

            // Deletes the entries of every statement that belongs to the file.
            var entDelSql = "DELETE FROM " + entMtda.TableName + " WHERE " + stMtda.PKName + " IN " +
                "(SELECT " + stMtda.PKName + " FROM " + stMtda.TableName + " WHERE " + ifMtda.PKName + "='" + file.Id.ToStringInvariant() + "'" +
                ")";

            var stDelSql = "DELETE FROM " + stMtda.TableName + " WHERE " + ifMtda.PKName + "='" + file.Id.ToStringInvariant() + "'";

            var modelHelper = IocContainer.Get<IModelHelper>();

            // The three deletes run in one transaction, details before entries before statements,
            // so no remaining row still refers to a parent row removed by a later delete.
            IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
            {
                modelHelper.ExecuteSQL(dtlsDelSql, true);
                modelHelper.ExecuteSQL(entDelSql, true);
                modelHelper.ExecuteSQL(stDelSql, true);
            });
        }

        /// <summary>
        /// Posts one statement to each selected module. It loads all the statement's entries, then
        /// for each helper builds the statement link, skips modules where the statement is already
        /// imported, and rejects it when prevalidation or balance control fails. Otherwise it posts
        /// every entry under the account's lock and a transaction and derives the link state from
        /// the entries' combined outcome. A failure in one module is recorded on that module's link
        /// and statistics and does not stop the others; false comes back only when prevalidation
        /// fails.
        /// </summary>
        private bool PostStatement(TFileStatement fileStatement, ModuleID postTo,
            bool overrideBC, Dictionary<ModuleID, OperationRegistry> runs, FileStatementPrevalidationResult prevalidationRes = null,
            HeavyJob job = null)
        {
            var watch = new Stopwatch();
            if (FileImportHelper.Log.IsDebugEnabled)
                watch.Start();

            // PostStatements passes the result it already computed, while single-statement posting
            // prevalidates here and stops on a null result.
            prevalidationRes = prevalidationRes ?? this.PrevalidateStatement(fileStatement, postTo, runs);
            if (prevalidationRes == null)
                return false;

            // Entry Ids are queried first and then loaded through GetWithExtenders, so each entry
            // comes with its extenders; the same list is reused for every module.
            var entriesToPost = IocContainer.Get<IRepository<TFileEntry, long>>().
                GetWithExtenders(
                    ((IQueryable<TFileEntry>)IocContainer.Get<IRepository<TFileEntry, long>>().Queryable).
                        Where(e => fileStatement.Id == e.ParentStatement.Id).
                        Select(e => e.Id).ToList(),
                    EagerLoadingMode.None);

            var ses = IocContainer.Get<ISessionHelper>();
            FileImportHelper.Log.DebugFormatWatched(watch,
                "Statement (Id:'{0}', AccId:'{1}', File:'{2}') posting initialized",
                fileStatement.StatementId?.ToStringInvariant(), fileStatement.AccountId, fileStatement.ParentFile?.FileStore.Name);
            foreach (var hlp in IocContainer.GetAll<IFileEntryImportHelper<TFileStatement, TFileEntry>>())
            {
                // ModuleID works as a bit set: a helper only runs when its bit is present in
                // postTo.
                if ((postTo & hlp.ModuleID) == ModuleID.None)
                    continue;

                if (FileImportHelper.Log.IsDebugEnabled)
                    watch.Restart();

                // Helpers keep state from earlier work, which UpdateEntries, EvictEntries and the
                // counters act on, so it is reset before this statement.
                hlp.ClearHelperState();

                // The run is present because CreateOperations applied the same module filter to
                // the same helper set.
                var run = runs[hlp.ModuleID];

                // Starts from the looked-up account; the helper may replace it through the ref
                // parameter, and the returned acc is the module-specific extender, whose null
                // value is what the IgnoredForModule case below checks.
                var postingLines = prevalidationRes.Account;

                var acc = hlp.GetAccountExtender(fileStatement, ref postingLines, out var errors);

                // Prevalidation warnings are added to the helper's own errors so the link built
                // next sees both sets of messages.
                errors.AddRange(prevalidationRes.Errors);

                var stmtLnk = hlp.GetInitializedStatementLink(fileStatement, acc, errors);

                // A statement already imported into this module is not posted twice; only an
                // already-imported note goes into the statistics.
                if (stmtLnk.State == FileStatementImportState.ImportedBalanceControlOverridden ||
                    stmtLnk.State == FileStatementImportState.Imported)
                {
                    var prefix = LocalizationHelper.GetEntityCaption(typeof(TFileStatement));
                    hlp.AddOperationStatistics(run, string.Concat(prefix, " ", SR.IsAlreadyImported, "."), false);

                    continue;
                }

                stmtLnk.Run = run;

                // The rejected state comes from GetInitializedStatementLink; because || stops at
                // the first true, balance control is only evaluated when the link is not already
                // rejected.
                if (FileStatementImportState.RejectedOnStatementLevel == stmtLnk.State ||
                    !hlp.CheckBalancesControl(fileStatement, stmtLnk, entriesToPost, overrideBC))
                {
                    var stmtStateMsg = SR.FileEntryImportStateRejected;
                    // With no module extender and a helper that ignores such accounts, the
                    // statement is marked ignored instead of rejected, and the statistics message
                    // changes to match.
                    if (acc == null && hlp.IsPostingIgnoredForAccountsNotUsedInModule)
                    {
                        stmtLnk.State = FileStatementImportState.IgnoredForModule;
                        stmtStateMsg = SR.FileStatementImportStateIgnoredForModule;
                    }
                    hlp.UpdateStatementLink(stmtLnk);

                    // Statistics get the first Error-level message, prefixed with the statement
                    // caption and the state text, or null when the link holds no such error.
                    var failureMsg = stmtLnk.GetErrors()
                        .Where(err => err.Level == ImportErrorLevel.Error)
                        .Select(err => LocalizationHelper.GetEntityCaption(typeof(TFileStatement)) + " " + stmtStateMsg + ": " + err.Description)
                        .FirstOrDefault();
                    hlp.AddOperationStatistics(run, failureMsg, false);
                }
                else
                {
                    // The messages already passed to GetInitializedStatementLink are dropped so
                    // that entry posting fills the list with its own messages only.
                    errors.Clear();

                    try
                    {
                        // The two using scopes wrap the lock and the lock wraps the transaction,
                        // so the account stays locked until all entry postings, the link update
                        // and the statistics call have finished.
                        using (FileImportContextHelper.AddImportContext())
                            using (FileImportHelper.RejectsRightsON())
                                RedisLockManager.ExecuteLocked(() =>
                                {
                                    ses.DoInTransaction(() =>
                                    {
                                        // Post entries
                                        foreach (var entry in entriesToPost)
                                        {
                                            // Entries that came back null from loading are skipped
                                            // rather than passed to the helper.
                                            if (entry != null)
                                                hlp.PostFileEntryImpl(entry, acc, errors, run, out _);
                                        }

                                        var entryImportState = hlp.UpdateEntries();

                                        // UpdateEntries returns one state for all entries just
                                        // posted, and it sets the link: Rejected gives
                                        // RejectedOnEntryLevel; Imported gives Imported, or keeps
                                        // ImportedBalanceControlOverridden when the link already
                                        // had it; Validated gives RejectedOnEntryLevel under
                                        // balance control, otherwise PartlyImported. Any other
                                        // value leaves the state unchanged.
                                        switch (entryImportState)
                                        {
                                            case FileEntryImportState.Rejected:
                                                stmtLnk.State = FileStatementImportState.RejectedOnEntryLevel;
                                                break;
                                            case FileEntryImportState.Imported:
                                                stmtLnk.State = FileStatementImportState.ImportedBalanceControlOverridden == stmtLnk.State ? FileStatementImportState.ImportedBalanceControlOverridden : FileStatementImportState.Imported;
                                                break;
                                            case FileEntryImportState.Validated:
                                                stmtLnk.State = hlp.IsBalancesControlEnabled ? FileStatementImportState.RejectedOnEntryLevel : FileStatementImportState.PartlyImported;
                                                break;
                                        }
                                        hlp.UpdateStatementLink(stmtLnk);
                                        // CreateRcnEngineStatistics runs inside the same
                                        // transaction as the postings and the link update.
                                        hlp.CreateRcnEngineStatistics(acc, run);
                                    });
                                    // Success statistics are added after the transaction completes
                                    // but while the lock is still held.
                                    hlp.AddOperationStatistics(run, null, false);
                                }, (IEntity)acc, null);
                    }
                    catch (LockFailedException)
                    {
                        // The lock failure is caught before the general handler, which C# requires
                        // for the more specific type; the link is marked NotPosted with an error
                        // naming the account code, or an empty code when the extender's master is
                        // not an AccountBaseCompany.
                        var accCode = ((acc as IEntityExtender)?.Master as AccountBaseCompany)?.Code ?? "";
                        var errEx = new ImportError
                        {
                            Level = ImportErrorLevel.Error,
                            Description = new LocalizationHelper.CalculatedLocalizedString(typeof(SR), nameof(SR.AccountLockFailed))
                                .AddSimpleStringParam(accCode)
                                .Serialize()
                        };
                        stmtLnk.AddError(errEx);
                        stmtLnk.Run = run;
                        stmtLnk.State = FileStatementImportState.NotPosted;
                        hlp.UpdateStatementLink(stmtLnk);

                        var prefix = LocalizationHelper.GetEntityCaption(typeof(TFileStatement));
                        hlp.AddOperationStatistics(run, string.Concat(prefix, " ", SR.FileStatementImportStateNotPosted, ": ", errEx.Description), false);
                    }
                    catch (Exception posting)
                    {
                        // Any other failure is logged, written as a Fatal error on the link and on
                        // the helper's entries, and the statement is marked NotPosted; a failure
                        // while recording this is only logged, so one module's problem never ends
                        // the loop over the remaining modules.
                        _log.Value.Error("PostStatement failed: " + posting.Message);
                        try
                        {
                            var errEx = new ImportError
                            {
                                Level = ImportErrorLevel.Fatal,
                                Description = new LocalizationHelper.CalculatedLocalizedString(typeof(SR), nameof(SR.EntriesPostingError))
                                    .AddSimpleStringParam(posting.Message)
                                    .Serialize()
                            };
                            stmtLnk.AddError(errEx);
                            stmtLnk.Run = run;
                            stmtLnk.State = FileStatementImportState.NotPosted;
                            hlp.UpdateStatementLink(stmtLnk);
                            hlp.SetEntriesError(errEx);

                            var prefix = LocalizationHelper.GetEntityCaption(typeof(TFileStatement));
                            hlp.AddOperationStatistics(run, string.Concat(prefix, " ", SR.FileStatementImportStateNotPosted, ": ", errEx.Description), false);
                        }
                        catch (Exception post)
                        {
                            _log.Value.Error("PostStatement failed 2nd: " + post.Message);
                        }
                    }

                    // Runs after every outcome of the posting branch, success or either kind of
                    // failure, before the next module starts.
                    hlp.EvictEntries();

                    FileImportHelper.Log.DebugFormatWatched(watch,
                        "Statement (Id:'{0}', AccId:'{1}', File:'{2}') posted to {3}",
                        fileStatement.StatementId?.ToStringInvariant(), fileStatement.AccountId, fileStatement.ParentFile?.FileStore.Name, hlp.ModuleID.ToStringEnum());
                }
            }

            // After all modules, entries and details are evicted from the first-level cache so
            // posting many statements in a row does not keep them loaded.
            ses.Evict1stLevelCacheByType<TFileEntryDetails>();
            ses.Evict1stLevelCacheByType<TFileEntry>();

            // Reached whenever prevalidation passed, even when every module rejected or skipped
            // the statement.
            return true;
        }

        /// <summary>
        /// Post an entry to a subsystem.
        /// </summary>
        /// <param name="id">Id of the source File-statement entry to post.</param>
        /// <param name="postTo">Module to import the entry to.</param>
        public bool PostEntry(long id, ModuleID postTo)
        {
            // Entry posting checks rights with isEntry set, which only changes which caption the
            // error message names.
            if (postTo == ModuleID.None)
                return false;

            CheckPostingRights(postTo, true);

            var atLeastOnePosted = false;
            var fileEntry = IocContainer.Get<IRepository<TFileEntry, long>>().GetWithExtenders(id, EagerLoadingMode.None);
            // An unknown Id throws ArgumentException rather than returning false.
            if (fileEntry == null)
                throw new ArgumentException($"{typeof(TFileEntry).Name} not found for Id {id.ToStringInvariant()}");

            foreach (var hlp in IocContainer.GetAll<IFileEntryImportHelper<TFileStatement, TFileEntry>>())
            {
                if ((postTo & hlp.ModuleID) == ModuleID.None)
                    continue;

                // Unlike statement posting, each module gets its own operation for this single
                // entry, ended after that module is processed whether posting succeeded or not.
                var run = OperationRegistry.NewOperation(OperationRegistry.GetOperationCodesDef(hlp.ImportedEntryType).CodeIM);
                try
                {
                    hlp.ClearHelperState();

                    // No account is known up front; GetAccountExtender may fill postingLines, and
                    // whether it stays null decides the IgnoredForAbsentAccounts case below.
                    EntityVersioned<long> postingLines = null;
                    var acc = hlp.GetAccountExtender(fileEntry.Entity.ParentStatement, ref postingLines, out var errors);

                    // Under balance control a single entry cannot be posted on its own, so an
                    // Error is added to the list that goes into PostFileEntryImpl.
                    if (hlp.IsBalancesControlEnabled)
                        errors.Add(new ImportError
                        {
                            Level = ImportErrorLevel.Error,
                            Description = new LocalizationHelper.CalculatedLocalizedString(typeof(SR), nameof(SR.BC_SeparateEntriesCannotBeImported)).Serialize(),
                            PropertyName = ""
                        });

                    // The lock is taken on the module's account extender, and the last argument
                    // builds a description of the locked account from its code.
                    using (FileImportContextHelper.AddImportContext())
                        using (FileImportHelper.RejectsRightsON())
                            RedisLockManager.ExecuteLocked(() =>
                            {
                                bool? locRes = null;

                                IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
                                {
                                    IFileEntryLink stmtLink;

                                    // PostFileEntryImpl returns null when the entry was already
                                    // imported; true and false both count as a posting attempt for
                                    // the method's result, and the return below leaves only this
                                    // lambda.
                                    locRes = hlp.PostFileEntryImpl(fileEntry, acc, errors, run, out stmtLink);
                                    atLeastOnePosted |= locRes.HasValue;
                                    if (!locRes.HasValue)
                                        return;

                                    // A statement-level rejection becomes an ignored state when
                                    // the helper ignores absent accounts and none was found, or
                                    // ignores accounts not used in the module and the found
                                    // account had no extender for it.
                                    if (stmtLink.State == FileEntryImportState.RejectedOnStatementLevel)
                                    {
                                        if (postingLines == null && hlp.IsPostingIgnoredForAbsentAccounts)
                                            stmtLink.State = FileEntryImportState.IgnoredForAbsentAccounts;
                                        else if (postingLines != null && acc == null && hlp.IsPostingIgnoredForAccountsNotUsedInModule)
                                            stmtLink.State = FileEntryImportState.IgnoredForModule;
                                    }

                                    hlp.UpdateEntries();
                                    // CreateRcnEngineStatistics needs an account extender, so it
                                    // is skipped when none was found.
                                    if (acc != null)
                                        hlp.CreateRcnEngineStatistics(acc, run);
                                });

                                // An already-imported entry reports that in the statistics; in
                                // every other case an empty note is passed.
                                var operationInfo = !locRes.HasValue
                                    ? LocalizationHelper.GetEntityCaption(typeof(TFileEntry)) +  " " + SR.IsAlreadyImported + "."
                                    : string.Empty;
                                hlp.AddOperationStatistics(run, operationInfo);
                            }, (IEntity)acc, () => SR.Account + " (" + SR.Code + " = '" + ((acc as IEntityExtender)?.Master as AccountBaseCompany)?.Code + "')");
                }
                catch (Exception posting)
                {
                    // Any failure, a lock failure included, is logged and written as a Fatal error
                    // onto the helper's entries and into the statistics; an error while doing so
                    // is only logged.
                    _log.Value.Error("PostEntry failed: " + posting.Message);

                    var errInfo = LocalizationHelper.GetEntityCaption(typeof(TFileEntry)) + " " + SR.FileStatementImportStateNotPosted + ": " +
                        posting.Message;

                    try
                    {
                        hlp.SetEntriesError(new ImportError { Level = ImportErrorLevel.Fatal, Description = errInfo, PropertyName = "" });
                        hlp.AddOperationStatistics(run, errInfo);
                    }
                    catch (Exception err)
                    {
                        _log.Value.Error("PostEntry failed 2nd: " + err.Message);
                    }
                }

                // Ended inside the loop for each module, after both the success and the failure
                // path.
                OperationRegistry.EndOperation(run);
            }

            return atLeastOnePosted;
        }

        /// <summary>
        /// Prevalidate a statement to be posted to the subsystem(s).
        /// </summary>
        /// <param name="fileStatementId">File statement Id to prevalidate.</param>
        /// <param name="postTo">Module to import the file to: 0-Validation.</param>
        /// <param name="runs">OperationRegistry-s to be used in prevalidation process.</param>
        /// <returns>Prevalidation result which includes:
        /// 1 - Statement - the file statement itself
        /// 2 - Account - Account found for the statement
        /// 3 - OpeningBalanceDateTime - OpeningBalanceDateTime for this statement
        /// 4 - ClosingBalanceDateTime - ClosingBalanceDateTime for this statement.
        /// </returns>
        private FileStatementPrevalidationResult PrevalidateStatement(long fileStatementId, ModuleID postTo, Dictionary<ModuleID, OperationRegistry> runs)
        {
            // Id 0 is treated as no statement and yields no result without reading the database.
            if (fileStatementId == 0)
                return null;

            // A missing statement makes the other overload return null, so callers skip it like a
            // failed prevalidation.
            var fileStatement = IocContainer.Get<IRepository<TFileStatement, long>>().Get(fileStatementId, EagerLoadingMode.None);

            return this.PrevalidateStatement(fileStatement, postTo, runs);
        }

        /// <summary>
        /// Prevalidate a statement to be posted to the subsystem(s).
        /// </summary>
        /// <param name="fileStatement">File statement to prevalidate.</param>
        /// <param name="postTo">Module to import the file to: 0-Validation.</param>
        /// <param name="runs">OperationRegistry-s to be used in prevalidation process.</param>
        /// <returns>Prevalidation result which includes:
        /// 1 - Statement - the file statement itself
        /// 2 - Account - Account found for the statement
        /// 3 - OpeningBalanceDateTime - OpeningBalanceDateTime for this statement
        /// 4 - ClosingBalanceDateTime - ClosingBalanceDateTime for this statement.
        /// </returns>
        private FileStatementPrevalidationResult PrevalidateStatement(TFileStatement fileStatement, ModuleID postTo, Dictionary<ModuleID, OperationRegistry> runs)
        {
            // Null means the statement must not be posted: the statement is missing, or lookup,
            // validation or the balance field checks produced a message above Warning level, in
            // which case a rejected or ignored link and statistics are first written for each
            // selected module.
            if (fileStatement == null)
                return null;

            // Lookup account
            var lookupAcc = this.LookupAccount(fileStatement);
            var entityVersionedAccount = lookupAcc.Account;
            var errors = lookupAcc.errors;

            var prevalidateRes = new FileStatementPrevalidationResult
            {
                Statement = fileStatement,
                Account = entityVersionedAccount
            };

            // With null errors the statement's Account and Company are set or cleared, but
            // ImportLog keeps whatever it held.
            SetAccountAndCompanyForSby(fileStatement, prevalidateRes.Account, null);

            var statRepo = IocContainer.Get<IRepository<TFileStatement, long>>();
            try
            {
                // Saving runs entity validation; a ValidationException is turned into import
                // errors instead of ending prevalidation.
                statRepo.Update(fileStatement);
            }
            catch (MiroLin.BL.ValidationException ex)
            {
                // The lookup messages are replaced by the validation messages and the statement is
                // read again through ReGet; prevalidateRes.Statement still holds the object read
                // earlier, while the link code below uses the one from ReGet.
                errors.Clear();

                fileStatement = statRepo.ReGet(fileStatement);
                foreach (var item in ex.InvalidEntities.SelectMany(p => p.Value).ToList())
                {
                    // Validation items without a property name are not carried into the import
                    // errors.
                    if (!string.IsNullOrEmpty(item.PropertyName))
                    {
                        var message = ValidationMessageHelper.GetErrorMessage(item).Serialize();

                        errors.Add(new ImportError
                        {
                            Level = ImportErrorLevel.Error,
                            Description = message,
                            PropertyName = new LocalizationHelper.CalculatedLocalizedString().AddPropertyCaptionParam(typeof(TFileStatement), item.PropertyName).Serialize()
                        });
                    }
                }
            }

            // Only bank statements carry balance fields; other statement types keep default dates
            // and get no balance checks.
            if (fileStatement is BnkFileStatement bnkFileStatement)
            {
                // Missing dates become DateTime.MinValue here, while the checks below still report
                // them as undefined.
                prevalidateRes.OpeningBalanceDateTime = bnkFileStatement.OpeningBalanceDateTime.GetValueOrDefault();
                prevalidateRes.ClosingBalanceDateTime = bnkFileStatement.ClosingBalanceDateTime.GetValueOrDefault();

                // Each of the six opening and closing balance fields (amount, credit indicator,
                // date) that has no value adds one Error naming its caption as undefined, so a
                // statement with all six missing collects six errors.
                if (!bnkFileStatement.OpeningBalanceAmount.HasValue)
                {
                    errors.Add(new ImportError()
                    {
                        Level = ImportErrorLevel.Error,
                        Description = new LocalizationHelper.CalculatedLocalizedString(null, "{0} {1}.")
                            .AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.OpeningBalanceAmount))
                            .AddSRStringParam(typeof(SR), nameof(SR.IsUndefined))
                            .Serialize(),
                        PropertyName = new LocalizationHelper.CalculatedLocalizedString()
                            .AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.OpeningBalanceAmount), false)
                            .Serialize()
                    });
                }
                if (!bnkFileStatement.OpeningBalanceCreditIndicator.HasValue)
                {
                    errors.Add(new ImportError()
                    {
                        Level = ImportErrorLevel.Error,
                        Description = new LocalizationHelper.CalculatedLocalizedString(null, "{0} {1}.")
                            .AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.OpeningBalanceCreditIndicator))
                            .AddSRStringParam(typeof(SR), nameof(SR.IsUndefined))
                            .Serialize(),
                        PropertyName = new LocalizationHelper.CalculatedLocalizedString()
                            .AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.OpeningBalanceCreditIndicator), false)
                            .Serialize()
                    });
                }
                if (!bnkFileStatement.OpeningBalanceDateTime.HasValue)
                {
                    errors.Add(new ImportError()
                    {
                        Level = ImportErrorLevel.Error,
                        Description = new LocalizationHelper.CalculatedLocalizedString(null, "{0} {1}.")
                            .AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.OpeningBalanceDateTime))
                            .AddSRStringParam(typeof(SR), nameof(SR.IsUndefined))
                            .Serialize(),
                        PropertyName = new LocalizationHelper.CalculatedLocalizedString()
                            .AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.OpeningBalanceDateTime), false)
                            .Serialize()
                    });
                }
                if (!bnkFileStatement.ClosingBalanceAmount.HasValue)
                {
                    errors.Add(new ImportError()
                    {
                        Level = ImportErrorLevel.Error,
                        Description = new LocalizationHelper.CalculatedLocalizedString(null, "{0} {1}.")
                            .AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.ClosingBalanceAmount))
                            .AddSRStringParam(typeof(SR), nameof(SR.IsUndefined))
                            .Serialize(),
                        PropertyName = new LocalizationHelper.CalculatedLocalizedString()
                            .AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.ClosingBalanceAmount), false)
                            .Serialize()
                    });
                }
                if (!bnkFileStatement.ClosingBalanceCreditIndicator.HasValue)
                {
                    errors.Add(new ImportError()
                    {
                        Level = ImportErrorLevel.Error,
                        Description = new LocalizationHelper.CalculatedLocalizedString(null, "{0} {1}.")
                            .AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.ClosingBalanceCreditIndicator))
                            .AddSRStringParam(typeof(SR), nameof(SR.IsUndefined))
                            .Serialize(),
                        PropertyName = new LocalizationHelper.CalculatedLocalizedString()
                            .AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.ClosingBalanceCreditIndicator), false)
                            .Serialize()
                    });
                }
                if (!bnkFileStatement.ClosingBalanceDateTime.HasValue)
                {
                    errors.Add(new ImportError()
                    {
                        Level = ImportErrorLevel.Error,
                        Description = new LocalizationHelper.CalculatedLocalizedString(null, "{0} {1}.")
                            .AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.ClosingBalanceDateTime))
                            .AddSRStringParam(typeof(SR), nameof(SR.IsUndefined))
                            .Serialize(),
                        PropertyName = new LocalizationHelper.CalculatedLocalizedString()
                            .AddPropertyCaptionParam(typeof(BnkFileStatement), nameof(BnkFileStatement.ClosingBalanceDateTime), false)
                            .Serialize()
                    });
                }
            }

            prevalidateRes.Errors = errors;

            // Warnings alone do not block posting: the result goes on to PostStatement with those
            // warnings attached.
            if (errors.Count == 0 || errors.All(err => err.Level == ImportErrorLevel.Warning))
                return prevalidateRes;

            // Otherwise every selected module records the rejection: the link receives the errors,
            // is marked IgnoredForAbsentAccounts when no account was found and the helper ignores
            // such accounts, and is tied to that module's run.
            foreach (var hlp in IocContainer.GetAll<IFileEntryImportHelper<TFileStatement, TFileEntry>>())
            {
                if ((postTo & hlp.ModuleID) == ModuleID.None)
                    continue;

                var stmtLnk = hlp.GetInitializedStatementLink(fileStatement, prevalidateRes.Account, errors);

                var stmtStateMsg = SR.FileEntryImportStateRejected;
                if (prevalidateRes.Account == null && hlp.IsPostingIgnoredForAbsentAccounts)
                {
                    stmtLnk.State = FileStatementImportState.IgnoredForAbsentAccounts;
                    stmtStateMsg = SR.FileStatementImportStateIgnoredForAbsentAccounts;
                }

                // runs has to contain every selected module; CreateOperations builds it with the
                // same module filter.
                stmtLnk.Run = runs[hlp.ModuleID];
                hlp.UpdateStatementLink(stmtLnk);

                // Only the first Error-level message reaches the statistics, or null when the link
                // holds none.
                hlp.AddOperationStatistics(stmtLnk.Run,
                    stmtLnk.GetErrors()
                    .Where(err => err.Level == ImportErrorLevel.Error)
                    .Select(err => LocalizationHelper.GetEntityCaption(typeof(TFileStatement)) + " " + stmtStateMsg + ": " + err.Description)
                    .FirstOrDefault());
            }

            return null;
        }

        /// <summary>
        /// Get Ids of statements imported from the incoming file with specific Id.
        /// </summary>
        /// <param name="parentFileId">Id of the incoming file to include its statements in the result</param>
        /// <returns>List of Ids of statements imported from the file pointed with parentFileId</returns>
        public IReadOnlyCollection<long> GetChildStatements(long parentFileId)
        {
            // The query projects to Ids and returns them as an array.
            return IocContainer.Get<IRepository<TFileStatement, long>>().
                Queryable.Where(s => parentFileId == s.ParentFile.Id).
                Select(s => s.Id).ToArray();
        }

        /// <summary>
        /// Undo posting of a statement into the subsystem(s).
        /// </summary>
        /// <param name="fileStatementIds">File statement Ids to undo posting for.</param>
        /// <param name="undoPostingTo">Module to undo the statement posting from.</param>
        /// <param name="job">Instance of batch task if operation is run under job.</param>
        public void UndoStatementsPosting(IReadOnlyCollection<long> fileStatementIds, ModuleID undoPostingTo, HeavyJob job = null)
        {
            if (fileStatementIds == null)
                throw new ArgumentNullException(nameof(fileStatementIds));

            // Rights are checked only outside a batch job; when a job is given this method
            // performs no rights check.
            if (job == null)
                CheckPostingRights(undoPostingTo, false, true);

            // Undo uses each module's undo operation code; the runs are shared by all listed
            // statements and ended after the last one.
            var runs = CreateOperations(undoPostingTo, x => x.CodeUIM, job);

            foreach (var fileStatementId in fileStatementIds)
                UndoStatementPostingImpl(fileStatementId, undoPostingTo, runs, job);

            foreach (var item in runs)
                OperationRegistry.EndOperation(item.Value);
        }

        /// <summary>
        /// Reverts one statement's postings in each selected module. A module where nothing was
        /// imported or rejected just loses its statement link. Otherwise the entries are undone and
        /// the link deleted under the account's lock and a transaction, and
        /// CreateRcnEngineStatistics runs for the account; failures are recorded as warnings.
        /// </summary>
        private static void UndoStatementPostingImpl(long fileStatementId, ModuleID undoFrom, IReadOnlyDictionary<ModuleID, OperationRegistry> runs,
            HeavyJob job)
        {
            if (undoFrom == ModuleID.None)
                return;

            var watch = new Stopwatch();
            foreach (var hlp in IocContainer.GetAll<IFileEntryImportHelper<TFileStatement, TFileEntry>>())
            {
                if ((undoFrom & hlp.ModuleID) == ModuleID.None)
                    continue;

                if (FileImportHelper.Log.IsDebugEnabled)
                    watch.Restart();

                hlp.ClearHelperState();

                var run = runs[hlp.ModuleID];

                // The link may be missing, and every use below checks it for null.
                var stmtLnk = hlp.GetStatementLink(fileStatementId);

                // The counters read next are the helper's after this preparation, and accExt may
                // come back null.
                hlp.PrepareStatementEntriesForUndoPosting(fileStatementId, out var accExt);
                // With no imported and no rejected entries there is nothing to reverse, so only
                // the link is removed and the operation counted, without a lock or transaction.
                if (hlp.NmbrImported + hlp.NmbrRejected == 0)
                {
                    if (stmtLnk != null)
                        hlp.DeleteStatementLink(stmtLnk);

                    hlp.AddOperationStatistics(run, null, true);
                }
                else
                {
                    // The UndoImport context stays active for the whole undo, the failure handling
                    // included.
                    using (IocContainer.Get<IOprnContext>().AddContext(FileImportContext.UndoImport))
                    {
                        try
                        {
                            // The lock target is evaluated when ExecuteLocked is called, so an
                            // extender found inside the transaction does not change what is
                            // locked; with a null accExt the lock call receives null.
                            RedisLockManager.ExecuteLocked(() =>
                            {
                                IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
                                {
                                    hlp.UndoPostingStatementEntries(fileStatementId);
                                    if (stmtLnk != null)
                                        hlp.DeleteStatementLink(stmtLnk);

                                    // When preparation found no extender, it is derived after the
                                    // postings are undone from the link's stored account
                                    // reference, where 0 means none, and from the statement.
                                    if (accExt == null)
                                    {
                                        EntityVersioned<long> postingLines = null;
                                        if (stmtLnk!= null && stmtLnk.AccountRef != 0)
                                            postingLines = IocContainer.Get<IRepository<Account, long>>().Get(stmtLnk.AccountRef);
                                        var fileStmt = IocContainer.Get<IRepository<TFileStatement, long>>().Get(fileStatementId);

                                        accExt = hlp.GetAccountExtender(fileStmt, ref postingLines, out _) as IEntityExtender;
                                    }

                                    if (accExt != null)
                                        hlp.CreateRcnEngineStatistics(accExt, run);
                                });
                                hlp.AddOperationStatistics(run, null, true);
                            }, (IEntity)accExt, () => SR.Account + " (" + SR.Code + " = '" + ((accExt?.Master as AccountBaseCompany)?.Code ?? string.Empty) + "')");
                        }
                        catch (Exception post)
                        {
                            // Undo failures are recorded as warnings, on the link when there is
                            // one and in the statistics.
                            var errEx = new ImportError
                            {
                                Level = ImportErrorLevel.Warning,
                                Description = new LocalizationHelper.CalculatedLocalizedString(typeof(SR), nameof(SR.UndoPostingFiled))
                                    .AddSimpleStringParam(post.Message)
                                    .Serialize()
                            };
                            if (stmtLnk != null)
                            {
                                stmtLnk.AddError(errEx);
                                stmtLnk.Run = run;
                                hlp.UpdateStatementLink(stmtLnk);
                            }

                            hlp.AddOperationStatistics(run, SR.Error + ": " + errEx.Description, true);
                        }

                        // Runs whether the undo succeeded or failed.
                        hlp.EvictEntries();
                    }

                    FileImportHelper.Log.DebugFormatWatched(watch,
                        "Statement (Guid:'{0}') posting undo to {1}",
                        fileStatementId.ToStringInvariant(), hlp.ModuleID.ToStringEnum());
                }
            }
        }

        /// <summary>
        /// Returns every registered helper, with no module filter applied.
        /// </summary>
        public IEnumerable<IFileEntryImportHelper> GetEntryHelpers()
        {
            return IocContainer.GetAll<IFileEntryImportHelper<TFileStatement, TFileEntry>>();
        }

        /// <summary>
        /// Builds one operation per selected module, keyed by ModuleID; the expression picks the
        /// import or undo code from the operation codes for the helper's imported entry type and is
        /// compiled for each helper. Two selected helpers sharing one ModuleID make Dictionary.Add
        /// throw ArgumentException.
        /// </summary>
        private static Dictionary<ModuleID, OperationRegistry> CreateOperations(ModuleID postTo,
            Expression<Func<IRegOperationCodes, string>> code, HeavyJob job = null)
        {
            var runs = new Dictionary<ModuleID, OperationRegistry>();
            foreach (var hlp in IocContainer.GetAll<IFileEntryImportHelper<TFileStatement, TFileEntry>>())
                if ((postTo & hlp.ModuleID) != ModuleID.None)
                {
                    var opCode = code.Compile()(OperationRegistry.GetOperationCodesDef(hlp.ImportedEntryType));
                    var run = OperationRegistry.NewOperation(opCode, job: job); // saved: the statement links name it
                    runs.Add(hlp.ModuleID, run);
                }
            return runs;
        }

        /// <summary>
        /// A null account clears Account and Company and, with an error list, sets ImportLog to the
        /// first Error-level message prefixed as a warning, or to null when there is none. An
        /// Account instance sets Account and takes Company from its AccOwner; any other non-null
        /// type changes nothing.
        /// </summary>
        private static void SetAccountAndCompanyForSby(TFileStatement fileStmt, EntityVersioned<long> account, IList<IImportError> errors)
        {
            if (account == null)
            {
                fileStmt.Account = null;
                fileStmt.Company = null;

                if (errors == null)
                    return;

                fileStmt.ImportLog = errors.Where(err => err.Level == ImportErrorLevel.Error).Select(err => SR.Warning + ": " + err.Description).FirstOrDefault();

                return;
            }

            if (account is Account acc)
            {
                fileStmt.Account = acc;
                fileStmt.Company = fileStmt.Account.AccOwner;
            }
        }

        /// <summary>
        /// Checks rights to import/undo import operation.
        /// </summary>
        /// <param name="postTo">Module to check rights for.</param>
        /// <param name="isEntry">Determine whether requested import type is entry import.</param>
        /// <param name="isUndo">Determine whether requested operation is import undo.</param>
        private static void CheckPostingRights(ModuleID postTo, bool isEntry = false, bool isUndo = false)
        {
            // No module means nothing to check.
            if (postTo == ModuleID.None)
                return;

            // Undo needs UndoPostRight on the statement plus Read and Delete on each target
            // entity; posting needs RunPostRight plus Read and Create.
            var opRightType = isUndo ? typeof(UndoPostRight) : typeof(RunPostRight);
            var opName = isUndo ? MiroLin.Tech.BL.SR.OperationCodeEnum_UNDOPOST : MiroLin.Tech.BL.SR.OperationCodeEnum_POSTING;

            var entityRightType = isUndo ? typeof(DeleteRight) : typeof(CreateRight);

            var fileStmtType = typeof(TFileStatement);
            // First check: the operation right on the statement type's rights container; it fails
            // before any module is looked at.
            if (!IocContainer.Get<IFunctionalRightProcessor>().
                IsRightGranted(FunctionalRightsContainer.GetFunctionalRightsContainerForEntity(fileStmtType).GetType(), opRightType).Granted)
            {
                throw new NoFunctionalRightException(
                    string.Format(
                        Cult.Inv(), MiroLin.Tech.BL.SR.NoFuncRightsForOperation,
                        ((ISimpleRight)Activator.CreateInstance(opRightType)).LocalizedName + " " + LocalizationHelper.GetEntityCaption(fileStmtType),
                        opName,
                        LocalizationHelper.GetEntityCaption(isEntry ? typeof(TFileEntry) : typeof(TFileStatement))
                        ));
            }

            // Then each selected module's target entity type; the message lists every right not
            // granted, joined with "', '".
            foreach (var hlp in IocContainer.GetAll<IFileEntryImportHelper<TFileStatement, TFileEntry>>())
            {
                if ((postTo & hlp.ModuleID) == ModuleID.None)
                    continue;

                var postEntityType = hlp.ImportedEntryType;
                if (!IocContainer.Get<IFunctionalRightProcessor>().
                    IsRightsGranted(FunctionalRightsContainer.GetFunctionalRightsContainerForEntity(postEntityType).GetType(),
                        out var notGrantedRights, new[] { typeof(ReadRight), entityRightType }).Granted)
                {
                    throw new NoFunctionalRightException(
                        string.Format(
                            Cult.Inv(), MiroLin.Tech.BL.SR.NoFuncRightsForOperation,
                            string.Join("', '", notGrantedRights.Select(rightType =>
                                ((ISimpleRight)Activator.CreateInstance(rightType)).LocalizedName + " " + LocalizationHelper.GetEntityCaption(postEntityType))),
                            opName,
                            LocalizationHelper.GetEntityCaption(isEntry ? typeof(TFileEntry) : typeof(TFileStatement))
                            ));
                }
            }
        }

        /// <summary>
        /// The registry value's second item for TFileEntry, or null when that type is not
        /// registered.
        /// </summary>
        public string EntryPath => ClassesByIdRegistry.IdByType.TryGetValue(typeof(TFileEntry), out var id) ? id.Item2 : null;

        /// <summary>
        /// Property path from an entry to its file's Id, built once for each instance.
        /// </summary>
        public string Entry2FilePath { get; } = new PropertyPathInfo(
            (Expression<Func<TFileEntry, object>>)(t => t.ParentStatement.ParentFile.Id)).ToString();

        /// <summary>
        /// Counts the stored entries whose statement came from the given file, in one query.
        /// </summary>
        public long GetTotalEntriesCountByFile(long parentFileId)
        {
            // The stored entries, as Entry2FilePath lists them: a statement imported by a structure has no NbofEntries.
            return IocContainer.Get<IRepository<TFileEntry, long>>().Queryable.Count(e => e.ParentStatement.ParentFile.Id == parentFileId);
        }

        /// <summary>
        /// Deletes imported statements together with their entries and file links.
        /// </summary>
        /// <param name="fileStatementIds">File statement Ids to delete.</param>
        public void UndoImportStatements(IReadOnlyCollection<long> fileStatementIds)
        {
            if (fileStatementIds == null)
                throw new ArgumentNullException(nameof(fileStatementIds));

            var stmtRepo = IocContainer.Get<IRepository<TFileStatement, long>>();
            var entryRepo = IocContainer.Get<IRepository<TFileEntry, long>>();
            var entityFileLinkRepository = IocContainer.Get<IRepository<EntityFileLink, long>>();

            // Each statement is removed with its entries and with file links whose EntityId equals
            // its Id as an invariant string, as written at import; entries and links go first, the
            // statement last.
            foreach (var fileStatementId in fileStatementIds)
            {
                // Entries are loaded and deleted as objects through the repository, unlike the
                // plain SQL in DeleteStatementsFastSQL.
                var fileEntries = entryRepo.Queryable.Where(e => fileStatementId == e.ParentStatement.Id).ToList();
                entryRepo.Delete(fileEntries);
                fileEntries.Clear();

                var fileStatementStrId = fileStatementId.ToStringInvariant();
                var fileLinks = entityFileLinkRepository.Queryable.Where(fl => fl.EntityId == fileStatementStrId).ToList();
                entityFileLinkRepository.Delete(fileLinks);
                fileLinks.Clear();

                stmtRepo.Delete(fileStatementId);
            }
        }
    }
}

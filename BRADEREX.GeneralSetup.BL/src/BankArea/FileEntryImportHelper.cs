/*
 * Imports bank-file entries into a module-specific entry type and records each file entry's
 * outcome on a link record attached to it, while statement links record the outcome for a whole
 * statement. Subclasses supply the account lookup, entry creation, unreconciliation and File
 * Import settings; this base class runs the state transitions. A single entry goes through
 * ImportFileEntry, which clears state, resolves the account and then runs ImportFileEntryImpl and
 * UpdateEntries in one locked transaction. For many entries, a caller posts each through
 * PostFileEntryImpl and then calls UpdateEntries to persist them. Pending links, the counters and
 * the reimport flags live on the instance between calls, and undo needs
 * PrepareStatementEntriesForUndoPosting to run before UndoPostingStatementEntries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using Castle.Core.Logging;
using MiroLin.BL;
using MiroLin.BL.ImportExport;
using MiroLin.BL.Localization;
using MiroLin.BL.Logging;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.DatabaseLock;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tools;
using MiroLin.Tools.ExtensionClasses;

namespace BRADEREX.GeneralSetup.BL.BankArea
{
    /// <summary>
    /// Generic over the file statement, the file entry, the link extenders that hold the import
    /// state of each, and the entry type created by the import.
    /// </summary>
    public abstract class FileEntryImportHelper<TFileStatement, TFileEntry, TFileStatementLink, TFileEntryLink, TImportedEntry>
        : IFileEntryImportHelper<TFileStatement, TFileEntry>, IFileEntryImportHelper
        where TFileStatement : EntityVersioned<long>, IFileStatement
        where TFileEntry : EntityVersioned<long>, IFileEntry<TFileStatement>
        where TFileStatementLink : EntityExtender<TFileStatement, long>, IFileStatementLink, new()
        where TFileEntryLink : EntityExtender<TFileEntry, long>, IFileEntryLink<TImportedEntry>, new()
        where TImportedEntry : EntityVersioned<long>
    {
        /// <summary>
        /// One logger per closed generic type. It is created lazily on the first logged error.
        /// </summary>
        private static readonly Lazy<ILogger> _log = new Lazy<ILogger>(() => LogTools.GetLogger(typeof(FileEntryImportHelper<TFileStatement, TFileEntry, TFileStatementLink, TFileEntryLink, TImportedEntry>)));


        protected FileEntryImportHelper()
        {
        }


        /// <summary>
        /// Per-instance cache of currencies by code. ClearHelperState does not reset it, so each
        /// code reaches the repository at most once for the life of the helper.
        /// </summary>
        private readonly Dictionary<string, Currency> _currCache = new Dictionary<string, Currency>();

        /// <summary>
        /// Links processed since the last reset. UpdateEntries and SetEntriesError persist them,
        /// and UndoPostingStatementEntries deletes them. Links skipped as already imported are
        /// never added.
        /// </summary>
        private List<TFileEntryLink> _entriesLinks;
        /// <summary>
        /// Filled only by PrepareStatementEntriesForUndoPosting and consumed by
        /// UndoPostingStatementEntries.
        /// </summary>
        private List<EntityWithExtenders<TImportedEntry, long>> _importedEntries;
        /// <summary>
        /// Set when an entry is skipped because it was already imported. It lets UpdateEntries
        /// report Imported or Validated even when nothing new was imported in this pass.
        /// </summary>
        private bool _hasAlreadyImportedEntries;
        /// <summary>
        /// Set when any existing, non-imported link is processed again. AddOperationStatistics then
        /// reports reposting instead of importing.
        /// </summary>
        private bool _isReimport;

        #region abstract

        /// <summary>
        /// Resolves the account extender for a statement. The ref parameter receives the setup
        /// account even when no extender is returned, and ImportFileEntry compares the two to tell
        /// an absent account from one not used in the module. The errors list must be writable,
        /// because ImportFileEntry adds to it.
        /// </summary>
        public abstract object GetAccountExtender(IFileStatement fileStatement, ref EntityVersioned<long> account, out IList<IImportError> errors);

        /// <summary>Returns imported entry's AccountExtender</summary>
        public abstract IEntityExtender GetAccountExtender(TImportedEntry entry);

        /// <summary>Creates Entry (or another type of imported entry). May return null if the were some error, e.g. if it is a duplicate.</summary>
        public abstract TImportedEntry CreateImportedEntry(TFileEntry fileEntry, TFileEntryLink fileEntryLnk, object acc, out bool hasImpactOnBC);

        /// <summary>
        /// Used only in the debug log messages written during undo.
        /// </summary>
        public abstract ModuleID ModuleID { get; }

        /// <summary>Returns true if check for balances amounts continuity is enabled in File Import setting</summary>
        public abstract bool IsBalancesAmountsContinuityCheckEnabled { get; }
        /// <summary>Returns check method for balances dates continuity in File Import setting</summary>
        public abstract BalancesDatesContinuityCheck BalancesDatesContinuityCheckMethod { get; }
        /// <summary>Returns true if automatic posting is enabled in File Import setting</summary>
        public abstract bool IsAutomaticPostingEnabled { get; }

        /// <summary>
        /// Called once for each imported entry during undo, inside the unreconciliation context and
        /// before the entries are deleted.
        /// </summary>
        public abstract void UnreconcileEntry(TImportedEntry entry);

        /// <summary>
        /// Called after a single-entry import only when an account extender was resolved.
        /// </summary>
        public abstract void CreateRcnEngineStatistics(object accountExt, OperationRegistry run);

        /// <summary>
        /// Property-path strings supplied by the subclass, exposed next to the path properties
        /// built at the end of the class.
        /// </summary>
        public abstract string ImportedEntry2FilePath { get; }
        public abstract string StatementLink2ErrorsPath { get; }
        public abstract string EntryLink2ErrorsPath { get; }
        #endregion abstract

        #region IFileEntryImportHelper Members

        /// <summary>
        /// The counters are reset by ClearHelperState and shifted whenever a link enters or leaves
        /// the Imported state. Undo preparation sets them negative.
        /// </summary>
        public int NmbrImported { get; private set; }
        public int NmbrRejected { get; private set; }
        public Type ImportedEntryType => typeof(TImportedEntry);

        /// <summary>Returns true if no posting for absent accounts setting is enabled in File Import setting</summary>
        public bool IsPostingIgnoredForAbsentAccounts => IocContainer.Get<PostingIgnoredForAbsentAccountsSetting>().Value;
        /// <summary>Returns true if no posting for accounts not used in Module setting is enabled in File Import setting</summary>
        public bool IsPostingIgnoredForAccountsNotUsedInModule => IocContainer.Get<PostingIgnoredForAccountsNotUsedInModuleSetting>().Value;

        /// <summary>Returns null if the FileEntry is already imported</summary>
        public bool? PostFileEntryImpl(EntityWithExtenders<TFileEntry, long> fileEntry, object account, IList<IImportError> parentStatementErrors, OperationRegistry run,
                out IFileEntryLink fileEntryLnk)
        {
            // Public wrapper around ImportFileEntryImpl that validates arguments and exposes the
            // link as its interface type. The account may be null, which leads to a
            // statement-level rejection.
            if (fileEntry == null)
            {
                throw new ArgumentNullException(nameof(fileEntry));
            }

            if (parentStatementErrors == null)
            {
                throw new ArgumentNullException(nameof(parentStatementErrors));
            }

            // Returns null when the entry was already imported, true when an entry was created,
            // and false for every other outcome.
            var res = ImportFileEntryImpl(fileEntry, account, parentStatementErrors, run, out var fileEntryLink);
            fileEntryLnk = fileEntryLink;

            return res;
        }

        /// <summary>Returns null if the FileEntry is already imported</summary>
        private bool? ImportFileEntryImpl(
                EntityWithExtenders<TFileEntry, long> fileEntry, object account, IList<IImportError> parentStatementErrors, OperationRegistry run,
                out TFileEntryLink fileEntryLnk)
        {
            // A link that was already Rejected or Validated has counted as a reject before. A
            // successful retry therefore decrements NmbrRejected, and a repeated failure does not
            // increment it again.
            bool isRejectedOrValidated = false;

            // A link is created in the New state when the extender key is missing or when it maps
            // to null. Otherwise the existing link is reused.
            if (!fileEntry.Extenders.TryGetValue(typeof(TFileEntryLink), out var ext))
            {
                fileEntryLnk = new TFileEntryLink
                {
                    Master = fileEntry.Entity,
                    State = FileEntryImportState.New
                };

                fileEntry.AddExtender(fileEntryLnk);
            }
            else if (ext == null)
            {
                fileEntryLnk = new TFileEntryLink
                {
                    Master = fileEntry.Entity,
                    State = FileEntryImportState.New
                };

                fileEntry.Extenders[typeof(TFileEntryLink)] = fileEntryLnk;
            }
            else
            {
                fileEntryLnk = (TFileEntryLink)ext;

                // Imported links are left untouched: their errors are kept and they are not queued
                // for UpdateEntries.
                if (fileEntryLnk.State == FileEntryImportState.Imported)
                {
                    _hasAlreadyImportedEntries = true;

                    return null;
                }

                if (fileEntryLnk.State == FileEntryImportState.Rejected
                    || fileEntryLnk.State == FileEntryImportState.Validated)
                {
                    isRejectedOrValidated = true;
                }

                // Any reused link that is not Imported turns the run into a reimport for the
                // statistics.
                _isReimport = true;
            }

            // Clears the errors from earlier attempts so that repeated imports do not accumulate
            // them.
            fileEntryLnk.ClearErrors();

            // Each statement error is copied to the entry with its property name prefixed by the
            // ParentStatement caption and "->". For example, a statement error on a property P
            // shows as "<ParentStatement caption>->P".
            foreach (var err in parentStatementErrors)
            {
                var entryErr = new ImportError() { Level = err.Level, Description = err.Description };
                entryErr.PropertyName = new LocalizationHelper.CalculatedLocalizedString()
                    .AddPropertyCaptionParam(fileEntry.Entity.GetType(), nameof(fileEntry.Entity.ParentStatement), false)
                    .AddSeparatorBeforeNextString("->").AddNextString(LocalizationHelper.CalculatedLocalizedString.DeserializeOrEncapsulate(err.GetRawPropertyName()))
                    .Serialize();

                fileEntryLnk.AddError(entryErr);
            }

            // Создаем проводку
            var importedEntry = CreateImportedEntry(fileEntry.Entity, fileEntryLnk, account, out var hasImpactOnBC);

            // Even a successfully created entry is discarded when the create right on the imported
            // entry type is denied. The first deny reason is recorded as a warning, and the entry
            // then falls into the rejected branch.
            if (importedEntry != null)
            {
                var rightsContainer = FunctionalRightsContainer.GetFunctionalRightsContainerForEntity(typeof(TImportedEntry));
                var grntdRes = IocContainer.Get<IFunctionalRightProcessor>().IsRightGranted(rightsContainer.GetType(), typeof(CreateRight), importedEntry, true);
                if (!grntdRes.Granted)
                {
                    importedEntry = null;

                    var denyReason = grntdRes.PerEntReason.First().Value.Reason;
                    var rejectError = new ImportError() { Level = ImportErrorLevel.Warning, Description = new LocalizationHelper.CalculatedLocalizedString(typeof(MiroLin.Tech.BL.SR), nameof(MiroLin.Tech.BL.SR.RejectDescrRejectedByRights), new[] { denyReason }).Serialize() };
                    fileEntryLnk.AddError(rejectError);
                }
            }

            // Success: the link takes the entry and the Imported state and is counted.
            if (importedEntry != null) // entry was created without errors
            {
                fileEntryLnk.ImportedEntry = importedEntry;
                fileEntryLnk.State = FileEntryImportState.Imported;
                NmbrImported++;
                if (isRejectedOrValidated)
                {
                    NmbrRejected--;
                }
            }
            else
            {
                // With no account, or with any non-warning statement error, the entry is rejected
                // at statement level. This applies only when the link is New or already in a
                // statement-level or ignored state. A link that was Rejected, Validated or
                // Excluded falls through to the per-entry classification.
                if (account == null || parentStatementErrors.Any(err => err.Level != ImportErrorLevel.Warning))
                {
                    if (fileEntryLnk.State == FileEntryImportState.New
                        || fileEntryLnk.State == FileEntryImportState.RejectedOnStatementLevel
                        || fileEntryLnk.State == FileEntryImportState.IgnoredForAbsentAccounts
                        || fileEntryLnk.State == FileEntryImportState.IgnoredForModule)
                    {
                        fileEntryLnk.State = FileEntryImportState.RejectedOnStatementLevel;
                        // Skips the per-entry classification, so statement-level rejections never
                        // change NmbrRejected.
                        goto skipCheck1;
                    }
                }

                // An entry with no impact on balances control is Excluded rather than rejected and
                // is not counted.
                if (!hasImpactOnBC)
                {
                    fileEntryLnk.State = FileEntryImportState.Excluded;
                }
                else
                {
                    fileEntryLnk.State = FileEntryImportState.Rejected;

                    if (!isRejectedOrValidated)
                    {
                        NmbrRejected++;
                    }
                }

                skipCheck1:;
            }

            // Stamps the link with the current operation run before it is queued for
            // UpdateEntries.
            fileEntryLnk.Run = run;

            (_entriesLinks ?? (_entriesLinks = new List<TFileEntryLink>())).Add(fileEntryLnk);

            // True only for Imported. Excluded, Rejected and statement-level outcomes all return
            // false.
            return fileEntryLnk.State == FileEntryImportState.Imported;
        }

        /// <summary>
        /// Returns the cached value when present. Otherwise it loads the currency by code without
        /// eager loading and stores whatever the repository returns.
        /// </summary>
        protected Currency GetCurrencyByCode(string code)
        {
            if (_currCache.ContainsKey(code))
            {
                return _currCache[code];
            }

            var currency = IocContainer.Get<IRepository<Currency, string>>().Get(code, EagerLoadingMode.None);
            _currCache.Add(code, currency);
            return currency;
        }

        /// <summary>Imports File Entry. Returns NULL if the File Entry is already imported.</summary>
        /// <param name="id">File Entry Id</param>
        public TFileEntryLink ImportFileEntry(long id)
        {
            // Loads the entry with its extenders so that an existing link is found in the
            // Extenders map.
            var fileEntryRepo = IocContainer.Get<IRepository<TFileEntry, long>>();
            var fileEntry = fileEntryRepo.GetWithExtenders(id, EagerLoadingMode.None);
            TFileEntryLink fileEntryLnk = null;

            if (fileEntry == null)
            {
                throw new ArgumentException(typeof(TFileEntry).Name + " not found for Id " + id.ToStringInvariant());
            }

            // Opens an operation run with the import code for the imported entry type. The run is
            // ended after the try block, so it is closed on both success and failure.
            var run = OperationRegistry.NewOperation(OperationRegistry.GetOperationCodesDef(typeof(TImportedEntry)).CodeIM);
            try
            {
                // Resets counters, flags and pending links so that this single import starts from
                // zero.
                ClearHelperState();
                EntityVersioned<long> setupAccount = null;
                // setupAccount receives the underlying account even when no module extender is
                // returned (acc is null).
                var acc = GetAccountExtender(fileEntry.Entity.ParentStatement, ref setupAccount, out var errors);

                // With balances control on, a separate entry cannot be imported. This is added
                // only as a warning, so on its own it does not cause a statement-level rejection.
                if (IsBalancesControlEnabled)
                {
                    errors.Add(new ImportError() { Level = ImportErrorLevel.Warning, Description = new LocalizationHelper.CalculatedLocalizedString(typeof(SR), nameof(SR.BC_SeparateEntriesCannotBeImported)).Serialize(), PropertyName = "" });
                }

                // Both scopes are disposed after the locked work, whether it succeeds or throws.
                using (FileImportContextHelper.AddImportContext())
                {
                    using (FileImportHelper.RejectsRightsON())
                    {
                        // Runs under a lock on the account. The last lambda builds the lock
                        // description, for example "Account (Code = 'X')", and an empty code when
                        // the account is missing.
                        RedisLockManager.ExecuteLocked(() =>
                        {
                            IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
                            {
                                // Import and persistence share one transaction, so a failure in
                                // UpdateEntries or the statistics call rolls back both.
                                var res = ImportFileEntryImpl(fileEntry, acc, errors, run, out fileEntryLnk);

                                // The entry was already imported. The returned link becomes null,
                                // which GetErrorMessage reports as "already imported".
                                if (!res.HasValue)
                                {
                                    fileEntryLnk = null;
                                }
                                else
                                {
                                    // A statement-level rejection is turned into an ignored state
                                    // when the matching setting is on. No setup account gives
                                    // IgnoredForAbsentAccounts; a setup account without a module
                                    // extender gives IgnoredForModule.
                                    if (fileEntryLnk.State == FileEntryImportState.RejectedOnStatementLevel)
                                    {
                                        if (setupAccount == null && IsPostingIgnoredForAbsentAccounts) // account not created
                                        {
                                            fileEntryLnk.State = FileEntryImportState.IgnoredForAbsentAccounts;
                                        }
                                        else if (setupAccount != null && acc == null && IsPostingIgnoredForAccountsNotUsedInModule) // account not used in module
                                        {
                                            fileEntryLnk.State = FileEntryImportState.IgnoredForModule;
                                        }
                                    }

                                    // Persists this single link and, if it was imported, its
                                    // entry. The balances rules in UpdateEntries apply here too.
                                    UpdateEntries();

                                    if (acc != null)
                                    {
                                        CreateRcnEngineStatistics(acc, run);
                                    }
                                }
                            });

                            // Statistics are added outside the transaction. The extra message is
                            // set only when the entry was already imported.
                            var entryCaption = fileEntryLnk == null ? LocalizationHelper.GetEntityCaption(typeof(TFileEntry)) + " " + SR.IsAlreadyImported + "." : string.Empty;
                            AddOperationStatistics(run, entryCaption);
                        }, (IEntity)acc,
                        () => SR.Account + " (" + SR.Code + " = '" + (((acc as IEntityExtender)?.Master as AccountBaseCompany)?.Code ?? string.Empty) + "')");
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure is logged and the entry is forced to Rejected with a fatal error.
                // The exception is not rethrown.
                _log.Value.Error("ImportFileEntry failed: " + ex.Message);

                // A failure before ImportFileEntryImpl assigned a link leaves it null. A blank
                // link is created so that a result can still be returned.
                if (fileEntryLnk == null)
                {
                    fileEntryLnk = new TFileEntryLink();
                }

                // If the failure came after the entry was attached, the counters are moved back
                // from imported to rejected.
                if (fileEntryLnk.ImportedEntry != null)
                {
                    fileEntryLnk.ImportedEntry = default;
                    NmbrImported--;
                    NmbrRejected++;
                }

                fileEntryLnk.State = FileEntryImportState.Rejected;

                var rejectDescrizione = LocalizationHelper.GetEntityCaption(typeof(TFileEntry)) + " " + SR.FileStatementImportStateNotPosted + ": " + ex.Message;
                fileEntryLnk.AddError(new ImportError() { Level = ImportErrorLevel.Fatal, Description = rejectDescrizione, PropertyName = "" });

                // Only a link with a Master can be persisted. A failure while saving it or adding
                // statistics is only logged.
                try
                {
                    if (fileEntryLnk.Master != null)
                    {
                        IocContainer.Get<IRepository<TFileEntryLink, long>>().Update(fileEntryLnk);
                    }

                    AddOperationStatistics(run, rejectDescrizione);
                }
                catch (Exception ex2)
                {
                    _log.Value.Error("ImportFileEntry failed 2nd: " + ex2.Message);
                }
            }

            // Runs after both the success path and the handled-failure path.
            OperationRegistry.EndOperation(run);

            // Null means the entry was already imported. Otherwise it is the link with its final
            // state and errors.
            return fileEntryLnk;
        }

        /// <summary>Builds result message (it depends on File Entry state)</summary>
        public string GetErrorMessage(TFileEntryLink fileEntryLnk)
        {
            // The message depends on the state. Null means already imported. Rejected and ignored
            // states append each non-warning error, for example "<caption> <state caption>. Error:
            // d1 Error: d2". Imported reports success, and every other state yields an empty
            // string.
            if (fileEntryLnk == null)
            {
                return LocalizationHelper.GetEntityCaption(typeof(TFileEntry)) + " " + SR.IsAlreadyImported;
            }

            if (fileEntryLnk.State == FileEntryImportState.Rejected
                || fileEntryLnk.State == FileEntryImportState.RejectedOnStatementLevel
                || fileEntryLnk.State == FileEntryImportState.IgnoredForAbsentAccounts
                || fileEntryLnk.State == FileEntryImportState.IgnoredForModule)
            {
                return fileEntryLnk.GetErrors().Where(err => err.Level != ImportErrorLevel.Warning)
                    .Aggregate(
                        LocalizationHelper.GetEntityCaption(typeof(TFileEntry)) + " " + LocalizationHelper.GetEnumElementCaption(fileEntryLnk.State) + ".",
                        (prev, err) => prev + " " + SR.Error + ": " + err.Description);
            }

            if (fileEntryLnk.State == FileEntryImportState.Imported)
            {
                return LocalizationHelper.GetEntityCaption(typeof(TFileEntry)) + " " + SR.ImportSucceeded;
            }

            return "";
        }

        /// <summary>
        /// On when the amount continuity check is enabled or the date continuity method is anything
        /// but None.
        /// </summary>
        public bool IsBalancesControlEnabled => IsBalancesAmountsContinuityCheckEnabled
                || BalancesDatesContinuityCheckMethod != BalancesDatesContinuityCheck.None;

        /// <summary>
        /// Must run before a new batch, because PostFileEntryImpl and UpdateEntries accumulate into
        /// this state. The currency cache is kept.
        /// </summary>
        public void ClearHelperState()
        {
            _hasAlreadyImportedEntries = false;
            _isReimport = false;
            NmbrImported = 0;
            NmbrRejected = 0;

            if (_entriesLinks != null)
            {
                _entriesLinks.Clear();
                _entriesLinks = null;
            }

            if (_importedEntries != null)
            {
                _importedEntries.Clear();
                _importedEntries = null;
            }
        }

        /// <summary>
        /// Persists the pending links and their imported entries and returns an aggregate state for
        /// the statement. It also empties the pending list.
        /// </summary>
        public FileEntryImportState UpdateEntries()
        {
            // Nothing pending, for example when every entry was already imported, counts as
            // Imported.
            if (_entriesLinks == null || _entriesLinks.Count == 0)
            {
                return FileEntryImportState.Imported;
            }

            // These flags feed the balances rule and, unless recomputed after a validation
            // failure, the return value.
            var anyImported = _entriesLinks.Any(lnk => FileEntryImportState.Imported == lnk.State);
            var anyRejected = _entriesLinks.Any(lnk => FileEntryImportState.Rejected == lnk.State);

            // Under balances control the import is all-or-nothing. For example, 3 Imported and 1
            // Rejected become 3 Validated, NmbrImported drops by 3, NmbrRejected rises by 3, and
            // no entries are saved.
            if (IsBalancesControlEnabled && (anyImported && anyRejected))
            {
                foreach (var lnk in _entriesLinks)
                {
                    if (FileEntryImportState.Imported == lnk.State)
                    {
                        lnk.ImportedEntry = default;
                        lnk.State = FileEntryImportState.Validated;
                        NmbrImported--;
                        NmbrRejected++;
                    }
                }
            }
            else if (anyImported)
            {
                // All imported entries are saved in a single Update call.
                var importedEntries = _entriesLinks.Where(lnk => FileEntryImportState.Imported == lnk.State).Select(lnk => lnk.ImportedEntry).ToList();
                try
                {
                    IocContainer.Get<IRepository<TImportedEntry, long>>().Update(importedEntries);
                }
                catch (ValidationException vEx)
                {
                    // The entities named in the validation exception are moved from imported to
                    // rejected on their links. The remaining entries are then rechecked and saved
                    // again.
                    importedEntries.Clear();

                    foreach (var invEnt in vEx.InvalidEntities)
                    {
                        if (invEnt.Key != null)
                        {
                            // The link is found by comparing its imported entry with the invalid
                            // entity. If no link matches, that entity is skipped.
                            var invOblLnk = _entriesLinks.Find(l => invEnt.Key.Equals(l.ImportedEntry));
                            if (invOblLnk != null)
                            {
                                invOblLnk.State = FileEntryImportState.Rejected;
                                invOblLnk.ImportedEntry = default;
                                NmbrImported--;
                                NmbrRejected++;

                                foreach (var res in invEnt.Value)
                                {
                                    // Only results with a property name become errors on the link.
                                    if (!res.PropertyName.IsNullOrEmpty())
                                    {
                                        string descr;
                                        try
                                        {
                                            // Uses the localized validation message and falls back
                                            // to the raw message if building it throws.
                                            descr = ValidationMessageHelper.GetErrorMessage(res).Serialize();
                                        }
                                        catch
                                        {
                                            descr = res.Message;
                                        }

                                        var rejectError = new ImportError
                                        {
                                            Level = ImportErrorLevel.Warning,
                                            Description = descr,
                                            PropertyName = new LocalizationHelper.CalculatedLocalizedString()
                                                .AddPropertyCaptionParam(invEnt.Key.GetType(), res.PropertyName, true).Serialize()
                                        };
                                        invOblLnk.AddError(rejectError);
                                    }
                                }
                            }
                        }
                    }

                    // The flags are recomputed after the demotions and the same all-or-nothing
                    // rule is applied. A failure in the second Update is not caught here.
                    anyImported = _entriesLinks.Any(lnk => FileEntryImportState.Imported == lnk.State);
                    anyRejected = _entriesLinks.Any(lnk => FileEntryImportState.Rejected == lnk.State);
                    if (IsBalancesControlEnabled && (anyImported && anyRejected))
                    {
                        foreach (var lnk in _entriesLinks)
                        {
                            if (FileEntryImportState.Imported == lnk.State)
                            {
                                lnk.ImportedEntry = default;
                                lnk.State = FileEntryImportState.Validated;
                                NmbrImported--;
                                NmbrRejected++;
                            }
                        }
                    }
                    else if (anyImported)
                    {
                        importedEntries = _entriesLinks.Where(lnk => FileEntryImportState.Imported == lnk.State).Select(lnk => lnk.ImportedEntry).ToList();
                        IocContainer.Get<IRepository<TImportedEntry, long>>().Update(importedEntries);
                    }
                }
                finally
                {
                    // The local list is cleared on every path, including when the second Update
                    // throws.
                    importedEntries.Clear();
                }
            }

            // Links are saved in every case, so states and errors are written even when no entries
            // were saved.
            IocContainer.Get<IRepository<TFileEntryLink, long>>().Update(_entriesLinks);

            // True only when every pending link is Excluded.
            var anyEnt = _entriesLinks.All(lnk => lnk.State == FileEntryImportState.Excluded);

            _entriesLinks.Clear(); // no more propagation to Undo if there was Import into linkRepo

            if (anyEnt)
            {
                return FileEntryImportState.Imported;
            }

            // Any import, or an earlier skip of an already imported entry, yields Validated if
            // anything was rejected and Imported otherwise. After a balances demotion the flags
            // are not recomputed, so that case returns Validated.
            if (anyImported || _hasAlreadyImportedEntries)
            {
                return anyRejected ? FileEntryImportState.Validated : FileEntryImportState.Imported;
            }

            return FileEntryImportState.Rejected;
        }

        /// <summary>Set provided error to all Entries</summary>
        public virtual void SetEntriesError(IImportError error)
        {
            // Needs the pending links from a prior PostFileEntryImpl pass. Every link, including
            // an Excluded one, becomes Rejected with the given error, and any link holding an
            // entry moves from the imported count to the rejected count.
            foreach (var lnk in _entriesLinks)
            {
                if (lnk.ImportedEntry != null)
                {
                    lnk.ImportedEntry = default;
                    NmbrImported--;
                    NmbrRejected++;
                }

                lnk.State = FileEntryImportState.Rejected;
                lnk.AddError(error);
            }

            IocContainer.Get<IRepository<TFileEntryLink, long>>().Update(_entriesLinks);
        }

        /// <summary>
        /// Evicts both the imported entries and the entry links from the session's first-level
        /// cache.
        /// </summary>
        public virtual void EvictEntries()
        {
            var ssh = IocContainer.Get<ISessionHelper>();
            ssh.Evict1stLevelCacheByType<TImportedEntry>();
            ssh.Evict1stLevelCacheByType<TFileEntryLink>();
        }

        /// <summary>
        /// The statement link is looked up by the statement's Id. An Imported link, or one whose
        /// balance control was overridden, is returned unchanged, without its errors or account
        /// being reset.
        /// </summary>
        public IFileStatementLink GetInitializedStatementLink(TFileStatement fileStatement, object account, IList<IImportError> statementErrors)
        {
            if (fileStatement == null)
            {
                throw new ArgumentNullException(nameof(fileStatement));
            }

            var fileStatementLnk = IocContainer.Get<IRepository<TFileStatementLink, long>>().Get(fileStatement.Id, EagerLoadingMode.None);

            if (fileStatementLnk == null)
            {
                fileStatementLnk = new TFileStatementLink
                {
                    Master = fileStatement,
                    State = FileStatementImportState.New
                };
            }
            else if (fileStatementLnk.State == FileStatementImportState.ImportedBalanceControlOverridden
                || fileStatementLnk.State == FileStatementImportState.Imported)
            {
                return fileStatementLnk;
            }

            // Stores 0 when the account is null or is not an EntityVersioned<long>.
            fileStatementLnk.AccountRef = (account as EntityVersioned<long>)?.Id ?? 0;

            fileStatementLnk.ClearErrors();

            var errorExist = false;
            if (statementErrors != null && statementErrors.Count != 0)
            {
                foreach (var err in statementErrors)
                {
                    fileStatementLnk.AddError(err);
                    errorExist |= (err.Level != ImportErrorLevel.Warning);
                }
            }

            // Any non-warning error rejects the statement at statement level. Warnings alone still
            // give Validated.
            fileStatementLnk.State = errorExist ? FileStatementImportState.RejectedOnStatementLevel : FileStatementImportState.Validated;

            return fileStatementLnk;
        }

        public void UpdateStatementLink(IFileStatementLink statementLink)
        {
            IocContainer.Get<IRepository<TFileStatementLink, long>>().Update((TFileStatementLink)statementLink);
        }

        /// <summary>
        /// The base implementation always passes. Subclasses can override it to apply balances
        /// checks.
        /// </summary>
        public virtual bool CheckBalancesControl(TFileStatement fileStatement, IFileStatementLink statementLink,
                IReadOnlyList<EntityWithExtenders<TFileEntry, long>> statementEntries, bool overrideBalancesControl)
        {
            return true;
        }

        public IFileStatementLink GetStatementLink(long fileStatementId)
        {
            return IocContainer.Get<IRepository<TFileStatementLink, long>>().Get(fileStatementId, EagerLoadingMode.None);
        }

        public void DeleteStatementLink(IFileStatementLink statementLink)
        {
            IocContainer.Get<IRepository<TFileStatementLink, long>>().Delete((TFileStatementLink)statementLink);
        }

        /// <summary>
        /// Loads the statement's entry links by joining on Id, because a link shares its Id with
        /// its entry. It then collects the entries they created and makes the counters negative for
        /// the undo statistics.
        /// </summary>
        public void PrepareStatementEntriesForUndoPosting(long fileStatementId, out IEntityExtender accountExtender)
        {
            accountExtender = null;

            var sw = new Stopwatch();
            if (FileImportHelper.Log.IsDebugEnabled) sw.Start();

            var entryRepo = IocContainer.Get<IRepository<TFileEntry, long>>();
            var lnkRepo = IocContainer.Get<IRepository<TFileEntryLink, long>>();

            _entriesLinks = entryRepo.Queryable.Where(ent => ent.ParentStatement.Id == fileStatementId)
                    .Join(lnkRepo.Queryable, ent => ent.Id, lnk => lnk.Id, (_, l) => l).ToList();

            FileImportHelper.Log.DebugFormatWatched(sw, "Statement (ID:'{0}') entries posting undo to {1}, query links",
                    fileStatementId.ToStringInvariant(), ModuleID.ToStringEnum());

            // An empty list keeps UndoPostingStatementEntries from reaching null, and it returns
            // early.
            if (_entriesLinks.Count == 0)
            {
                _importedEntries = new List<EntityWithExtenders<TImportedEntry, long>>();
                return;
            }

            if (FileImportHelper.Log.IsDebugEnabled) sw.Restart();

            _importedEntries = _entriesLinks.Where(lnk => lnk.ImportedEntry != null)
                    .Select(lnk => new EntityWithExtenders<TImportedEntry, long>() { Entity = lnk.ImportedEntry }).ToList();

            // For example, 5 links of which 3 hold entries give NmbrImported = -3 and NmbrRejected
            // = -2.
            NmbrImported = -_importedEntries.Count;
            NmbrRejected = -(_entriesLinks.Count - _importedEntries.Count);
            FileImportHelper.Log.DebugFormatWatched(sw, "Statement (Guid:'{0}') entries posting undo to {1}, get imported entries",
                    fileStatementId.ToStringInvariant(), ModuleID.ToStringEnum());

            if (_importedEntries.Count != 0)
                accountExtender = GetAccountExtender(_importedEntries[0].Entity); // it would be used for RecEngine re-launch in case of error only - it is no matter which entry use for load RePost account
        }

        /// <summary>
        /// Deletes the links first, then unreconciles and deletes the imported entries gathered by
        /// PrepareStatementEntriesForUndoPosting.
        /// </summary>
        public void UndoPostingStatementEntries(long fileStatementId)
        {
            var sw = new Stopwatch();
            if (FileImportHelper.Log.IsDebugEnabled) sw.Start();

            IocContainer.Get<IRepository<TFileEntryLink, long>>().Delete(_entriesLinks);
            _entriesLinks.Clear(); // no more propagation to Undo if failed to Delete
            FileImportHelper.Log.DebugFormatWatched(sw, "Statement (ID:'{0}') entries posting undo to {1}, delete links",
                    fileStatementId.ToStringInvariant(), ModuleID.ToStringEnum());

            // With no imported entries, only the link deletion happens.
            if (_importedEntries.Count == 0)
            {
                return;
            }

            // Unreconcile
            using (IocContainer.Get<IOprnContext>().AddContext(ReconciliationContext.UnRec))
            {
                if (FileImportHelper.Log.IsDebugEnabled) sw.Restart();

                foreach (var entry in _importedEntries)
                {
                    UnreconcileEntry(entry.Entity);
                }

                FileImportHelper.Log.DebugFormatWatched(sw, "Statement (ID:'{0}') entries posting undo to {1}, unreconcile entries",
                        fileStatementId.ToStringInvariant(), ModuleID.ToStringEnum());

                if (FileImportHelper.Log.IsDebugEnabled) sw.Restart();
                // Delete imported entries
                IocContainer.Get<IRepository<TImportedEntry, long>>().Delete(_importedEntries);
                // Clearing the list empties the data that was undone.
                _importedEntries.Clear(); // to prevent from second index re-creation
                FileImportHelper.Log.DebugFormatWatched(sw, "Statement (ID:'{0}') entries posting undo to {1}, delete imported entries",
                        fileStatementId.ToStringInvariant(), ModuleID.ToStringEnum());
            }
        }

        /// <summary>
        /// Explicit interface version that returns the same link typed as object.
        /// </summary>
        object IFileEntryImportHelper.GetStatementLink(long fileStatementId)
        {
            return GetStatementLink(fileStatementId);
        }

        /// <summary>
        /// Picks the undo code, the reposting code when a reused link was processed, or the import
        /// code. It builds "&lt;entity caption&gt; &lt;operation caption&gt;: &lt;Imported&gt; 2,
        /// &lt;Rejected&gt; 1. &lt;addMsg&gt;", and the trailing space is trimmed when there is no
        /// addMsg.
        /// </summary>
        public void AddOperationStatistics(OperationRegistry run, string addMsg = null, bool isUndo = false)
        {
            if (run == null)
            {
                throw new ArgumentNullException(nameof(run));
            }

            // Dumping stat
            var code = isUndo
                    ? OperationStatistics.OperationCodeEnum.UndoPostingMTX
                    : _isReimport
                        ? OperationStatistics.OperationCodeEnum.RepostingMTX
                        : OperationStatistics.OperationCodeEnum.ImportingMTX;

            var optCode = LocalizationHelper.GetEntityCaption(ImportedEntryType);

            var stat = new OperationStatistics
            {
                OperationCode = code.ToStringEnum(),
                EntityCode = optCode,
                Result = (optCode + " "
                        + LocalizationHelper.GetEnumElementCaption(code) + ": "
                        + MiroLin.Tech.BL.SR.Imported + " " + NmbrImported.ToStringInvariant() + ", "
                        + MiroLin.Tech.BL.SR.Rejected + " " + NmbrRejected.ToStringInvariant() + ". " + (addMsg ?? string.Empty))
                    .TrimEnd()
            };

            run.OperationStatistics.Add(stat);
        }

        /// <summary>
        /// Counts the statement's entry links through the same Id join as the undo preparation.
        /// </summary>
        public int GetStatementEntriesLinksCount(long fileStatementId)
        {
            var entryRepo = IocContainer.Get<IRepository<TFileEntry, long>>();
            var lnkRepo = IocContainer.Get<IRepository<TFileEntryLink, long>>();

            return entryRepo.Queryable.Where(ent => ent.ParentStatement.Id == fileStatementId)
                    .Join(lnkRepo.Queryable, ent => ent.Id, lnk => lnk.Id, (_, l) => l).Count();
        }

        /// <summary>
        /// Null when the imported entry type is not registered in ClassesByIdRegistry.
        /// </summary>
        public string ImportedEntryPath => ClassesByIdRegistry.IdByType.TryGetValue(ImportedEntryType, out var id) ? id.Item2 : null;
        /// <summary>
        /// Both properties build the path of State from an expression, so the path follows the
        /// property if it is renamed.
        /// </summary>
        public string StatementLink2StatePath { get { Expression<Func<TFileStatementLink, object>> ex = t => t.State; return new PropertyPathInfo(ex).ToString(); } }
        public string EntryLink2StatePath { get { Expression<Func<TFileEntryLink, object>> ex = t => t.State; return new PropertyPathInfo(ex).ToString(); } }

        /// <summary>
        /// Counts the statements of a file rejected at either statement or entry level.
        /// </summary>
        public long GetRejectedStatementsCountByFile(long parentFileId)
        {
            return IocContainer.Get<IRepository<TFileStatementLink, long>>().Queryable.Where(e => (e.State == FileStatementImportState.RejectedOnStatementLevel
                                                                                                   || e.State == FileStatementImportState.RejectedOnEntryLevel)
                                                                                                  && e.Master.ParentFile.Id == parentFileId).Count();
        }

        /// <summary>
        /// Counts the statements of a file ignored because the account is absent or not used in the
        /// module.
        /// </summary>
        public long GetIgnoredStatementsCountByFile(long parentFileId)
        {
            return IocContainer.Get<IRepository<TFileStatementLink, long>>().Queryable.Where(e => (e.State == FileStatementImportState.IgnoredForAbsentAccounts
                                                                                                   || e.State == FileStatementImportState.IgnoredForModule)
                                                                                                  && e.Master.ParentFile.Id == parentFileId).Count();
        }

        /// <summary>
        /// Validated entries, including those demoted by balances control, are counted as rejected.
        /// </summary>
        public long GetRejectedEntriesCountByFile(long parentFileId)
        {
            return IocContainer.Get<IRepository<TFileEntryLink, long>>().Queryable.Where(e => (e.State == FileEntryImportState.Rejected
                                                                                               || e.State == FileEntryImportState.Validated)
                                                                                              && e.Master.ParentStatement.ParentFile.Id == parentFileId).Count();
        }

        /// <summary>
        /// Counts the links of a file that still hold an imported entry, whatever their state.
        /// </summary>
        public long GetImportedEntriesCountByFile(long parentFileId)
        {
            return IocContainer.Get<IRepository<TFileEntryLink, long>>().Queryable.Where(e => e.ImportedEntry != null && e.Master.ParentStatement.ParentFile.Id == parentFileId).Count();
        }
        #endregion
    }
}

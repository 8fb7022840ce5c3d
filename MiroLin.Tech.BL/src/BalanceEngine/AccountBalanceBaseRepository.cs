/*
 * Computes account balances on request by summing signed movements read from the records: the
 * account's balance records and its statements flagged for the balance by transaction or value
 * date, with the reconciled amounts summed apart. All date queries go through ComputeBalance and
 * Movements, so each call reloads the account's records. Edits of statements and balance records
 * write watermarks (account, day) instead; these are deduplicated per thread until
 * AggregateBalancesByWaterMark or a rollback clears them. Derived repositories supply the
 * statuses, the watermark filling, the filter for dates before an initial balance and the balance
 * flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.Envers;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Settings;

namespace MiroLin.Tech.BL.BalanceEngine
{
    /// <summary>
    /// The balance engine of one kind of statement: balances of an account at a date are its initial balance, the
    /// correction records up to that date and the statements flagged for the balance up to that date (credit +, debit -);
    /// the reconciled part counts reconciled statements only. Each change of a statement or balance record leaves a
    /// watermark (account, date) for the aggregation job.
    /// </summary>
    public abstract class AccountBalanceBaseRepository<TBal, TAccExtender, TAcc, TBalWM, TBalImp, TSt, TStId, TOrigin, TStatusEnum, TBalType,
        TSettingLessDates, TSettingCreatedBefore>
        : RepositoryExtended<TBal, long>, IAccountBalanceBaseRepository<TBal, TAccExtender, TSt, TStId, TStatusEnum, TBalType>
        where TBal : AccountBalanceBase<TAccExtender>, new()
        where TAccExtender : EntityExtender<TAcc, long>
        where TAcc : class, IEntity<long>
        where TBalWM : BalanceWatermark<TAccExtender>, new()
        where TBalImp : BalanceImpactBase<TAccExtender, TOrigin, TStatusEnum, TBalType>, new()
        where TSt : EntityVersioned<TStId>, IRcnStatement, IModificationTimeStampsAndUser, IAccountStatement<TAccExtender, TAcc, long>
        where TStId : IEquatable<TStId>
        where TOrigin : IOrigin
        where TStatusEnum : struct, Enum
        where TBalType : struct, Enum
        where TSettingLessDates : BaseSetting<bool>, new()
        where TSettingCreatedBefore : BaseSetting<bool>, new()
    {
        /// <summary>A query function by account id.</summary>
        protected sealed class AccQuery
        {
            /// <summary>
            /// Wraps a query by account id; F runs it anew on each call, so nothing is kept between
            /// calls.
            /// </summary>
            private readonly Func<long, IEnumerable<TBal>> _f;
            public AccQuery(Func<long, IEnumerable<TBal>> f) { _f = f; }
            public IEnumerable<TBal> F(long accId) => _f(accId);
        }

        /// <summary>Balance-record properties whose original values also get a watermark when changed.</summary>
        protected static readonly ICollection<string> _propsGetImpactFromOriginalBalanceRecord = new List<string> { "Acc" };
        /// <summary>Statement properties whose original values also get a watermark when changed.</summary>
        protected static string[] _propsGetImpactFromOriginalStatement = new string[0];

        /// <summary>The initial-balance records of an account.</summary>
        protected static readonly AccQuery _getInitialBalRec = new AccQuery(accId =>
            IocContainer.Get<IRepository<TBal, long>>().Queryable.Where(b => b.Acc.Id == accId && b.BalTp == BalRecordType.Initial).ToList());

        /// <summary>
        /// Per-thread set of (account id, day) pairs already written as watermarks; each thread
        /// starts with null, which AddWatermark replaces with a new set on first use.
        /// </summary>
        [ThreadStatic] private static HashSet<(long, DateTime)> _wmCache;
        /// <summary>
        /// Shared by all threads, unlike the set above; while it is true, every watermark is
        /// written with no duplicate check.
        /// </summary>
        private static volatile bool _wmCacheDisabled;

        /// <summary>
        /// Clears only the calling thread's set, because the field is thread-static; other threads
        /// keep theirs.
        /// </summary>
        public static void DisableWatermarkCache() { _wmCacheDisabled = true; _wmCache = null; }
        public static void EnableWatermarkCache() { _wmCacheDisabled = false; }
        /// <summary>
        /// Drops the set after a rollback, so later edits write again the watermarks whose writes
        /// were rolled back instead of treating them as done.
        /// </summary>
        public static void ClearWatermarkCacheOnRollback(IReadOnlyDictionary<Type, IReadOnlyCollection<ChangedEntityDescr>> changed) { _wmCache = null; }

        #region Hooks of the derived repositories
        /// <summary>
        /// GetBalancesForPeriod compares the requested statuses with this one to decide on a
        /// reconciled-only balance.
        /// </summary>
        protected abstract TStatusEnum ReconciledStatus { get; }
        protected abstract TStatusEnum NotReconciledStatus { get; }
        public abstract bool IsValueDateBalanceSupported { get; }
        public abstract DateTime? GetInitialBalanceDate(long accId, bool byValueDate = false);
        public abstract DateTime? GetInitialBalanceCreationDate(long accId, bool byValueDate = false);
        public abstract bool IsInitialBalanceCreated(long? accId, bool? byValueDate = false);
        /// <summary>
        /// Fills the watermark's account and date from a balance record, from its original values
        /// when isOriginal is set; Movements also uses it just to read a record's date.
        /// </summary>
        protected abstract void SetWaterMarkData(TBalWM wm, TBal balance, bool isOriginal, (string, object)[] originalProps);
        protected abstract void SetWaterMarkData(TBalWM wm, TSt stmt, bool isOriginal, params (string, object)[] originalProps);
        protected abstract TBalType GetTypeForBalance(bool byTransDate);
        protected abstract string GetStatusSourceFromStatementSQLExpr();
        protected virtual string GetStatusFromStatementSQLExpr(DateTime dateTo, string dateDimCol) => "BG.ResTp";
        protected abstract string GetStatementForInitialCorrectionTypeSLExpr(TBalType balTp);
        /// <summary>
        /// Column names and flags for a balance type; here only the date column is read, to choose
        /// between transaction date and value date.
        /// </summary>
        protected abstract void GetMetadataByBalType(TBalType balTp, out string dateDimCol, out string typeDimCol, out bool isTypeDimNullable,
            out string dateDimNullCol, out string balanceFlagCol);
        /// <summary>The statements of the query dated before the initial balance.</summary>
        protected abstract IQueryable<TSt> AddFilterByDateLessThenIBDate(IQueryable<TSt> qr, TBal balance, (string, object)[] originalProps, BalFlagMode byDate);
        /// <summary>
        /// Sets a statement's balance flag for transaction date, value date or both, as the mode
        /// says.
        /// </summary>
        protected abstract void SetBalFlag(TSt stmt, bool value, BalFlagMode mode);
        #endregion

        /// <summary>
        /// No-op by default; SaveOrUpdateImpl calls it on every balance record save, just before
        /// the record itself is saved.
        /// </summary>
        public virtual void ResetInitialBalancesCache() { }

        #region Balances
        /// <summary>
        /// Duplicate ids are computed once, and each result is computed fresh from the records.
        /// </summary>
        public IReadOnlyCollection<BalanceResult> GetBalancesByDate(IEnumerable<long> accIds, DateTime dt, bool byTransDate, bool useCache = true) =>
            accIds.Distinct().Select(id => ComputeBalance(id, dt, byTransDate)).ToList();

        /// <summary>The ids come as a list of quoted literals ('1','2').</summary>
        public IReadOnlyCollection<BalanceResult> GetBalancesByDate(string accIdListSQL, DateTime dt, bool byTransDate, bool useCache = true) =>
            GetBalancesByDate((accIdListSQL ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => long.Parse(s.Trim().Trim('\''))), dt, byTransDate, useCache);

        /// <summary>
        /// DateTime.MaxValue takes in every movement, whatever its date.
        /// </summary>
        public BalanceResult GetLastBalance(long accId, bool byTransDate) => ComputeBalance(accId, DateTime.MaxValue, byTransDate);
        public IReadOnlyCollection<BalanceResult> GetLastBalances(IEnumerable<long> accIds, bool byTransDate) => GetBalancesByDate(accIds, DateTime.MaxValue, byTransDate);
        /// <summary>
        /// Today is midnight, but movement dates are also cut to the day, so today's movements are
        /// included.
        /// </summary>
        public BalanceResult GetTodayBalance(long accId, bool byTransDate) => ComputeBalance(accId, DateTime.Today, byTransDate);
        public IReadOnlyCollection<BalanceResult> GetTodayBalances(IEnumerable<long> accIds, bool byTransDate) => GetBalancesByDate(accIds, DateTime.Today, byTransDate);

        public IReadOnlyDictionary<long, IDictionary<DateTime, BalanceResult1>> GetBalancesForPeriod(TBalType balTp, IEnumerable<long> accIds, DateTime fromDate,
            DateTime toDate, IReadOnlyCollection<TStatusEnum> statuses = null, bool fillNoImpactDates = false)
        {
            GetMetadataByBalType(balTp, out var dateDimCol, out _, out _, out _, out _);
            // Any date column other than VALUEDATE, compared without case, means balances by
            // transaction date.
            var byTrn = !string.Equals(dateDimCol, "VALUEDATE", StringComparison.OrdinalIgnoreCase);
            // Reconciled-only amounts are used only when statuses is exactly the reconciled
            // status; null or any other list gives the full balance.
            var onlyRec = statuses != null && statuses.Count == 1 && statuses.Contains(ReconciledStatus);
            var res = new Dictionary<long, IDictionary<DateTime, BalanceResult1>>();
            foreach (var accId in accIds.Distinct())
            {
                var days = new SortedDictionary<DateTime, BalanceResult1>();
                // Starts from the balance at the end of the day before fromDate, so the first day
                // adds only its own movements.
                var start = ComputeBalance(accId, fromDate.Date.AddDays(-1), byTrn);
                var bal = onlyRec ? start.ReconciledBalance : start.CurrentBalance;
                var moves = Movements(accId, byTrn).Where(m => m.Date >= fromDate.Date && m.Date <= toDate && (!onlyRec || m.Reconciled))
                    .GroupBy(m => m.Date).ToDictionary(g => g.Key, g => g.Sum(m => m.Amount));
                // Walks every day but records one only when it has movements, when
                // fillNoImpactDates is set, or when it is the first day. Example: with a start of
                // 100 and +20 on day 2 of a three-day range, the result is day 1: 100 and day 2:
                // 120; day 3 appears as 120 only with fillNoImpactDates.
                for (var d = fromDate.Date; d <= toDate.Date; d = d.AddDays(1))
                {
                    // m is 0 on a day without movements, so the balance carries over unchanged.
                    var has = moves.TryGetValue(d, out var m);
                    bal += m;
                    if (has || fillNoImpactDates || d == fromDate.Date) days[d] = new BalanceResult1 { AccId = accId, Date = d, Balance = bal };
                }
                res[accId] = days;
            }
            return res;
        }

        private struct Movement { public DateTime Date; public decimal Amount; public bool Reconciled; }

        /// <summary>Initial, correction and statement movements of an account, signed, by the chosen date.</summary>
        private List<Movement> Movements(long accId, bool byTransDate)
        {
            var res = new List<Movement>();
            // One watermark object is reused only to read each balance record's date through
            // SetWaterMarkData; it is never saved.
            var wm = new TBalWM();
            foreach (var b in Queryable.Where(b => b.Acc.Id == accId).ToList())
            {
                SetWaterMarkData(wm, b, false, null);
                // Debits count as negative; balance records always count toward the reconciled
                // balance.
                res.Add(new Movement { Date = wm.Date.Date, Amount = (b.IsDebitI ? -1 : 1) * b.AmountI, Reconciled = true });
            }
            var sts = IocContainer.Get<IRepository<TSt, TStId>>().Queryable.Where(s => s.Account.Id == accId);
            // Only statements flagged for the balance by the chosen date take part.
            sts = byTransDate ? sts.Where(s => s.UseInBalanceTrn) : sts.Where(s => s.UseInBalanceVal);
            // A statement counts as reconciled only when its state is Reconciled.
            foreach (var s in sts.ToList())
                res.Add(new Movement { Date = (byTransDate ? s.TrnDate : s.ValueDate).Date, Amount = (s.IsDebit ? -1 : 1) * s.Amount, Reconciled = s.RecState == ReconciledEntityState.Reconciled });
            return res;
        }

        protected virtual BalanceResult ComputeBalance(long accId, DateTime dt, bool byTransDate)
        {
            // Loads all of the account's movements and keeps those dated up to dt. Example: an
            // initial 100, a reconciled debit of 30 and an unreconciled credit of 50 give a
            // current balance of 120, a reconciled balance of 70 and a non-reconciled balance of
            // 50.
            var moves = Movements(accId, byTransDate).Where(m => m.Date <= dt).ToList();
            var cur = moves.Sum(m => m.Amount);
            var rec = moves.Where(m => m.Reconciled).Sum(m => m.Amount);
            // Inited asks about the value-date initial balance whenever the balance is not by
            // transaction date.
            return new BalanceResult
            {
                AccId = accId, Date = dt, Inited = IsInitialBalanceCreated(accId, !byTransDate),
                CurrentBalance = cur, ReconciledBalance = rec, NonReconciledBalance = cur - rec
            };
        }
        #endregion

        #region Impacts and watermarks
        public virtual void DoImpactOnStatementEdit(TSt stmt, bool forDelete)
        {
            // A null statement throws before any watermark is written.
            if (stmt == null) throw new ArgumentNullException(nameof(stmt));
            // The first watermark marks the statement's current account and date.
            AddWatermark(wm => SetWaterMarkData(wm, stmt, false));
            // Transient statements have no stored values to compare; the branch also runs only
            // when a derived class fills the property list, which is empty by default.
            if (!Ses.IsEntityTransient(stmt) && _propsGetImpactFromOriginalStatement.Length != 0)
            {
                var orig = _propsGetImpactFromOriginalStatement.Select(p => (p, GetOriginalEntityProperty<TSt>(stmt, p, DirtyAnalysisMode.CmpSimple))).ToArray();
                // The watermark at the original location is written only when each original value
                // came back non-null.
                if (orig.All(o => o.Item2 != null))
                    AddWatermark(wm => SetWaterMarkData(wm, stmt, true, orig));
            }
        }

        public virtual void DoImpactOnReconcile(TSt stmt)
        {
            if (stmt == null) throw new ArgumentNullException(nameof(stmt));
            AddWatermark(wm => SetWaterMarkData(wm, stmt, false));
        }

        /// <summary>
        /// Builds a watermark with fill and writes it, unless it has no account or, with the cache
        /// on, the same account and day was already written on this thread. Because keys use the
        /// day, two edits on the same day of an account write only once.
        /// </summary>
        private void AddWatermark(Action<TBalWM> fill)
        {
            var wm = new TBalWM();
            fill(wm);
            if (wm.Acc == null) return;
            if (!_wmCacheDisabled)
            {
                var key = (wm.Acc.Id, wm.Date.Date);
                if (!(_wmCache ?? (_wmCache = new HashSet<(long, DateTime)>())).Add(key)) return;
            }
            IocContainer.Get<IRepository<TBalWM, long>>().Update(wm);
        }

        /// <summary>
        /// Takes the pending watermarks: balances are computed from the records on request, so the watermarks are
        /// consumed and the per-transaction cache is reset.
        /// </summary>
        public virtual void AggregateBalancesByWaterMark()
        {
            var repo = IocContainer.Get<IRepository<TBalWM, long>>();
            var wms = repo.Queryable.ToList();
            // Deletes all the watermarks read, skipping the call when there are none.
            if (wms.Count != 0) repo.Delete(wms);
            // Resets this thread's set so that later edits write watermarks again.
            _wmCache = null;
        }

        /// <summary>Brings the impacts up to date before the cube reads them.</summary>
        public virtual void PrepareImapactsForCube(TBalType balTp, IEnumerable<long> accid, DateTime d1, DateTime d2, bool isNotAccIds = false,
            IEnumerable<TStatusEnum> statusesForPeriod = null) => AggregateBalancesByWaterMark();

        /// <summary>
        /// Same as PrepareImapactsForCube: it only consumes the pending watermarks.
        /// </summary>
        public virtual void PrepareImapactsForCube2(TBalType balTp, IEnumerable<long> accid, DateTime d1, DateTime d2, bool isNotAccIds = false,
            IEnumerable<TStatusEnum> statusesForPeriod = null) => AggregateBalancesByWaterMark();
        #endregion

        /// <summary>
        /// Saving a balance record leaves watermarks at its new (and former) account and date; an initial balance sets the
        /// balance flags of the statements dated before it by the "entries with earlier dates used" setting.
        /// </summary>
        protected override TBal SaveOrUpdateImpl(TBal entity)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));
            // The watermark for the record's current account and date is written before the stored
            // values are compared.
            AddWatermark(wm => SetWaterMarkData(wm, entity, false, null));
            if (!Ses.IsEntityTransient(entity))
            {
                // Only Acc is compared, so moving a record to another account also marks the
                // account it came from.
                var orig = _propsGetImpactFromOriginalBalanceRecord.Select(p => (p, GetOriginalEntityProperty<TBal>(entity, p, DirtyAnalysisMode.CmpSimple))).ToArray();
                if (orig.All(o => o.Item2 != null))
                    AddWatermark(wm => SetWaterMarkData(wm, entity, true, orig));
            }
            // Only initial balances that have an account change the statements.
            if (entity.BalTp == BalRecordType.Initial && entity.Acc != null)
            {
                // Each statement dated before the initial balance gets the setting's value as its
                // flag for both dates and is updated one at a time.
                var use = new TSettingLessDates().Value;
                var stRepo = IocContainer.Get<IRepository<TSt, TStId>>();
                var accId = entity.Acc.Id;
                foreach (var st in AddFilterByDateLessThenIBDate(stRepo.Queryable.Where(s => s.Account.Id == accId), entity, null, BalFlagMode.Both).ToList())
                {
                    SetBalFlag(st, use, BalFlagMode.Both);
                    stRepo.Update(st);
                }
            }
            // The cache reset and the flag updates both come before the base save of the record
            // itself.
            ResetInitialBalancesCache();
            return base.SaveOrUpdateImpl(entity);
        }
    }
}

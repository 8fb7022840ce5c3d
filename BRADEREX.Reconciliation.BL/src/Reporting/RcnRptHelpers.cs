/*
 * Query and sorting helpers for reconciliation reports. The static helper pulls bank and GL
 * statements still open as of a cut-off date, either as one list for a single account or as lists
 * keyed by account id for many accounts. It also reads actual and theoretical balances through
 * repositories resolved from IocContainer on each call. The sorting helper orders report rows by a
 * set of user criteria, makes any subtotal field the leading key, and parses the date columns,
 * which are held as text, with the user's culture.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Reporting.Filters;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Reporting
{
    public static class RcnReportsHelper
    {
        /// <summary>
        /// Returns a new DateTime equal to the lower bound of the SQL Server datetime type, for
        /// queries that need the earliest date such a column can hold.
        /// </summary>
        public static DateTime MinSqlDate()
        {
            return new DateTime(1753, 1, 1);
        }

        /// <summary>
        /// method allows to only those documents which needs to have an <see cref="BRADEREX.GeneralSetup.BL.GlType"/>
        /// </summary>
        /// <param name="repGlStm">The rep GL STM.</param>
        /// <param name="acc2Rec">The acc2 rec.</param>
        /// <param name="maxDate">The max date.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">repGlStm</exception>
        public static IList<GlStatement> _OldGetGlStatementList(IRepository<GlStatement, long> repGlStm,
                                                            Account2Rec acc2Rec, DateTime maxDate)
        {
            if (repGlStm == null)
                throw new ArgumentNullException("repGlStm");
            
            // Keeps statements of the account dated on or before maxDate that have no results, no
            // reconciliation-type result, or at least one reconciliation dated after maxDate; so a
            // statement reconciled on day 5 and again on day 20 stays in for maxDate day 10. GL
            // statements are matched to the record through st.Account.Account.Id.
            return repGlStm.Queryable.Where(st => st.Account.Account.Id == acc2Rec.Id 
                                                            && st.TrnDate.CompareTo(maxDate) <= 0
                        && (st.Results.Count == 0 
                            || !st.Results.Any(res => res.Result.ResTp == RcnType.Reconciliation 
                                                        || res.Result.ResTp == RcnType.Reconciliation) 
                            || st.Results.Any(res => (res.Result.ResTp == RcnType.Reconciliation
                                                        || res.Result.ResTp == RcnType.Reconciliation)
                                                        && res.Result.ReconciliationDate.CompareTo(maxDate) > 0)))
                                .Fetch(stm => stm.Results)
                                .Fetch(stm => stm.GlTp)
                                .ToList();
        }

        /// <summary>
        /// method allows to only those documents which needs to have an <see cref="GeneralSetup.BL.BnkStatementType"/>
        /// </summary>
        /// <param name="repBnkStm">The rep BNK STM.</param>
        /// <param name="acc2Rec">The acc2 rec.</param>
        /// <param name="maxDate">The max date.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">repBnkStm</exception>

        public static IList<BnkStatement> _OldGetBnkStatementList(IRepository<BnkStatement, long> repBnkStm,
                                                           Account2Rec acc2Rec, DateTime maxDate)
        {
            if (repBnkStm == null)
                throw new ArgumentNullException("repBnkStm");

            // Same filter as the old GL variant, matched on st.Account.Id, with rows ordered by
            // transaction date and no Fetch calls.
            return repBnkStm.Queryable.Where(st => st.Account.Id == acc2Rec.Id
                                                        && st.TrnDate.CompareTo(maxDate) <= 0
                        && (st.Results.Count == 0 
                            || !st.Results.Any((res => res.Result.ResTp == RcnType.Reconciliation
                                                        || res.Result.ResTp == RcnType.Reconciliation))
                            || st.Results.Any(res => (res.Result.ResTp == RcnType.Reconciliation
                                                    || res.Result.ResTp == RcnType.Reconciliation)
                                                    && res.Result.ReconciliationDate.CompareTo(maxDate) > 0)))
                                            .OrderBy(stmt => stmt.TrnDate)
                            .ToList();
        }

        public static IList<BnkStatement> GetBnkStatementList(IRepository<BnkStatement, long> repBnkStm,
                                                               Account2Rec acc2Rec, DateTime maxDate)
        {
            if (repBnkStm == null)
                throw new ArgumentNullException("repBnkStm");

            // Drops a statement as soon as any reconciliation result is dated on or before
            // maxDate: one reconciled on day 5 and day 20 is excluded for maxDate day 10, one
            // reconciled only on day 20 is kept. Statements with no results always pass this test.
            return repBnkStm.Queryable.Where(st => st.Account.Id == acc2Rec.Id
                                                    && st.TrnDate.CompareTo(maxDate) <= 0
                        && !st.Results.Any(res => (res.Result.ResTp == RcnType.Reconciliation
                                                    || res.Result.ResTp == RcnType.Reconciliation)
                                                    && res.Result.ReconciliationDate.CompareTo(maxDate) <= 0))
                            .OrderBy(stmt => stmt.TrnDate)
                            .ToList();
        }

        public static Dictionary<long,List<BnkStatement>> GetBnkStatementList(IRepository<BnkStatement, long> repBnkStm, IEnumerable<long> acc2recIds, DateTime maxDate)
        {
            if (repBnkStm == null)
                throw new ArgumentNullException("repBnkStm");

            // Same open-at-maxDate filter as the single-account overload, applied to every id in
            // acc2recIds; the Fetch calls below ask the query to bring Results and the statement
            // type along with each row.
            return repBnkStm.Queryable.Where(st => acc2recIds.Contains(st.Account.Id)  
                                                        && st.TrnDate.CompareTo(maxDate) <= 0
                            && !st.Results.Any(res => (res.Result.ResTp == RcnType.Reconciliation
                                                     || res.Result.ResTp == RcnType.Reconciliation) 
                                                     && res.Result.ReconciliationDate.CompareTo(maxDate) <= 0))
                                    .FetchMany(stm => stm.Results)
                                    .Fetch(st => st.StatementTp)
                                    .OrderBy(stmt => stmt.TrnDate)
                                    .AsEnumerable()
                                    .GroupBy(st => st.Account.Id)
                                    .ToDictionary(gr => gr.Key,gr => gr.ToList());
        }

        public static Dictionary<long, List<GlStatement>> GetGlStatementList(IRepository<GlStatement, long> repGlStm,
                                                          IEnumerable<long> acc2recIds, DateTime maxDate)
        {
            if (repGlStm == null)
                throw new ArgumentNullException("repGlStm");

            // Filtering matches acc2recIds against st.Account.Account.Id, while the grouping below
            // uses st.Account.Id, so the dictionary keys are the ids of each statement's direct
            // Account.
            return repGlStm.Queryable.Where(st => acc2recIds
                            .Contains(st.Account.Account.Id)
                                                        && st.TrnDate.CompareTo(maxDate) <= 0
                         && !st.Results.Any(res => (res.Result.ResTp == RcnType.Reconciliation
                                                    || res.Result.ResTp == RcnType.Reconciliation) 
                                                    && res.Result.ReconciliationDate.CompareTo(maxDate) <= 0))
                                        .FetchMany(stm => stm.Results)
                                        .Fetch(stm => stm.GlTp)
                                        .OrderBy(stmt => stmt.TrnDate)
                                        .AsEnumerable()
                                        .GroupBy(st => st.Account.Id)
                                        .ToDictionary(gr => gr.Key, gr => gr.ToList());
        }

        /// <summary>
        /// Returns a dictionary that always holds both the AccountBalances and GlAccountBalances
        /// entries, each read for reportDate.
        /// </summary>
        public static IDictionary<BalanceResultType, IReadOnlyCollection<BalanceResult>> GetBalanceResults(IReadOnlyCollection<Account2Rec> account2Recs, DateTime reportDate)
        {
            var res = new Dictionary<BalanceResultType, IReadOnlyCollection<BalanceResult>>();
            var depository = IocContainer.Get<IAccountBalanceRepository>();
            var depositoryGl = IocContainer.Get<IAccountBalanceGlRepository>();
            var account2RecsIds = account2Recs.Select(t => t.Id);
            // GL account ids are flattened across all records and de-duplicated, so a GL account
            // linked to two records is queried once; the array is built eagerly so it can be
            // tested for emptiness.
            var glAccountsIds = account2Recs.SelectMany(t => t.GlAccounts).Select(t => t.Id).Distinct().ToArray();

            res.Add(BalanceResultType.AccountBalances,
                depository.GetBalancesByDate(account2RecsIds, reportDate, true, true));
            // With no GL accounts the repository is not called and an empty list is stored, so the
            // key is still present for readers.
            res.Add(BalanceResultType.GlAccountBalances,
                glAccountsIds.IsNullOrEmpty() ? new List<BalanceResult>() : depositoryGl.GetBalancesByDate(glAccountsIds, reportDate, true, true));

            return res;
        }

        /// <summary>
        /// Returns theoretical balances for the given records at reportDate; unlike
        /// GetBalanceResults, the first flag passed to the repository is false here.
        /// </summary>
        public static IReadOnlyCollection<TheoreticalBalanceResult> GetTheoreticalBalanceResults(IReadOnlyCollection<Account2Rec> account2Recs, DateTime reportDate)
        {
            var depository = IocContainer.Get<IAccountBalanceRepository>();
            var account2Recs1 = account2Recs.Select(t => t.Id).ToArray();

            return depository.GetTheoreticalBalancesForDate(account2Recs1, reportDate, false, true);
        }
    }

    /// <summary>
    /// Orders report rows and keeps the user culture that the date key selectors need for parsing.
    /// </summary>
    public class RcnRptSortingHelper
    {
        private readonly CultureInfo _userCultureInfo;

        public RcnRptSortingHelper(CultureInfo userCultureInfo)
        {
            _userCultureInfo = userCultureInfo;
        }

        /// <summary>
        /// Returns model unchanged when there are no criteria and no subtotal field; otherwise
        /// builds an OrderBy/ThenBy chain in ascending Order. The result is deferred, so key
        /// selectors, including date parsing, run only when it is enumerated.
        /// </summary>
        public IEnumerable<RcnRptModelMaster> Sort(IEnumerable<RcnRptModelMaster> model, ISet<RcnSortingCriteria> criterias, RcnSubTotalFields subtotalField)
        {
            if (criterias.IsNullOrEmpty() && subtotalField == RcnSubTotalFields.None) // no need to sort the list
                return model;

            // An empty but non-null set is used as given, so whenever a subtotal field is set the
            // caller's own set is changed by the next step.
            if (criterias == null && subtotalField != RcnSubTotalFields.None)
                criterias = new HashSet<RcnSortingCriteria>();

            IOrderedEnumerable<RcnRptModelMaster> sortedModel = null;
            // Must run before the criteria are ordered, so that the subtotal field, now at Order
            // 0, becomes the first key.
            AddSubtotalFieldAsFirstSortingCriteria(criterias, subtotalField);

            // OrderBy is stable, so criteria that share an Order value keep the set's enumeration
            // order.
            var sortedCriterias = criterias.OrderBy(x => x.Order).ToList();

            for (int i = 0; i < sortedCriterias.Count; i++)
            {
                var keySelector = GetKeySelector(sortedCriterias[i].SortingField);

                // The first criterion starts the ordering and each later one refines it; on the
                // first pass sortedModel is still null, so ThenBy cannot be used there.
                sortedModel = sortedCriterias[i].SortingType == ListSortDirection.Ascending
                    ? (i == 0 ? model.OrderBy(keySelector) : sortedModel.ThenBy(keySelector))
                    : (i == 0 ? model.OrderByDescending(keySelector) : sortedModel.ThenByDescending(keySelector));
            }

            return sortedModel ?? model;
        }

        private static void AddSubtotalFieldAsFirstSortingCriteria(ISet<RcnSortingCriteria> criterias, RcnSubTotalFields subtotalField)
        {
            if (subtotalField == RcnSubTotalFields.None)
                return;

            // The cast relies on each subtotal field having the same numeric value as its sorting
            // field. An existing criterion keeps its direction and only moves to Order 0;
            // otherwise an ascending one is added.
            var subtotalFieldSortCriteria = criterias.FirstOrDefault(x => x.SortingField == (RcnSortingFields)subtotalField);
            if (subtotalFieldSortCriteria != null)
            {
                subtotalFieldSortCriteria.Order = 0;
                return;
            }

            criterias.Add(new RcnSortingCriteria { Order = 0, SortingType = ListSortDirection.Ascending, SortingField = (RcnSortingFields)subtotalField });
        }

        /// <summary>
        /// Keys are boxed to object, so the default comparer compares them by their runtime type. A
        /// field not listed throws ArgumentException while Sort builds the chain, before any
        /// enumeration.
        /// </summary>
        private Func<RcnRptModelMaster, object> GetKeySelector(RcnSortingFields field)
        {
            switch (field)
            {
                case RcnSortingFields.TrxGlDate:
                    // A null date becomes default(DateTime) and so sorts before real dates in
                    // ascending order; text that does not match the user's short date pattern
                    // throws FormatException during enumeration, as does a null culture.
                    return x => (x.TrxGLDateStr == null) ? default(DateTime) : DateTime.ParseExact(x.TrxGLDateStr, _userCultureInfo.DateTimeFormat.ShortDatePattern, _userCultureInfo);

                case RcnSortingFields.BtcTypeCode:
                    return x => x.TrxCode;

                case RcnSortingFields.ValueDate:
                    return x => (x.ValueDateStr == null) ? default(DateTime) : DateTime.ParseExact(x.ValueDateStr, _userCultureInfo.DateTimeFormat.ShortDatePattern, _userCultureInfo);

                case RcnSortingFields.IsReconciled:
                    // IsReconciled is a string, so this key sorts textually rather than as
                    // true/false.
                    return x => x.IsReconciled;

                case RcnSortingFields.CheckNumber:
                    return x => x.CheckNumber;

                case RcnSortingFields.Amount:
                    return x => x.Amount;

                case RcnSortingFields.Description:
                    return x => x.Description;

                default:
                    throw new ArgumentException("Unknown field");
            }
        }
    }
}

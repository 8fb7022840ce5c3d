/*
 * Loads bank-to-GL reconciliation results for a paged grid and works out the discrepancy of a
 * single result. LoadResults turns an account filter taken from the grid model into a query over
 * results whose side-1 or side-2 entries belong to the given accounts. GetResultGridItems then
 * pages that query, fetches the page's results with their accounts, currencies and entries plus a
 * comment count per result, and maps them to grid items. The returned list is padded with
 * placeholder items so that its length equals the total number of matching results. The repository
 * arrives lazily through the constructor and is unusable after Dispose.
 */
using System.Linq;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Security;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.RecEngine;
using ALRIMEX.Web.Main.Models;
using MiroLin.Tech.BL.RecEngine.Helpers;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using System.Collections.Generic;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using MiroLin.BL.Direction;
using MiroLin.Tech.BL.Notifications;
using ALRIMEX.Web.Main.Models.ManualReconciliation;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.Web.Helpers
{
    public class RcnBnkGlResultControllerHelper :
        IRcnABResultControllerHelper<RcnBnkGlResult, BnkStatement, long,
            RcnBnkGl2Bnk, GlStatement, long, RcnBnkGl2Gl, RcnRule,
            RcnProcess>
    {
        /// <summary>
        /// The repository is not created until RcnResultRepo is first read.
        /// </summary>
        private Lazy<IRcnRcnResultBaseRepository> _rcnResultRepo;
        public IRcnRcnResultBaseRepository RcnResultRepo { get { return _rcnResultRepo.Value; } }

        public RcnBnkGlResultControllerHelper(Lazy<IRcnRcnResultBaseRepository> rcnResultRepo)
        {
            _rcnResultRepo = rcnResultRepo;
        }

        public void Dispose()
        {
            // After this, any read of RcnResultRepo throws a NullReferenceException, so no other
            // member may be called once the helper is disposed.
            _rcnResultRepo = null;
        }


        public virtual IReadOnlyCollection<RcnResultGridItem> LoadResults(GridFilterModel filterModel, int page, int pageSize)
        {
            var axistantHelper = IocContainer.Get<IReconciliationSharedStatementHelper<ManualRcnBnkGlStatement, long>>();
            // A null filter means no account filter applies; the early return below then yields an
            // empty collection rather than every result.
            var filter = axistantHelper.GetAccountExtIdFilterItem(filterModel);
            // Stays null for any operator other than Equal or In, so those filters also produce an
            // empty collection.
            IQueryable<RcnBnkGlResult> query = null;
            if (filter == null)
                return GetResultGridItems(null, page, pageSize);

            if (filter.Operator == FilterOperator.Equal)
            {
                // The account id as a number: the query compares the accounts' ids (NHibernate turns no ToStringInvariant into SQL).
                var accountId = long.Parse(filter.FilterValue, System.Globalization.CultureInfo.InvariantCulture);
                if (filter.IsNot)
                {
                    // This version has no adjustment result types (RcnType): the conditions on them are dropped.
                    query = RcnResultRepo.Queryable.Where(r =>
                        (r.Entities1.Any(e => e.Ent.Account.Id == accountId)
                        || r.Entities2.Any(e => e.Ent.Account.Account.Id == accountId)));
                }
                else
                {
                    query = RcnResultRepo.Queryable.Where(r =>
                        (r.Entities1.Any(e => e.Ent.Account.Id == accountId)
                        || r.Entities2.Any(e => e.Ent.Account.Account.Id == accountId)));
                }
            }
            else if (filter.Operator == FilterOperator.In)
            {
                // Accepts commas and semicolons, drops empty pieces and trims each one, so "5,
                // 7;;9" becomes [5, 7, 9]; a piece that is not a whole number makes long.Parse
                // throw a FormatException.
                var values = filter.FilterValue.Split(new[] { ',', ';' },
                    StringSplitOptions.RemoveEmptyEntries).Select(p => long.Parse(p.Trim(), System.Globalization.CultureInfo.InvariantCulture)).ToList();
                if (filter.IsNot)
                {
                    // The negation covers the whole condition: a result is kept only if neither
                    // side has an entry whose account is in the list.
                    query = RcnResultRepo.Queryable.Where(r =>
                        !(r.Entities1.Any(e => values.Contains(e.Ent.Account.Id))
                        || r.Entities2.Any(e => values.Contains(e.Ent.Account.Account.Id))));
                }
                else
                {
                    // Side-2 entries reach the account id through Account.Account, while side-1
                    // entries use Account directly.
                    query = RcnResultRepo.Queryable.Where(r =>
                        (r.Entities1.Any(e => values.Contains(e.Ent.Account.Id))
                        || r.Entities2.Any(e => values.Contains(e.Ent.Account.Account.Id))));
                }
            }
            return GetResultGridItems(query, page, pageSize);
        }

        public IReadOnlyCollection<RcnResultGridItem> GetResultGridItems(
            IQueryable<RcnBnkGlResult> resultsQuery, int page, int pageSize)
        {

            var converter = IocContainer.Get<IReconciliationDirectionConverter>();
            // The direction converter is resolved before this check, but nothing else is loaded
            // when there is no query.
            if (resultsQuery == null)
                return Array.Empty<RcnResultGridItem>();

            var commentsRepo = IocContainer.Get<ICommentRepository>();

            // Page numbers start at 1: page 3 with pageSize 10 skips 20 rows.
            var skip = (page - 1) * pageSize;
            var take = pageSize;

            // Counts the unpaged query, so the padding below is based on the total number of
            // matches, not on the size of the page.
            var count = resultsQuery.NToFutureValue(t => t.Count());


            var pagedEntityQuery = resultsQuery;
            // A page or pageSize of zero or less turns paging off, and every matching result is
            // loaded.
            if (page > 0 && pageSize > 0)
            {
                // Ordering by Id keeps Skip and Take stable from one request to the next.
                pagedEntityQuery = pagedEntityQuery.OrderBy(x => x.Id).Skip(skip).Take(take);
            }


            var resdIdsToLoad = pagedEntityQuery.Select(x => x.Id).NToFuture().ToList();
            // Comment entity ids are strings, so the result ids are converted with the invariant
            // culture to match them.
            var resdIdsToLoadStr = resdIdsToLoad.Select(x => x.ToStringInvariant());


            using (IocContainer.Get<ISecurityManager>().ExecWitoutSBy)
            {
                // Loads only the ids chosen above, with the account's master and currency and both
                // sides' entries fetched eagerly, so the mapping below can read them without one
                // query per row.
                var entities =
                    resultsQuery.Where(x => resdIdsToLoad.Contains(x.Id))
                        .Fetch(t => t.Account).ThenFetch(t => t.Master)
                        .ThenFetch(t => t.Currency)
                            .FetchMany(r => r.Entities1).ThenFetch(t => t.Ent)
                                .ThenFetch(t => t.BnkFileEntryDetails)
                            .FetchMany(r => r.Entities2).ThenFetch(t => t.Ent)
                        .NToFuture();


                var cid = ClassesByIdRegistry.GetIdByTypeAsGuid(typeof(RcnBnkGlResult));
                // Only comments attached to this result class are counted, grouped by entity id.
                var commentsQuery = commentsRepo.Queryable.Where(c => c.ClassId == cid && resdIdsToLoadStr.Contains(c.EntityId))
                    .GroupBy(x => x.EntityId)
                    .Select(gr => new { Id = gr.Key, Cnt = gr.Count() })
                    .NToFuture();

                var result = entities.ToList();

                var cmts = commentsQuery.ToList();

                // Results with no comments get a CommentsCount of 0; every entry is formatted with
                // the currency of the result's account master.
                var vm = result.ConvertAll(r => new RcnResultGridItem()
                {
                    Id = r.Id,

                    AccountCode = r.Account.Master.Code,

                    ResTp = r.ResTp,
                    IsManual = r.IsManual,
                    Ver = r.Ver,
                    CommentsCount = cmts.Find(c => c.Id == r.Id.ToStringInvariant())?.Cnt ?? 0,

                    Sum1 = r.Sum1,
                    Sum2 = r.Sum2,

                    Discrepancy = r.Discrepancy,
                    IsDebit = r.IsDiscrepancyDebit,
                    DirectionIncomeSymbol = converter.GetDirectionIncomeSymbol(),
                    DirectionExpenseSymbol = converter.GetDirectionExpenseSymbol(),


                    Entities1 = r.Entities1.Select(e => new RcnStatementGridItemForEntity1
                    {
                        Id = e.Ent.Id,
                        Code = e.Ent.StatementTp.Code,
                        TrnDate = e.Ent.TrnDate,
                        Amount = e.Ent.Amount,
                        CurrencyId = r.Account.Master.Currency.Id,
                        CurrencyDecimalsNumber = r.Account.Master.Currency.DecimalsNumber,
                        FormattedAmount = converter.GetFormattedAmountWithDirectionSymbol(e.Ent.Amount, e.Ent.IsDebit,
                            r.Account.Master.Currency.Id, r.Account.Master.Currency.DecimalsNumber),
                        IsDebit = e.Ent.IsDebit,
                        ValueDate = e.Ent.ValueDate,
                        ResultId = r.Id,
                        Description = e.Ent.Description,
                        TransactionInstructionId = e.Ent.BnkFileEntryDetails?.InstructionId,
                    }).ToList(),

                    Entities2 = r.Entities2.Select(e => new RcnStatementGridItemForEntity2
                    {
                        Id = e.Ent.Id,
                        Code = e.Ent.GlTp.Code,
                        TrnDate = e.Ent.TrnDate,
                        Amount = e.Ent.Amount,
                        CurrencyId = r.Account.Master.Currency.Id,
                        CurrencyDecimalsNumber = r.Account.Master.Currency.DecimalsNumber,
                        FormattedAmount = converter.GetFormattedAmountWithDirectionSymbol(e.Ent.Amount, e.Ent.IsDebit,
                            r.Account.Master.Currency.Id, r.Account.Master.Currency.DecimalsNumber),
                        IsDebit = e.Ent.IsDebit,
                        ValueDate = e.Ent.ValueDate,
                        ResultId = r.Id,
                        Description = e.Ent.Description,
                        VouncherNB = e.Ent.VoucherNB
                    }).ToList()
                });

                foreach (var r in vm)
                {
                    // Takes the decimals from the first side-1 entry, or the default value when
                    // the result has no side-1 entries.
                    r.DecimalsNumber = r.Entities1.Select(e => e.CurrencyDecimalsNumber).FirstOrDefault();
                }

                if (page > 0 && pageSize > 0)
                {
                    // One shared instance fills every placeholder slot.
                    var add = new RcnResultGridItem();
                    // Places the page at its true position: for page 3 and pageSize 10, 20
                    // placeholders go in front.
                    for (int i = 0; i < (page - 1) * pageSize; i++)
                    {
                        vm.Insert(i, add);
                    }
                    // Fills up to the total: with 45 matches on page 3 of size 10, slots 30 to 44
                    // receive 15 placeholders, so a full page yields 20 + 10 + 15 = 45 items.
                    for (int i = page * pageSize; i < count.Value; i++)
                    {
                        vm.Add(add);
                    }
                }

                return vm;
            }
        }

        public (string, string, string, decimal, long) CalculateDiscrepancyByResultId(long resultId)
        {
            var converter = IocContainer.Get<IReconciliationDirectionConverter>();

            var result = RcnResultRepo.Get(resultId);

            // Passed by ref; the repository's calculation may replace it, and its Id is returned
            // as the last tuple value.
            var account = new Account2Rec();

            decimal sum1, sum2, discrepancy;
            bool isDebitDiscrepancy;

            // Recomputes the sums and the discrepancy from the result's current entries, not from
            // the values stored on the result.
            discrepancy = RcnResultRepo.CalculateDiscrepancy(
                result.Entities1.Select(x => x.Ent).ToList(),
                result.Entities2.Select(x => x.Ent).ToList(),
                out isDebitDiscrepancy, out sum1, out sum2, ref account);

            var amountWithDir1 = converter.GetAmountWithDirectionSymbol(sum1);
            var amountWithDir2 = converter.GetAmountWithDirectionSymbol(sum2);
            // The first three tuple values are the two sums and the discrepancy as
            // direction-symbol strings, and the fourth value keeps the raw discrepancy as a
            // number.
            var deltaAmountWithDir = converter.GetAmountWithDirectionSymbol(discrepancy);
            var accId = account.Id;

            return (amountWithDir1: amountWithDir1, amountWithDir2: amountWithDir2, deltaAmountWithDir: deltaAmountWithDir, deltaAmount: discrepancy, accId: accId);
        }

    }
}

/*
 * Lists reconciliation results of bank transactions against cash flows for a paged grid, and works
 * out one result's discrepancy. LoadResults turns the grid filter's account condition into a query
 * over the result repository and passes it to GetResultGridItems. That method reads the page's
 * ids, loads those results with their account, currency and both entity sides, counts their
 * comments, and maps everything to grid items. Paged lists are padded with empty items so they are
 * as long as the full count. The lazily resolved repository is shared by the listing and by
 * CalculateDiscrepancyByResultId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.BL.Security;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.RecEngine.Helpers;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.ManualReconciliation;

namespace BRADEREX.Cash.Web.Helpers
{
    /// <summary>
    /// The cash result controllers' helper (bank transactions to cash flows): the result grid's rows and a result's
    /// discrepancy, the repository doing the work; as the reconciliation's bank-to-ledger helper.
    /// </summary>
    public class RcnBnkFlowResultControllerHelper :
        IRcnABResultControllerHelper<RcnBnkFlowResult, BankTransaction, long, RcnBnkFlow2Bnk, CashFlow, long, RcnBnkFlow2Flow, CashRcnRule, CashRcnProcess>
    {
        /// <summary>
        /// Resolved on the first read of RcnResultRepo, not at construction.
        /// </summary>
        private Lazy<ICashRcnResultBaseRepository> _rcnResultRepo;
        public ICashRcnResultBaseRepository RcnResultRepo { get { return _rcnResultRepo.Value; } }

        public RcnBnkFlowResultControllerHelper(Lazy<ICashRcnResultBaseRepository> rcnResultRepo)
        {
            _rcnResultRepo = rcnResultRepo;
        }

        public void Dispose()
        {
            // Drops the lazy holder, so RcnResultRepo cannot be read after disposal.
            _rcnResultRepo = null;
        }

        /// <summary>
        /// The results touching the filter's account (Equal) or one of its accounts (In); no account filter, no rows.
        /// </summary>
        public virtual IReadOnlyCollection<RcnResultGridItem> LoadResults(GridFilterModel filterModel, int page, int pageSize)
        {
            var filter = IocContainer.Get<IReconciliationSharedStatementHelper<ManualRcnBnkFlowStatement, long>>().GetAccountExtIdFilterItem(filterModel);
            // Stays null for any operator other than Equal or a non-negated In, which yields an
            // empty list.
            IQueryable<RcnBnkFlowResult> query = null;
            if (filter == null)
                return GetResultGridItems(null, page, pageSize);

            // The filter's account ids as numbers: the query compares the accounts' ids (NHibernate turns no ToStringInvariant into SQL).
            if (filter.Operator == FilterOperator.Equal)
            {
                // A non-numeric value throws FormatException here.
                var accountId = long.Parse(filter.FilterValue, System.Globalization.CultureInfo.InvariantCulture);
                // A result matches when either of its sides has an entity on the account.
                query = RcnResultRepo.Queryable.Where(r =>
                    r.Entities1.Any(e => e.Ent.Account.Id == accountId)
                    || r.Entities2.Any(e => e.Ent.Account.Id == accountId));
            }
            else if (filter.Operator == FilterOperator.In && !filter.IsNot)
            {
                // Splits on commas and semicolons, drops empty pieces and trims each, so "12; 7,,"
                // gives [12, 7]; any non-numeric piece throws.
                var values = filter.FilterValue.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(p => long.Parse(p.Trim(), System.Globalization.CultureInfo.InvariantCulture)).ToList();
                query = RcnResultRepo.Queryable.Where(r =>
                    r.Entities1.Any(e => values.Contains(e.Ent.Account.Id))
                    || r.Entities2.Any(e => values.Contains(e.Ent.Account.Id)));
            }
            return GetResultGridItems(query, page, pageSize);
        }

        public IReadOnlyCollection<RcnResultGridItem> GetResultGridItems(IQueryable<RcnBnkFlowResult> resultsQuery, int page, int pageSize)
        {
            var converter = IocContainer.Get<ICashDirectionConverter>();
            // A null query, as LoadResults passes when there is no account filter, returns no rows
            // at all rather than every row.
            if (resultsQuery == null)
                return Array.Empty<RcnResultGridItem>();

            var commentsRepo = IocContainer.Get<ICommentRepository>();
            // The total count runs over the unpaged query and is only read at the padding step.
            var count = resultsQuery.NToFutureValue(t => t.Count());
            var pagedEntityQuery = resultsQuery;
            // Pages start at 1; a zero or negative page or size returns every result unpaged.
            if (page > 0 && pageSize > 0)
            {
                // Ordering by Id gives Skip and Take a stable order; for example, page 3 of size
                // 10 skips 20 and takes 10.
                pagedEntityQuery = pagedEntityQuery.OrderBy(x => x.Id).Skip((page - 1) * pageSize).Take(pageSize);
            }

            // The page's ids first, so the fetch joins below cannot multiply rows under Skip and Take.
            var resdIdsToLoad = pagedEntityQuery.Select(x => x.Id).NToFuture().ToList();
            // String forms of the ids, because comments store their entity id as a string.
            var resdIdsToLoadStr = resdIdsToLoad.Select(x => x.ToStringInvariant());

            // The loads below run inside this scope, which is closed when the method returns.
            using (IocContainer.Get<ISecurityManager>().ExecWitoutSBy)
            {
                // Restricts the load to the page's ids and fetches the account's master and
                // currency, both entity sides and the bank entry details, all of which the mapping
                // below reads.
                var entities = resultsQuery.Where(x => resdIdsToLoad.Contains(x.Id))
                    .Fetch(t => t.Account).ThenFetch(t => t.Master).ThenFetch(t => t.Currency)
                    .FetchMany(r => r.Entities1).ThenFetch(t => t.Ent).ThenFetch(t => t.BnkFileEntryDetails)
                    .FetchMany(r => r.Entities2).ThenFetch(t => t.Ent)
                    .NToFuture();

                var cid = ClassesByIdRegistry.GetIdByTypeAsGuid(typeof(RcnBnkFlowResult));
                // Comments of this result type, counted per entity id string; a result with no
                // comments has no group and gets a count of 0.
                var commentsQuery = commentsRepo.Queryable.Where(c => c.ClassId == cid && resdIdsToLoadStr.Contains(c.EntityId))
                    .GroupBy(x => x.EntityId)
                    .Select(gr => new { Id = gr.Key, Cnt = gr.Count() })
                    .NToFuture();

                var result = entities.ToList();
                var cmts = commentsQuery.ToList();

                // Every entity's currency and formatted amount come from the result's account, not
                // from the entity itself.
                var vm = result.ConvertAll(r => new RcnResultGridItem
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
                        Code = e.Ent.BTC?.Code,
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
                        Code = e.Ent.FlowCode?.Code,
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
                        VouncherNB = e.Ent.Reference
                    }).ToList()
                });

                // The row's decimals are those of the first bank transaction, or 0 when the result
                // has none.
                foreach (var r in vm)
                    r.DecimalsNumber = r.Entities1.Select(e => e.CurrencyDecimalsNumber).FirstOrDefault();

                // Paged: the page stands at its absolute place among empty items, the list as long as the count.
                if (page > 0 && pageSize > 0)
                {
                    // One shared empty item fills every padding slot. With count 45, page 3 and
                    // size 10, 20 empty items go before the page and 15 after it (indices 30 to
                    // 44), so a full page gives 45 items.
                    var add = new RcnResultGridItem();
                    for (int i = 0; i < (page - 1) * pageSize; i++)
                        vm.Insert(i, add);
                    for (int i = page * pageSize; i < count.Value; i++)
                        vm.Add(add);
                }
                return vm;
            }
        }

        /// <summary>
        /// Returns the formatted first-side sum, second-side sum and discrepancy, then the raw
        /// discrepancy and the account id.
        /// </summary>
        public (string, string, string, decimal, long) CalculateDiscrepancyByResultId(long resultId)
        {
            var converter = IocContainer.Get<ICashDirectionConverter>();
            var result = RcnResultRepo.Get(resultId);
            // Passed by ref into the repository call; the returned Id is whatever the call leaves
            // in it.
            var account = new Account2Cash();
            // The repository gets the entity lists of both sides, not the result's stored sums;
            // the first out value is discarded.
            var discrepancy = RcnResultRepo.CalculateDiscrepancy(result.Entities1.Select(x => x.Ent).ToList(), result.Entities2.Select(x => x.Ent).ToList(),
                out _, out var sum1, out var sum2, ref account);
            return (converter.GetAmountWithDirectionSymbol(sum1), converter.GetAmountWithDirectionSymbol(sum2),
                converter.GetAmountWithDirectionSymbol(discrepancy), discrepancy, account.Id);
        }
    }
}

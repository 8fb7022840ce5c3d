/*
 * Builds outstanding financing and investment figures for a treasury portlet from short-term and
 * term transactions. The public method turns each selected subcategory into a call to one of two
 * generic loaders. Each loader filters the transaction repository by account, company,
 * counterparty, intermediary and currency. It then produces either one row per day of the date
 * range, or one row per account, company or counterparty group as at the range start. Amounts are
 * schedule amortizations (or, for discounts, the next principal) multiplied by the average rate
 * the injected balance calculation gives for the transaction currency; financing subcategories
 * fill the financing column and the others fill the investment column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BRADEREX.Cash.BL;
using MiroLin.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;
using RALRENEX.BL.Data.Transactions.Term;
using RALRENEX.BL.Data.Transactions.Term.Financing;
using RALRENEX.BL.Data.Transactions.Term.Investment;
using RALRENEX.BL.Schedule.Term;
using RALRENEX.BL.Setup.Transaction;

namespace RALRENEX.BL.Data.Portlets.NetTreasury
{
    internal class DiTreasuryOutstandingLoader
    {
        /// <summary>
        /// Rate source shared by both loaders; every schedule amount is multiplied by
        /// GetRate(currency).Avg so amounts in different currencies can be added into one total.
        /// </summary>
        private readonly DiTreasuryBalanceCalculation _rates;

        public DiTreasuryOutstandingLoader(DiTreasuryBalanceCalculation rates)
        {
            _rates = rates;
        }

        /// <summary>
        /// Rows from each selected subcategory are appended in a fixed order: straight loans, term
        /// borrowings, term deposits, term loans, bond credits, discounts. Rows are not merged, so
        /// in the daily view the same date appears once per selected subcategory, each row with
        /// only one of the two outstanding columns set.
        /// </summary>
        public IEnumerable<DiTreasuryDto> GetOutstandingFinancingAndInvestment(
            BRADEREX.Cash.BL.BankAccountAnalysis.DateRange dateRange,
            IReadOnlyCollection<Setup.Accounts.Account2DI> accounts,
            DiTreasuryFilter filter)
        {
            ISet<DITransactionSubCategory> trnSubCategoiry = filter.Categories;
            // An empty category set returns at once, before the accounts are read.
            if (trnSubCategoiry.Count == 0) return Enumerable.Empty<DiTreasuryDto>();
            // Owning companies of the selected accounts become the company filter, so transactions
            // are limited to companies that own at least one selected account; with no accounts
            // this array is empty and the company filter is skipped.
            int[] accountsCompany = accounts.Select(x => x.Master.AccOwner.Id).Distinct().ToArray();

            // The id arrays are built once and reused by every subcategory call below.
            int[] cpCounterpartyIds = filter.ConterParties.Select(x => x.Id).ToArray();
            int[] cpIntermediaryIds = filter.Intermediaries.Select(x => x.Id).ToArray();
            long[] accountIds = accounts.Select(x => x.Id).ToArray();
            string[] currIds = filter.TrnCurrencies.Select(x => x.Id).ToArray();

            List<DiTreasuryDto> listName = new List<DiTreasuryDto>();

            // Straight loans pass isFinancing true, so their totals go to FinancingOutstranding.
            if (trnSubCategoiry.Contains(DITransactionSubCategory.StraightLoan))
            {
                listName.AddRange(GetOutstandingShortTermTrnInfo<StraightLoan, Schedule.ShortTerm.StraightLoanSchedule,
                    StraightLoanTax, StraightLoanFee, StraightLoanPenalty>(dateRange, filter.ViewType, filter.Totalization, accountIds,
                    accountsCompany, cpCounterpartyIds, cpIntermediaryIds, currIds, true));
            }

            if (trnSubCategoiry.Contains(DITransactionSubCategory.TermBorrowing))
            {
                listName.AddRange(GetOutstandingTermTrnInfo<TermBorrowing, TermBorrowingSchedule,
                    TermBorrowingTax, TermBorrowingFee, TermBorrowingPenalty, TermBorrowingSetup, TermBorrowingPayment>(dateRange, filter.ViewType,
                    filter.Totalization, accountIds,
                    accountsCompany, cpCounterpartyIds, cpIntermediaryIds, currIds, true));
            }

            // Term deposits and term loans pass isFinancing false and are reported as investment.
            if (trnSubCategoiry.Contains(DITransactionSubCategory.TermDeposit))
            {
                listName.AddRange(GetOutstandingShortTermTrnInfo<TermDeposit, Schedule.ShortTerm.TermDepositSchedule,
                    TermDepositTax, TermDepositFee, TermDepositPenalty>(dateRange, filter.ViewType, filter.Totalization, accountIds,
                    accountsCompany, cpCounterpartyIds, cpIntermediaryIds, currIds, false));
            }

            if (trnSubCategoiry.Contains(DITransactionSubCategory.TermLoan))
            {
                listName.AddRange(GetOutstandingTermTrnInfo<TermLoan, TermLoanSchedule,
                    TermLoanTax, TermLoanFee, TermLoanPenalty, TermLoanSetup, TermLoanPayment>(dateRange, filter.ViewType,
                    filter.Totalization, accountIds,
                    accountsCompany, cpCounterpartyIds, cpIntermediaryIds, currIds, false));
            }

            // Bond credits are matched and grouped by their amortization accounts instead of their
            // initial accounts.
            if (trnSubCategoiry.Contains(DITransactionSubCategory.BondCredit))
            {
                listName.AddRange(GetOutstandingShortTermTrnInfo<BondCredit, Schedule.ShortTerm.BondCreditSchedule,
                    BondCreditTax, BondCreditFee, BondCreditPenalty>(
                    dateRange, filter.ViewType, filter.Totalization, accountIds, accountsCompany, cpCounterpartyIds, cpIntermediaryIds,
                    currIds, true, isBondCredit: true));
            }

            // Discounts take the principal of the next schedule line instead of summing future
            // amortizations.
            if (trnSubCategoiry.Contains(DITransactionSubCategory.Discount))
            {
                listName.AddRange(GetOutstandingShortTermTrnInfo<Discount, Schedule.ShortTerm.DiscountSchedule,
                    DiscountTax, DiscountFee, DiscountPenalty>(
                    dateRange, filter.ViewType, filter.Totalization, accountIds, accountsCompany, cpCounterpartyIds, cpIntermediaryIds,
                    currIds, true, isDiscount: true));
            }

            return listName;
        }


        /// <summary>
        /// Short-term loader. isBondCredit switches every account lookup from Initial to
        /// Amortization, isDiscount switches the outstanding formula, and isFinancing picks the
        /// output column; the query is composed on the repository IQueryable and only materialized
        /// by ToList in either view.
        /// </summary>
        private IReadOnlyCollection<DiTreasuryDto> GetOutstandingShortTermTrnInfo<TTrn, TSchd, TTax, TFee, TPenalty>(
            BRADEREX.Cash.BL.BankAccountAnalysis.DateRange dateRange,
            TreasuryReportViewType viewType,
            TotalizationBy totalizationBy,
            IReadOnlyCollection<long> accIds,
            IReadOnlyCollection<int> cmpIds,
            IReadOnlyCollection<int> cntrpIds,
            IReadOnlyCollection<int> intermIds,
            IReadOnlyCollection<string> currIds,
            bool isFinancing,
            bool isBondCredit = false,
            bool isDiscount = false)
            where TTrn : ShortTermTransaction<TTrn, TSchd, TTax, TFee, TPenalty>
            where TSchd : Schedule.PaymentScheduleBase<TSchd, TTrn>
            where TTax : TaxBase<TTrn>
            where TFee : FlatFeeBase<TTrn>
            where TPenalty : PenaltyBase<TTrn>
        {
            // The repository is resolved from the IoC container on every call; the Where clauses
            // below are added to its queryable so they can be evaluated by the data source before
            // ToList.
            IQueryable<TTrn> query = IocContainer.Get<IRepository<TTrn, long>>().Queryable;

            // A transaction matches if any of its bank, company interco or counterparty interco
            // initial accounts is selected; an empty account list adds no account filter.
            if (accIds.Count > 0 && !isBondCredit)
                query = query.Where(x => accIds.Contains(x.Accounts.BankAccounts.Initial.Id) ||
                                         accIds.Contains(x.Accounts.IntercoAccountsCmp.Initial.Id) ||
                                         accIds.Contains(x.Accounts.IntercoAccountsCntrp.Initial.Id));
            if (accIds.Count > 0 & isBondCredit)
                query = query.Where(x => accIds.Contains(x.Accounts.BankAccounts.Amortization.Id) ||
                                         accIds.Contains(x.Accounts.IntercoAccountsCmp.Amortization.Id) ||
                                         accIds.Contains(x.Accounts.IntercoAccountsCntrp.Amortization.Id));

            // Each filter is applied only when its list is non-empty, so an empty list means no
            // restriction on that participant or currency.
            if (cmpIds.Count > 0) query = query.Where(x => cmpIds.Contains(x.Participants.Company.Id));
            if (cntrpIds.Count > 0) query = query.Where(x => cntrpIds.Contains(x.Participants.Counterparty.Id));
            if (intermIds.Count > 0) query = query.Where(x => intermIds.Contains(x.Participants.Intermediary.Id));
            if (currIds.Count > 0) query = query.Where(x => currIds.Contains(x.Properties.TrnCcy.Id));

            DateTime dateFrom = dateRange.Start;
            DateTime dateTo = dateRange.End;
            List<TTrn> localQuery;
            List<DiTreasuryDto> listName;

            // Daily view: one row per calendar day from dateFrom to dateTo, both ends included.
            if (viewType == TreasuryReportViewType.Date)
            {
                // Loads every transaction whose life overlaps the range at all, with both bounds
                // inclusive; the exact per-day test is done in memory below.
                localQuery = query.Where(x => x.Properties.StartDate <= dateTo && x.Properties.EndDate >= dateFrom)
                                  .ToList();

                // With no overlapping transactions the result has no rows at all, rather than
                // zero-valued rows for each day.
                if (localQuery.Count == 0) return Enumerable.Empty<DiTreasuryDto>().ToArray();

                TimeSpan differenceBetweenDats = dateTo - dateFrom;
                // Capacity for the days in the range: for example, from the 1st to the 3rd gives
                // Days 2, plus one, so 3 rows.
                listName = new List<DiTreasuryDto>(differenceBetweenDats.Days + 1);
                DateTime iterator = dateFrom;

                while (iterator <= dateTo)
                {
                    // The row name is the day formatted as a short date in the current culture.
                    DiTreasuryDto info = new DiTreasuryDto { Name = iterator.ToShortDateString() };

                    decimal outstanding = 0;

                    // A transaction counts on a day if it started on or before that day and has
                    // not yet ended, the end being the end date when there is no renegotiation and
                    // the renegotiation date otherwise, both exclusive. For example, start 1st and
                    // end 10th counts from the 1st to the 9th. The deferred query is enumerated in
                    // this same iteration, before iterator moves on.
                    IEnumerable<TTrn> trnsAA = localQuery
                        .Where(x => x.RenegotiationDate == null
                            ? x.Properties.StartDate <= iterator && x.Properties.EndDate > iterator
                            : x.Properties.StartDate <= iterator && iterator < x.RenegotiationDate);

                    // Pairs each live transaction's schedule with the average rate of its
                    // currency; GetRate runs lazily, once per transaction, when the pairs are
                    // enumerated.
                    IEnumerable<RatedSchedule<ISet<TSchd>, decimal>> trnSchedule = trnsAA.Select((x => new RatedSchedule<ISet<TSchd>, decimal>(
                        x.Schedule,
                        _rates.GetRate(x.Properties.TrnCcy).Avg)));

                    if (!isDiscount)
                    {
                        foreach (var trnSchdInfo in trnSchedule)
                        {
                            // Outstanding is the converted sum of amortizations maturing strictly
                            // after the day. For example, 100 maturing on the 5th and 100 on the
                            // 15th at rate 2 gives 200 on the 10th and 0 from the 15th.
                            outstanding += trnSchdInfo.Schedule.Where(x => x.MaturityDate > iterator)
                                                      .AsEnumerable()
                                                      .Sum(x => x.Amortization * trnSchdInfo.Rate);
                        }
                    }
                    else
                    {
                        foreach (var trnSchdInfo in trnSchedule)
                        {
                            // For discounts, this is the principal of the earliest schedule line
                            // maturing on or after the day; the test is inclusive here, unlike the
                            // strict one above. When no line qualifies the principal is null.
                            decimal? principal = trnSchdInfo.Schedule
                                .Where(x => x.MaturityDate >= iterator)
                                .AsEnumerable()
                                .OrderBy(x => x.MaturityDate)
                                .FirstOrDefault()?.Principal;
                            decimal trnRate = trnSchdInfo.Rate;

                            // Lifted multiplication keeps null when there is no qualifying line,
                            // and the coalesce below turns that into 0.
                            decimal? a = principal * trnRate;

                            outstanding += a ?? 0;
                        }
                    }

                    // Only one column is written; the other keeps the DTO's default value.
                    if (isFinancing)
                    {
                        info.FinancingOutstranding = outstanding;
                    }
                    else
                    {
                        info.InvestmentOutstranding = outstanding;
                    }

                    listName.Add(info);
                    // AddDays keeps the time of day of dateFrom, and the loop stops once the next
                    // day passes dateTo.
                    iterator = iterator.AddDays(1);
                }
            }
            else
            {
                // Snapshot at dateFrom only: a transaction is live if it started on or before
                // dateFrom and either its renegotiation date is after dateFrom, or it has no
                // renegotiation and ends after dateFrom. && binds tighter than ||, so the two
                // halves are alternatives, and dateTo plays no part in this branch.
                query = query.Where(x =>
                    x.Properties.StartDate <= dateFrom && x.RenegotiationDate > dateFrom ||
                    x.RenegotiationDate == null && x.Properties.StartDate <= dateFrom && x.Properties.EndDate > dateFrom);

                localQuery = query.ToList();
                if (localQuery.Count == 0) return Enumerable.Empty<DiTreasuryDto>().ToArray();

                IReadOnlyCollection<IGrouping<string, TTrn>> grouping;

                // Account totalization groups by account code in two passes: bank accounts first,
                // then company interco accounts.
                if (totalizationBy == TotalizationBy.Account)
                {
                    List<long> ids = accIds.ToList();

                    // Groups the transactions still in localQuery by the code of the account
                    // chosen by func, keeping only those whose chosen account id is selected when
                    // ids is non-empty. It then removes the grouped transactions from localQuery.
                    IGrouping<string, TTrn>[] MapGroupBy(
                        Func<TTrn, Setup.Accounts.Account2DI> func)
                    {
                        IEnumerable<TTrn> valuesQ = localQuery;
                        if (ids.Count > 0)
                            valuesQ = valuesQ.Where(y => ids.Any(
                                                              t => t == func(y)?.Id));

                        var groupedValues = valuesQ.GroupBy(y => func(y).Master.Code).ToArray();

                        List<long> trnsIdToRemove = groupedValues
                                                    .SelectMany(y => y.Select(z => z.Id))
                                                    .Distinct()
                                                    .ToList();

                        // RemoveAll changes the shared localQuery list, so the second call cannot
                        // group a transaction already grouped by the first. A transaction that
                        // matches both passes is counted only under its bank account.
                        localQuery.RemoveAll(y => trnsIdToRemove.Contains(y.Id));

                        return groupedValues;
                    }

                    IGrouping<string, TTrn>[] grInitial, grAmortization;
                    // Bond credits use amortization accounts, matching the repository filter
                    // above.
                    if (isBondCredit)
                    {
                        grInitial = MapGroupBy(x => x.Accounts.BankAccounts.Amortization);
                        grAmortization = MapGroupBy(x => x.Accounts.IntercoAccountsCmp.Amortization);
                    }
                    else
                    {
                        grInitial = MapGroupBy(x => x.Accounts.BankAccounts.Initial);
                        grAmortization = MapGroupBy(x => x.Accounts.IntercoAccountsCmp.Initial);
                    }

                    // Union on groupings uses their default equality, so groups with the same code
                    // from the two passes remain separate entries and so separate rows.
                    grouping = grInitial.Union(grAmortization).ToArray();
                }
                else
                {
                    // Company totalization keeps only transactions whose bank or company interco
                    // account (amortization for bond credits) is selected, then groups by company
                    // code. With an empty id list Any is false for every transaction, so no
                    // company groups are produced. Any other totalization groups by counterparty
                    // code, keeping only parties whose type is CounterParty.
                    List<long> ids = accIds.ToList();
                    grouping = totalizationBy switch
                    {
                        TotalizationBy.Company => (isBondCredit
                                ? localQuery
                                  .Where(y => ids.Any(t => t == y.Accounts.BankAccounts.Amortization?.Id ||
                                                           t == y.Accounts.IntercoAccountsCmp.Amortization?.Id))
                                : localQuery
                                  .Where(y => ids.Any(t => t == y.Accounts.BankAccounts.Initial?.Id ||
                                                           t == y.Accounts.IntercoAccountsCmp.Initial?.Id)))
                            .GroupBy(x => x.Participants.Company.Master.Code)
                            .ToArray(),
                        _ => localQuery.Where(x => x.Participants.Counterparty.Master.PartyType == BRADEREX.GeneralSetup.BL.PartyType.CounterParty)
                                       .GroupBy(x => x.Participants.Counterparty.Master.Code)
                                       .ToArray()
                    };
                }

                // One row per group, named by the group key.
                listName = new List<DiTreasuryDto>(grouping.Count);
                foreach (IGrouping<string, TTrn> trns in grouping)
                {
                    DiTreasuryDto info = new DiTreasuryDto { Name = trns.Key };
                    decimal outstanding = default;
                    // Each group's schedules are paired with their currency's average rate, as in
                    // the daily view.
                    IEnumerable<RatedSchedule<ISet<TSchd>, decimal>> trnSchedule = trns.Select((x => new RatedSchedule<ISet<TSchd>, decimal>(
                        x.Schedule,
                        _rates.GetRate(x.Properties.TrnCcy).Avg)));


                    if (!isDiscount)
                    {
                        foreach (var ratedSchedlules in trnSchedule)
                        {
                            // Same rule as the daily view, evaluated at dateFrom: converted
                            // amortizations maturing strictly after it.
                            outstanding += ratedSchedlules.Schedule.Where(x => x.MaturityDate > dateFrom).Sum(
                                                  x => x.Amortization * ratedSchedlules.Rate);
                        }
                    }
                    else
                    {
                        foreach (var ratedSchedule in trnSchedule)
                        {
                            // Discount rule at dateFrom: the principal of the earliest line
                            // maturing on or after dateFrom, with 0 when none exists.
                            decimal? principal = ratedSchedule.Schedule.Where(x => x.MaturityDate >= dateFrom)
                                                        .AsEnumerable()
                                                        .OrderBy(x => x.MaturityDate)
                                                        .FirstOrDefault()?.Principal;

                            decimal trnRate = ratedSchedule.Rate;

                            decimal? res = principal * trnRate;

                            outstanding += res ?? 0;
                        }
                    }

                    // As in the daily view, only the column chosen by isFinancing is set.
                    if (isFinancing) info.FinancingOutstranding = outstanding;
                    else info.InvestmentOutstranding = outstanding;

                    listName.Add(info);
                }
            }

            return listName;
        }

        /// <summary>
        /// Term loader with the same two views as the short-term one, but it always uses initial
        /// accounts and always sums future amortizations; it has no bond credit or discount
        /// variants.
        /// </summary>
        private IReadOnlyCollection<DiTreasuryDto> GetOutstandingTermTrnInfo<TTrn, TSchedule, TTax, TFee, TPenalty,
            TProperties, TPayment>
            (BRADEREX.Cash.BL.BankAccountAnalysis.DateRange dateRange,
             TreasuryReportViewType viewType,
             TotalizationBy totalizationBy,
             IReadOnlyCollection<long> accIds,
             IReadOnlyCollection<int> cmpIds,
             IReadOnlyCollection<int> cntrpIds,
             IReadOnlyCollection<int> intermIds,
             IReadOnlyCollection<string> currIds,
             bool isFinancing) where TTrn : TermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty, TProperties,
            TPayment>
            where TSchedule : Schedule.PaymentScheduleBase<TSchedule, TTrn>
            where TTax : TaxBase<TTrn>
            where TFee : FlatFeeBase<TTrn>
            where TPenalty : PenaltyBase<TTrn>
            where TProperties : LongTermTransactionSetup<TTrn, TPayment>, new()
            where TPayment : TermTrnPayment<TTrn>
        {
            IQueryable<TTrn> query = IocContainer.Get<IRepository<TTrn, long>>().Queryable;
            // Any of the three initial accounts may match; an empty account list adds no account
            // filter.
            if (accIds.Count > 0)
                query = query.Where(x => accIds.Contains(x.Accounts.BankAccounts.Initial.Id) ||
                                         accIds.Contains(x.Accounts.IntercoAccountsCmp.Initial.Id) ||
                                         accIds.Contains(x.Accounts.IntercoAccountsCntrp.Initial.Id));

            // As in the short-term loader, an empty list leaves that participant or currency
            // unfiltered.
            if (cmpIds.Count > 0) query = query.Where(x => cmpIds.Contains(x.Participants.Company.Id));

            if (cntrpIds.Count > 0) query = query.Where(x => cntrpIds.Contains(x.Participants.Counterparty.Id));

            if (intermIds.Count > 0) query = query.Where(x => intermIds.Contains(x.Participants.Intermediary.Id));

            if (currIds.Count > 0) query = query.Where(x => currIds.Contains(x.Properties.TrnCcy.Id));

            DateTime dateFrom = dateRange.Start;
            DateTime dateTo = dateRange.End;

            List<TTrn> localQuery;
            List<DiTreasuryDto> listName;
            if (viewType == TreasuryReportViewType.Date)
            {
                // Loads transactions overlapping the range, with both bounds inclusive, for the
                // per-day check below.
                localQuery = query.Where(x => x.Properties.StartDate <= dateTo && x.Properties.EndDate >= dateFrom)
                                  .ToList();
                // No overlap gives no rows at all.
                if (localQuery.Count == 0) return Enumerable.Empty<DiTreasuryDto>().ToArray();

                TimeSpan differenceBetweenDats = dateTo - dateFrom;
                // One slot per day of the inclusive range.
                listName = new List<DiTreasuryDto>(differenceBetweenDats.Days + 1);
                DateTime iterator = dateFrom;

                while (iterator <= dateTo)
                {
                    DiTreasuryDto info = new DiTreasuryDto { Name = iterator.ToShortDateString() };

                    decimal outstranding = default;

                    // Same liveness rule as the short-term daily view: start inclusive, end or
                    // renegotiation date exclusive.
                    IEnumerable<TTrn> trns = localQuery
                        .Where(x => x.RenegotiationDate == null
                            ? x.Properties.StartDate <= iterator && x.Properties.EndDate > iterator
                            : x.Properties.StartDate <= iterator && iterator < x.RenegotiationDate);
                    // Term transactions in the daily view are converted with the average rate,
                    // as the grouped view below does with GetRate.
                    foreach (var trnSchd in trns.Select((x =>
                                 new RatedSchedule<ISet<TSchedule>, decimal>(x.Schedule,
                                     _rates.GetRate(x.Properties.TrnCcy).Avg))))
                    {
                        // Converted amortizations maturing strictly after the day.
                        outstranding += trnSchd.Schedule.Where(x => x.MaturityDate > iterator)
                                                .AsEnumerable()
                                                .Sum(x => x.Amortization * trnSchd.Rate);
                    }

                    // The other column keeps the DTO's default value.
                    if (isFinancing)
                    {
                        info.FinancingOutstranding = outstranding;
                    }
                    else
                    {
                        info.InvestmentOutstranding = outstranding;
                    }

                    listName.Add(info);
                    // Advances one day, keeping dateFrom's time of day.
                    iterator = iterator.AddDays(1);
                }
            }
            else
            {
                // Same snapshot rule at dateFrom as the short-term grouped view.
                query = query.Where(
                    x => (x.Properties.StartDate <= dateFrom && x.RenegotiationDate > dateFrom)
                         || (x.RenegotiationDate == null && x.Properties.StartDate <= dateFrom && x.Properties.EndDate > dateFrom));

                localQuery = query.ToList();

                // No live transactions at dateFrom gives no rows at all.
                if (localQuery.Count == 0) return Enumerable.Empty<DiTreasuryDto>().ToArray();

                IReadOnlyCollection<IGrouping<string, TTrn>> grouping;

                if (totalizationBy == TotalizationBy.Account)
                {
                    List<long> ids = accIds.ToList();
                    // Unlike the short-term version, the selected-id test here always applies, so
                    // with an empty account list no transaction matches and account totalization
                    // yields no groups. Grouped transactions are removed from localQuery so the
                    // second pass skips them.
                    IGrouping<string, TTrn>[] MapGroupBy(Func<TTrn, Setup.Accounts.Account2DI> x)
                    {
                        IGrouping<string, TTrn>[] groupedValues = localQuery.Where(
                                y => ids.Any(
                                    t => t == x(y)?.Id))
                            .GroupBy(y => x(y).Master.Code).ToArray();

                        List<long> trnsIdToRemove = groupedValues.SelectMany(y => y.Select(z => z.Id)).Distinct()
                            .ToList();
                        localQuery.RemoveAll(y => trnsIdToRemove.Contains(y.Id));

                        return groupedValues;
                    }

                    // Bank account pass first, company interco pass second; this order decides
                    // where a transaction matching both is counted.
                    IGrouping<string, TTrn>[] initial = MapGroupBy(x => x.Accounts.BankAccounts.Initial);
                    IGrouping<string, TTrn>[] amortization = MapGroupBy(x => x.Accounts.IntercoAccountsCmp.Initial);
                    // Groups from the two passes are kept as separate entries, even when their
                    // codes are equal.
                    grouping = initial.Union(amortization).ToArray();
                }
                else
                {
                    List<long> ids = accIds.ToList();
                    // Company totalization keeps transactions whose bank or company interco
                    // initial account is selected; any other value groups by counterparty code for
                    // CounterParty parties only.
                    grouping = totalizationBy switch
                    {
                        TotalizationBy.Company =>
                            localQuery.Where(y => ids.Any(t => t == y.Accounts.BankAccounts.Initial?.Id ||
                                                               t == y.Accounts.IntercoAccountsCmp.Initial?.Id))
                                .GroupBy(x => x.Participants.Company.Master.Code).ToArray(),
                        _ => localQuery.Where(x => x.Participants.Counterparty.Master.PartyType ==
                                                   BRADEREX.GeneralSetup.BL.PartyType.CounterParty)
                            .GroupBy(x => x.Participants.Counterparty.Master.Code).ToArray()
                    };
                }

                // One row per group, named by the group key.
                listName = new List<DiTreasuryDto>(grouping.Count);
                foreach (IGrouping<string, TTrn> trns in grouping)
                {
                    DiTreasuryDto info = new DiTreasuryDto { Name = trns.Key };

                    decimal outstranding = default;

                    foreach (var ratedSchedlules in trns.Select((x =>
                                 new RatedSchedule<ISet<TSchedule>, decimal>(x.Schedule,
                                     _rates.GetRate(x.Properties.TrnCcy).Avg))))
                    {
                        // Converted amortizations maturing strictly after dateFrom.
                        outstranding += ratedSchedlules.Schedule.Where(x => x.MaturityDate > dateFrom).Sum(x => x.Amortization * ratedSchedlules.Rate);
                    }

                    // Only the column chosen by isFinancing is set.
                    if (isFinancing)
                    {
                        info.FinancingOutstranding = outstranding;
                    }
                    else
                    {
                        info.InvestmentOutstranding = outstranding;
                    }

                    listName.Add(info);
                }
            }

            // Returns the daily rows or the grouped rows, depending on the branch taken.
            return listName;
        }
    }
}

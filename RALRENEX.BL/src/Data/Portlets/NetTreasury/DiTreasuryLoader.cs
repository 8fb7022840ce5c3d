/*
 * Builds the rows of a treasury portlet: for a filter it picks cash, interco and DI accounts,
 * computes their balances and overdraft authorizations in the report currency, adds outstanding
 * financing and investment, and derives availability figures for each row. ReadData drives the
 * whole flow. It selects a page of accounts (Entity view) or a page of days (Date view) and seeds
 * one empty row per code or day. It then appends rows from each enabled balance source, merges
 * rows that share a Name in NormalizeResults, sorts them, and finally applies credit and
 * authorization lines chosen by totalization. Amounts are converted with the Avg rate returned by
 * DiTreasuryBalanceCalculation.
 */
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.BankAccountAnalysis;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Intercompany;
using MiroLin.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tools;
using RALRENEX.BL.Setup;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.BL.Setup.Parties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace RALRENEX.BL.Data.Portlets.NetTreasury
{
    /// <summary>
    /// Overrides ReadData of the base portlet loader; every other method is a private helper
    /// reached from it, and the only instance state is the balance repository.
    /// </summary>
    public class DiTreasuryLoader : BasePortletDataLoader<DiTreasuryFilter, DiTreasuryDto, DiTreasuryStructure>
    {
        /// <summary>
        /// Resolved from the container once per loader instance and used only by
        /// CalculateAccsBalances, for both daily and single-date balances.
        /// </summary>
        protected IAccountCfBalanceRepository _casCfhBalanceRepo { get; } = IocContainer.Get<IAccountCfBalanceRepository>();

        public DiTreasuryLoader(ISessionHelper ses) : base(ses)
        {
        }

        protected override IReadOnlyCollection<DiTreasuryDto> ReadData(DiTreasuryFilter filter, DiTreasuryStructure structure, IReadOnlyCollection<Expression<Func<DiTreasuryDto, object>>> requiredFields, int page, int pageSize, out long count)
        {
            // Every later step reads the filter, so a null filter is rejected before any date
            // parsing.
            if (filter == null)
            {
                throw new ArgumentNullException(nameof(filter));
            }

            // NewTreasury передает параметры фильтрации и выбора данных еще через дату
            var dataStart = DiDataLoaderHelper.ParseDateFromFilter(filter.DateFrom); //NewTreasury
            // DateTo is parsed again in GetAuthorizationLine, where it also sets the validity date
            // of credit lines.
            var dataEnd = DiDataLoaderHelper.ParseDateFromFilter(filter.DateTo); //NewTreasury

            // There is nothing to compute when no balance source is enabled, or when in Date view
            // the requested page starts after the last day; count is set to 0 so the caller gets
            // an empty page.
            if ((!filter.UseBankAccountBalance && !filter.UseIntercoAccountBalance && !filter.UseOutstandingBalance) ||
                CheckPaginationValidation(dataStart, dataEnd, page, pageSize, filter.ViewType))
            {
                count = 0;

                return Array.Empty<DiTreasuryDto>();
            }

            // Interco balances are used only without a bank filter and when not totalizing by
            // bank, which keeps interco accounts away from the bank branch of
            // ParseTotalizationByToFunc that throws for them.
            var useIntercoSource = filter.UseIntercoAccountBalance &&
                                   filter.Banks.Count == 0 &&
                                   filter.Totalization != TotalizationBy.Bank;

            // In Entity view this selection is already paged by the totalization unit; in Date
            // view all matching accounts come back and the returned count stays 0.
            var accounts = GetAccountsForToSimplifyPaginationByAccount(filter, page, pageSize, useIntercoSource);

            var cashAccs = accounts.accBase;
            var intercoCashAccs = accounts.intercoAccBase;
            var diAccs = accounts.diAccs;
            var totalCount = accounts.count;
            var finAccIdsForAuth = accounts.codes;

            // Entity view collapses the range to the start date; Date view narrows it to the days
            // of the requested page.
            var dateRange = GetDateRange(dataStart, dataEnd, page, pageSize, filter.ViewType);

            // Shared rate source for balances and outstanding amounts, built for the filter's
            // transaction currencies; the authorization methods build their own from the
            // currencies of the lines.
            var rates = new DiTreasuryBalanceCalculation(filter.QuotationPlace, filter.ReferenceCcy, filter.ReportCcy, filter.TrnCurrencies.AsReadOnlyCollection());

            // Seed rows, one per day of the page or per paged code, make every row appear even
            // when it has no balance; they are merged with the computed rows by Name later.
            var resultsResp = GetBaseDtos(finAccIdsForAuth, dateRange, filter.ViewType);

            if (filter.UseBankAccountBalance && cashAccs.Count > 0)
            {
                // The lambda decides which columns the shared calculation fills: the balance sum
                // goes to BankAccountOverdraft and the overdraft to OverdraftAuthority.
                var banksAccsRes = CalculateAccsBalances(cashAccs, filter, dateRange, (name, value, overdraft) => new DiTreasuryDto
                {
                    Name = name,
                    BankAccountOverdraft = value,
                    OverdraftAuthority = overdraft
                }, false, rates);
                resultsResp.AddRange(banksAccsRes);
            }

            if (filter.UseOutstandingBalance && diAccs.Count > 0)
            {
                // Adds outstanding financing and investment rows; they use the same Name keys and
                // are merged with the balance rows below.
                var diAccsRes = new DiTreasuryOutstandingLoader(rates).GetOutstandingFinancingAndInvestment(dateRange, diAccs, filter);
                resultsResp.AddRange(diAccsRes);
            }

            if (useIntercoSource && intercoCashAccs.Count > 0)
            {
                // Same calculation with isForInterco set, writing into the interco columns instead
                // of the bank columns.
                var intercoRes = CalculateAccsBalances(intercoCashAccs, filter, dateRange, (name, value, overdraft) => new DiTreasuryDto
                {
                    Name = name,
                    IntercoAccountBalances = value,
                    IntercoOverdraftAuthorization = overdraft
                }, true, rates);

                resultsResp.AddRange(intercoRes);
            }

            // In Date view row names are short date strings; they are parsed back to dates so the
            // sort is chronological rather than textual, then reformatted with the user's date
            // pattern.
            if (filter.ViewType == TreasuryReportViewType.Date)
            {
                var userCultureInfo = UserCultureLocalizationHelper.GetDateNumberCulture();

                resultsResp = NormalizeResults(resultsResp)
                    .OrderBy(x => DateTime.Parse(x.Name))
                    .Select(y =>
                        {
                            // DateTime.Parse uses the current culture, as ToShortDateString did
                            // when the name was made, so parsing must happen before the name is
                            // replaced with the user-culture format.
                            var date = DateTime.Parse(y.Name);

                            y.Name = date.ToString(userCultureInfo.DateTimeFormat.ShortDatePattern, userCultureInfo);

                            return y;
                        })
                    .ToList();

                // The count is the number of days in the whole filter range, not in the page: a
                // ten-day range gives 10 whatever pageSize is.
                count = (dataEnd - dataStart).Days + 1;
            }
            else
            {
                resultsResp = NormalizeResults(resultsResp)
                    .OrderBy(x => x.Name)
                    .ToList();

                // Entity view reports the total number of accounts, companies or banks found while
                // paging.
                count = totalCount;
            }

            if (resultsResp.Count > 0)
            {
                // Credit and authorization lines are loaded only when there are rows to apply them
                // to.
                var financialLines = GetAuthorizationLine(filter);

                // The default is the account variant, which yields zero authorization; a
                // Totalization value not listed in the switch keeps that default.
                Func<DiTreasuryDto, DiTreasuryFilter, IReadOnlyCollection<BaseFinancialLine>, AutorizationLine> funcForBalanceByView = GetCreditAuthorizationByAccount;

                switch (filter.Totalization)
                {
                    case TotalizationBy.Account:
                        funcForBalanceByView = GetCreditAuthorizationByAccount;
                        break;

                    case TotalizationBy.Company:
                        funcForBalanceByView = GetCreditAuthorizationByCompany;

                        break;

                    case TotalizationBy.Bank:
                        funcForBalanceByView = GetCreditAuthorizationByCounterparty;

                        break;
                }

                foreach (var diTreasury in resultsResp)
                {
                    var autorizationByFilter = funcForBalanceByView.Invoke(diTreasury, filter, financialLines);

                    // NormalizeResults computed these fields before CreditAuthorization was known,
                    // so they are recomputed here. Example: financing authorization 100,
                    // investment 30, financing outstanding 40, investment outstanding 10 give
                    // CreditAuthorization 70 and FinancingAndInvestmentAvaliability 70 - 40 + 10 =
                    // 40.
                    diTreasury.CreditAuthorization = autorizationByFilter.FinancingAuthorization - autorizationByFilter.InvestmentAuthorization;
                    diTreasury.FinancingAndInvestmentAvaliability = diTreasury.CreditAuthorization - diTreasury.FinancingOutstranding + diTreasury.InvestmentOutstranding;
                    diTreasury.FinancingAuthorization = autorizationByFilter.FinancingAuthorization;
                    diTreasury.InvestmentAuthorization = autorizationByFilter.InvestmentAuthorization;
                    diTreasury.FinancingAvaliability = diTreasury.FinancingAuthorization - diTreasury.FinancingOutstranding;
                    diTreasury.InvestmentAvaliability = diTreasury.InvestmentAuthorization - diTreasury.InvestmentOutstranding;
                    // BankAvailability and IntercoAvaliability come from NormalizeResults and are
                    // not recomputed here.
                    diTreasury.ImmeditateAvailability = diTreasury.BankAvailability + diTreasury.CreditAuthorization - diTreasury.FinancingOutstranding;
                    diTreasury.TheoreticalAvailability = diTreasury.ImmeditateAvailability + diTreasury.InvestmentOutstranding + diTreasury.IntercoAvaliability;
                }
            }

            return resultsResp;
        }

        /// <summary>
        /// For account totalization both authorization kinds are zero, so the credit fields of
        /// account rows stay 0.
        /// </summary>
        private AutorizationLine GetCreditAuthorizationByAccount(DiTreasuryDto diTreasury, DiTreasuryFilter filter, IReadOnlyCollection<BaseFinancialLine> financialLines)
        {
            return new AutorizationLine()
            {
                InvestmentAuthorization = 0,
                FinancingAuthorization = 0
            };
        }

        /// <summary>
        /// Company rows keep lines with no companies, or with a company whose master code equals
        /// the row Name. AuthorizationLine amounts count as investment and CreditLine amounts as
        /// financing, each converted by its average rate.
        /// </summary>
        private AutorizationLine GetCreditAuthorizationByCompany(DiTreasuryDto diTreasury, DiTreasuryFilter filter, IReadOnlyCollection<BaseFinancialLine> financialLines)
        {
            var currencyRepository = IocContainer.Get<IRepository<Currency, string>>();
            var filteredFinLines = financialLines
                .Where(x =>
                    x.Companies.Count == 0 ||
                    x.Companies.Any(y => y.MasterCode == diTreasury.Name));

            // Rates are rebuilt per row from the currencies of the matching lines;
            // filteredFinLines is a deferred Where over the loaded collection, so each of its
            // three uses evaluates it again.
            var rates = new DiTreasuryBalanceCalculation(filter.QuotationPlace, filter.ReferenceCcy, filter.ReportCcy, filteredFinLines.Select(x => x.Currency).ToList());

            var investmentAuthorization = filteredFinLines
                .Where(x => x is AuthorizationLine)
                .Sum(k => GetCompanyAuthorization(k, diTreasury.Name) * rates.GetRate(k.Currency).Avg);

            var financingAuthorization = filteredFinLines
                .Where(x => x is CreditLine)
                .Sum(k => GetCompanyAuthorization(k, diTreasury.Name) * rates.GetRate(k.Currency).Avg);

            return new AutorizationLine()
            {
                FinancingAuthorization = financingAuthorization,
                InvestmentAuthorization = investmentAuthorization
            };
        }

        /// <summary>
        /// Company share of a line: the MainCcyAmount sum of details for that company that have no
        /// counterparty and no transaction type. With no such details and exactly one company on
        /// the line, the whole Amount is used; otherwise the share is 0. Example: a line of 500 for
        /// two companies with no company-only details contributes 0 to each.
        /// </summary>
        private decimal GetCompanyAuthorization(BaseFinancialLine financialLine, string companyCode)
        {
            var detOfCompany = financialLine.Details.Where(x => x.Company != null && x.Company.MasterCode == companyCode && x.Counterparty == null && x.TrnType == null).ToList();

            var result = 0m;

            if (detOfCompany.Count == 0 && financialLine.Companies.Count == 1)
            {
                result = financialLine.Amount;
            }

            if (detOfCompany.Count > 0)
            {
                result = detOfCompany.Sum(x => x.MainCcyAmount);
            }

            return result;
        }

        /// <summary>
        /// Bank rows keep lines whose counterparty bank master code equals the row Name and take
        /// each line's full Amount, without splitting it by details.
        /// </summary>
        private AutorizationLine GetCreditAuthorizationByCounterparty(DiTreasuryDto diTreasury, DiTreasuryFilter filter, IReadOnlyCollection<BaseFinancialLine> financialLines)
        {
            var currencyRepository = IocContainer.Get<IRepository<Currency, string>>();
            var filteredFinLines = financialLines
                .Where(x =>
                    x.CounterpartyBank.MasterCode == diTreasury.Name);

            var rates = new DiTreasuryBalanceCalculation(filter.QuotationPlace, filter.ReferenceCcy, filter.ReportCcy, filteredFinLines.Select(x => x.Currency).ToList());

            var investmentAuthorization = filteredFinLines
                .Where(x => x is AuthorizationLine)
                .Sum(k => k.Amount * rates.GetRate(k.Currency).Avg);

            var financingAuthorization = filteredFinLines
                .Where(x => x is CreditLine)
                .Sum(k => k.Amount * rates.GetRate(k.Currency).Avg);

            return new AutorizationLine()
            {
                FinancingAuthorization = financingAuthorization,
                InvestmentAuthorization = investmentAuthorization
            };
        }

        /// <summary>
        /// Loads candidate lines in two stages: queryable filters on validity at DateTo, companies
        /// and currencies, then an in-memory counterparty filter after materializing. Without
        /// DateTo no validity restriction applies.
        /// </summary>
        private static IReadOnlyCollection<BaseFinancialLine> GetAuthorizationLine(DiTreasuryFilter filter)
        {
            var finLineRepo = IocContainer.Get<IRepository<BaseFinancialLine, long>>();
            var finLine = finLineRepo.Queryable;

            //важно что только одна дата в этих фильтры для тех переон которые мы не можем взять из view model
            if (!string.IsNullOrEmpty(filter.DateTo))
            {
                var atDate = DiDataLoaderHelper.ParseDateFromFilter(filter.DateTo);

                finLine = finLine.Where(x => x.ValidityFrom <= atDate && atDate <= x.ValidityTo);
            }

            // Lines without companies always pass, so they apply to every company.
            if (filter.Companies?.Count > 0)
                finLine = finLine.Where(x => x.Companies.Count == 0 || x.Companies.Any(y => filter.Companies.Contains(y.Master)));

            if (filter.TrnCurrencies?.Count > 0)
                finLine = finLine.Where(x => filter.TrnCurrencies.Contains(x.Currency));

            //предварительная фильтация
            var filteredFinLines = finLine.AsReadOnlyCollection();

            // A line passes if it has no counterparty branches, or if its bank or any of its
            // branches is among the selected counterparties.
            if (filter.ConterParties?.Count > 0)
            {
                var filterConterpartysCodes = filter.ConterParties
                    .Select(y => y.MasterCode)
                    .ToList();

                //фильтрация на уровне памяти
                filteredFinLines = filteredFinLines
                    .Where(x =>
                        x.CounterpartyBranches.Count == 0 ||
                        (filterConterpartysCodes.Contains(x.CounterpartyBank.MasterCode) || //тут важно, что мы ищем либо содержится либо банк либо банковский филиал
                         x.CounterpartyBranches.Any(y => filterConterpartysCodes.Contains(y.MasterCode))))
                    .AsReadOnlyCollection();
            }

            return filteredFinLines;
        }

        /// <summary>
        /// Метод создания дто
        /// </summary>
        private List<DiTreasuryDto> GetBaseDtos(IReadOnlyCollection<string> entityCodes, DateRange range, TreasuryReportViewType viewType)
        {
            // Date view names rows with ToShortDateString, the same format CalculateAccsBalances
            // gives daily rows; entity codes are ignored in that case.
            if (viewType == TreasuryReportViewType.Date)
            {
                return range.Days.Select(x => new DiTreasuryDto { Name = x.ToShortDateString() }).ToList();
            }

            return entityCodes.Select(x => new DiTreasuryDto { Name = x }).ToList();
        }

        /// <summary>
        /// Interco accounts are filtered by owner company and currency, and by related company only
        /// when a company filter is also present; an empty collection means no restriction. The
        /// result is Account2Cash loaded by the interco ids.
        /// </summary>
        private static IReadOnlyList<Account2Cash> GetIntercoAccounts(IReadOnlyCollection<int> cntrPIds, IReadOnlyCollection<int> cmpIds, IReadOnlyCollection<string> currIds)
        {
            var intercoAccounts = IocContainer.Get<IRepository<IntercoAccount, long>>().Queryable;

            if (cmpIds.Count != 0)
            {
                intercoAccounts = intercoAccounts.Where(x => cmpIds.Contains(x.AccOwner.Id));

                if (cntrPIds.Count != 0)
                {
                    intercoAccounts = intercoAccounts.Where(x => x.RelatedCmp != null && cntrPIds.Contains(x.RelatedCmp.Id));
                }
            }

            if (currIds.Count != 0)
            {
                intercoAccounts = intercoAccounts.Where(x => currIds.Contains(x.Currency.Id));
            }

            return IocContainer.Get<IRepository<Account2Cash, long>>().GetByIds(intercoAccounts.Select(x => x.Id).AsReadOnlyCollection());
        }

        /// <summary>
        /// Cash accounts are filtered by owner company, bank of branch and currency, each filter
        /// skipped when its list is empty, then loaded as Account2Cash by id.
        /// </summary>
        private static IReadOnlyList<Account2Cash> GetAccount(IReadOnlyCollection<int> bankIds, IReadOnlyCollection<int> cmpIds, IReadOnlyCollection<string> currIds)
        {
            var accounts = IocContainer.Get<IRepository<Account, long>>().Queryable;

            if (cmpIds.Count != 0)
            {
                accounts = accounts.Where(x => cmpIds.Contains(x.AccOwner.Id));
            }

            if (bankIds.Count != 0)
            {
                accounts = accounts.Where(x => bankIds.Contains(x.Branch.Bank.Id));
            }

            if (currIds.Count != 0)
            {
                accounts = accounts.Where(x => currIds.Contains(x.Currency.Id));
            }

            var idsForReports = accounts.Select(x => x.Id).ToList();

            return IocContainer.Get<IRepository<Account2Cash, long>>().GetByIds(idsForReports);
        }

        /// <summary>
        /// Loads entities of TAcc for the given ids in a single repository call.
        /// </summary>
        private static IReadOnlyCollection<TAcc> GetAccountsFromSequence<TAcc>(IReadOnlyCollection<long> allIds)
            where TAcc : class, IEntity<long>
        {
            return IocContainer.Get<IRepository<TAcc, long>>().GetByIds(allIds);
        }

        /// <summary>
        /// Returns TAcc entities only for ids that also exist as TAccToMap, by joining the two
        /// queries on Id; with IntercoAccount as TAccToMap this picks the interco subset of a mixed
        /// id list. Empty input returns an empty list without querying.
        /// </summary>
        private static List<TAcc> GetAccountsFromSequence<TAcc, TAccToMap>(IReadOnlyCollection<long> allIds)
            where TAcc : class, IEntity<long>
            where TAccToMap : class, IEntity<long>
        {
            if (allIds.Count == 0)
            {
                return new List<TAcc>();
            }

            var foreChildAcc = IocContainer.Get<IRepository<TAcc, long>>().Queryable;

            var finAcc = IocContainer.Get<IRepository<TAccToMap, long>>().Queryable.Where(x => allIds.Contains(x.Id));

            //сначала вытаскиет по первичному ключу, потом по Join. Так как соединения с TAccToMap
            // только записи счетами за которые назначены фин линии

            var finAccRes = finAcc.Join(
                foreChildAcc,
                main => main.Id,
                forJoin => forJoin.Id,
                (_, forJoin) => forJoin).ToList();

            return finAccRes;
        }

        /// <summary>
        /// Builds one DTO per day (Date view) or per totalization group (Entity view) from balances
        /// converted to the report currency plus overdraft authorizations; funcToCreateDto decides
        /// which columns receive the two values.
        /// </summary>
        private List<DiTreasuryDto> CalculateAccsBalances(
            IReadOnlyCollection<Account2Cash> cashAccs,
            DiTreasuryFilter filter,
            DateRange dateRange,
            Func<string, decimal, decimal, DiTreasuryDto> funcToCreateDto,
            bool isForInterco,
            DiTreasuryBalanceCalculation rates)
        {
            BalTypeCashCf balType = ParseDateTypeForBalances(filter.DateType);

            var cashAccIds = cashAccs.Select(x => x.Id);

            List<DiTreasuryDto> results;

            if (filter.ViewType == TreasuryReportViewType.Date)
            {
                results = new List<DiTreasuryDto>(dateRange.Days.Count());

                // Daily balances for the page's range; each entry's Value is flattened and
                // regrouped by date key, so each group holds every account's balance for that day.
                var balances = _casCfhBalanceRepo
                    .GetBalancesForPeriod(balType, cashAccIds, dateRange.Start, dateRange.End, null, true)
                    .SelectMany(x => x.Value)
                    .GroupBy(x => x.Key, x => x.Value);

                var overdraftCalc = new DiTreasuryOverdraftCalculation(rates);

                var authorizationDates = new List<DiTreasuryOverdraftCalculation.AuthorizationResult>();

                //метод получающий овердрафты по датам
                authorizationDates.AddRange(
                    overdraftCalc.GetOverdraftByAccsByEntity(cashAccs, dateRange, isForInterco, TreasuryReportViewType.Date)
                );

                // Account-level overdrafts are always included; company or bank level ones are
                // added only when totalizing by those entities.
                if (filter.Totalization != TotalizationBy.Account)
                {
                    //метод который получает овердрафы по компаниям и банкам которые так же запрашивают журнал авторизации
                    authorizationDates.AddRange(
                        overdraftCalc.GetOverdraftBySelectedEntity(cashAccs, dateRange, filter.Totalization, isForInterco, TreasuryReportViewType.Date)
                    );
                }

                //проходимся по отчетным датам так как рассчет
                foreach (var balance in balances)
                {
                    // Overdrafts are matched by date string, so authorization codes must use the
                    // same ToShortDateString format. Each balance in the day's sum is converted by
                    // its account's currency rate, and First throws if a balance refers to an
                    // account missing from cashAccs.
                    decimal overdraft = authorizationDates
                        .Where(x => x.Code == balance.Key.ToShortDateString())
                        .Sum(y => y.Authorization); //суммируем овердрафты

                    //сразу рассчитываем доступнось к овердарфтам (как сумма овердрафтов даты и записей журнала)
                    var sumAccs = balance.Sum(x => x.Balance *
                                    rates.GetRate(cashAccs.First(y => y.Id == x.AccId).Master.Currency).Avg);

                    results.Add(funcToCreateDto(balance.Key.ToShortDateString(), sumAccs, overdraft));
                }
            }
            else
            {
                // Transaction-date balances ask for on-date values; value-date balances do not.
                var useOnDate = balType == BalTypeCashCf.TransFlow;

                // Single-date balances at dateRange.Start, which Entity view has set to the filter
                // start.
                var balances = _casCfhBalanceRepo
                    .GetBalancesByDate(cashAccIds, dateRange.Start, useOnDate, true)
                    .ToList();

                foreach (var balance in balances) //перенос балансов на дату фильтра
                {
                    // Converts each balance to the report currency in place, so the group sums
                    // below are already converted.
                    balance.CurrentBalance *= rates.GetRate(cashAccs.First(x => x.Id == balance.AccId).Master.Currency).Avg;
                }

                // Groups accounts by the account itself, its owner company or its bank, depending
                // on totalization.
                var groups = cashAccs
                    .GroupBy(ParseTotalizationByToFunc(filter.Totalization, isForInterco))
                    .ToList();

                results = new List<DiTreasuryDto>(groups.Count);

                var overdraftCalc = new DiTreasuryOverdraftCalculation(rates);

                var authorization = new List<DiTreasuryOverdraftCalculation.AuthorizationResult>();

                authorization.AddRange(overdraftCalc.GetOverdraftByAccsByEntity(cashAccs, dateRange, isForInterco, TreasuryReportViewType.Entity));

                if (filter.Totalization != TotalizationBy.Account)
                {
                    authorization.AddRange(overdraftCalc.GetOverdraftBySelectedEntity(cashAccs, dateRange, filter.Totalization, isForInterco, TreasuryReportViewType.Entity));
                }

                //имеем расчитанные овердарфты по все валюте на конечную дату фильтра , так же имеем запись журнала авторизации имеющие овердарфты и суммы по аккаунтами

                //проходимся по группам интересующей нас обьектов (банки, компани или один общий тогда сумма по всем счетам)
                foreach (var accsGroup in groups)
                {
                    // A group's overdraft is the entry coded with the group's own name plus the
                    // entries coded with any member account's name. The key name is excluded from
                    // the second sum so that under account totalization, where the key is the
                    // account, it is not counted twice. Example: bank B with accounts A1 and A2
                    // gives auth(B) + auth(A1) + auth(A2).
                    var overdraft = authorization.Find(x => x.Code == accsGroup.Key.Name)?.Authorization ?? decimal.Zero; //если 0 суммируем только овердрафт

                    var accsGroupNames = accsGroup.Select(z => z.Name).ToList();

                    overdraft += authorization
                        .Where(x => accsGroupNames.Contains(x.Code) && x.Code != accsGroup.Key.Name)
                        .Sum(y => y.Authorization);

                    var accGroupIds = accsGroup.Select(y => y.Id);

                    // Sums the already converted balances of this group's accounts; accounts
                    // without a balance add nothing.
                    var sumAccs = balances.Where(x => accGroupIds.Contains(x.AccId)).Sum(x => x.CurrentBalance);

                    results.Add(funcToCreateDto(accsGroup.Key.Name, sumAccs, overdraft));
                }
            }

            return results;
        }

        /// <summary>
        /// Maps the cash date type to a balance flow type; any other value throws.
        /// </summary>
        private static BalTypeCashCf ParseDateTypeForBalances(CashDateType dateType)
        {
            switch (dateType)
            {
                case CashDateType.Value: return BalTypeCashCf.ValueFlow;
                case CashDateType.Transaction: return BalTypeCashCf.TransFlow;
                default: throw new NotImplementedException(typeof(CashDateType).AssemblyQualifiedName);
            }
        }

        /// <summary>
        /// Returns the grouping key for an account: the account itself, its master's owner company,
        /// or its bank. Bank grouping of interco accounts throws, as does any other totalization.
        /// </summary>
        private static Func<Account2Cash, ISelectByEntity> ParseTotalizationByToFunc(TotalizationBy totalization, bool isInterco)
        {
            switch (totalization)
            {
                case TotalizationBy.Account:
                    return x => x;

                case TotalizationBy.Company:
                    return x => x.Master.AccOwner;

                case TotalizationBy.Bank:
                    if (!isInterco)
                        return x => x.GetAccount().Branch.Bank;

                    throw new NotImplementedException(typeof(TotalizationBy).AssemblyQualifiedName); //если интеркомпани совместно к банкам

                default:
                    throw new NotImplementedException(typeof(TotalizationBy).AssemblyQualifiedName);
            }
        }

        /// <summary>
        /// Date view only: returns true when the page's first day offset is beyond the range's day
        /// difference. Example: a ten-day range (difference 9) with page size 5: page 3 starts at
        /// offset 10 &gt; 9 and is empty, while page 2 starts at 5 and is valid. Entity view always
        /// returns false.
        /// </summary>
        private static bool CheckPaginationValidation(DateTime start, DateTime end, int page, int elOnPageCount, TreasuryReportViewType viewType)
        {
            if (viewType == TreasuryReportViewType.Date)
            {
                var diff = (end - start).Days;

                return diff < elOnPageCount * (page - 1);
            }

            return false;
        }

        //так как сам результат запроса ограничен, так же ограничен и диапазон дат
        private static DateRange GetDateRange(DateTime start, DateTime end, int page, int elOnPageCount, TreasuryReportViewType viewType)
        {
            //ограничение только для entity так как для date можем просто сделать между датами
            if (viewType == TreasuryReportViewType.Entity)
            {
                // Entity view reads balances for the start date only.
                return new DateRange(start, start);
            }

            var diff = (end - start).Days;

            //*0  *50
            var pageStart = elOnPageCount * (page - 1);

            // pageEnd is the offset just after the page's last day.
            var pageEnd = pageStart + elOnPageCount;

            // Example: difference 9, page size 5: page 1 ends at start + 4 and covers offsets 0 to
            // 4; page 2 has pageEnd 10 > 9, so it ends at the filter end and covers offsets 5 to
            // 9.
            var days =
                diff >= pageEnd
                ? start.AddDays(pageEnd - 1)
                : end;

            return new DateRange(start.AddDays(pageStart), days);
        }
        /// <summary>
        /// Returns the cash, interco and DI accounts for the request, plus the paged count and the
        /// codes used to seed entity rows. Accounts named explicitly in the filter are used
        /// directly, paged first in Entity view. Otherwise accounts are derived from companies,
        /// banks, currencies and counterparties, then paged in Entity view. In Date view count
        /// stays 0 and codes stay empty.
        /// </summary>
        private static (IReadOnlyCollection<Account2Cash> accBase, IReadOnlyCollection<Account2Cash> intercoAccBase, IReadOnlyCollection<Account2DI> diAccs, int count, IReadOnlyCollection<string> codes)
            GetAccountsForToSimplifyPaginationByAccount(DiTreasuryFilter filter, int page, int elOnPageRequested, bool isIntercoRequired)
        {
            IReadOnlyCollection<Account2Cash> intercoAccBase = Array.Empty<Account2Cash>();
            IReadOnlyCollection<Account2DI> diAccs = Array.Empty<Account2DI>();
            IReadOnlyCollection<Account2Cash> accBase = Array.Empty<Account2Cash>();
            IReadOnlyCollection<string> codes = Array.Empty<string>();
            var totalCount = 0;

            var totaliz = filter.Totalization;
            var viewType = filter.ViewType;
            var useDiAccs = filter.UseOutstandingBalance;

            IReadOnlyCollection<AccountBaseCompany> accBases = filter.Accounts.ToList().AsReadOnly();

            // The offset counts totalization units: page 3 with 20 per page skips 40 accounts,
            // companies or banks.
            var skipUsingBase = (page - 1) * elOnPageRequested;

            //метод возвращает фильтрованные исходя из входных параметров и жестких флагов
            if (accBases.Count != 0)
            {
                IReadOnlyCollection<AccountBaseCompany> rawAccBase = accBases;

                //получаем скип и тейк и отбрасываем ненужные счета которые не отвечают этим ограничениям (так как мы уже имеем скип и тейк) !-реализовано только для дат тобиш онли для TreasuryReportViewType.Entity
                if (viewType == TreasuryReportViewType.Entity)
                {
                    (accBases, totalCount, codes) = GetPagedAccountsFromBase(accBases, skipUsingBase, elOnPageRequested, totaliz);
                }

                // These ids come from the paged list, so only accounts on the page are loaded.
                var allIds = accBases.Select(x => x.Id).ToList();

                //уже будет селекция по отфильтрованные счетам
                accBase = GetAccountsFromSequence<Account2Cash, Account>(allIds);

                // DI accounts are looked up by the same ids as the selected accounts.
                if (useDiAccs) //уже будет селекция по отфильтрованные счетам
                {
                    diAccs = GetAccountsFromSequence<Account2DI>(allIds);
                }

                if (isIntercoRequired)
                {
                    // The interco subset of the selected ids, found through the join to
                    // IntercoAccount.
                    intercoAccBase = GetAccountsFromSequence<Account2Cash, IntercoAccount>(allIds);
                }
            }
            else
            {
                //в этот раз генерируем сами по параметрам фильтра
                var companiesIds = filter.Companies.Select(x => x.Id).ToArray();
                var bankIds = filter.Banks.Select(x => x.Id).ToArray();
                var currIds = filter.TrnCurrencies.Select(x => x.Id).ToArray();
                var counterPIds = filter.ConterParties.Select(x => x.Id).ToArray();

                // In this branch the cash list covers every matching account, not a single page.
                accBase = GetAccount(bankIds, companiesIds, currIds);

                if (isIntercoRequired)
                {
                    intercoAccBase = GetIntercoAccounts(counterPIds, companiesIds, currIds);
                }

                //метод ''ужатия'' выборки raw значений на основе сгенерированный на основе фильтра счетов
                //всего делать нужно однократно сначала по cash аккаунтам а затем при необходимости изменть выборку по INTERCO
                if (viewType == TreasuryReportViewType.Entity)
                {
                    var allIds = accBase.Select(x => x.Id).ToList();

                    IReadOnlyCollection<AccountBaseCompany> rawAccBase;

                    // Without bank balances the paging base is the DI accounts sharing ids with
                    // the matched cash accounts, plus the interco accounts, so the page counts
                    // only sources that will produce rows.
                    if (!filter.UseBankAccountBalance)
                    {
                        IReadOnlyCollection<Account2DI> diAccCol = new List<Account2DI>();

                        if (useDiAccs)
                        {
                            diAccCol = GetAccountsFromSequence<Account2DI>(allIds);
                        }

                        rawAccBase = diAccCol
                            .Select(x => x.Master)
                            .Union(intercoAccBase.Select(x => x.Master))
                            .ToArray();
                    }
                    else
                    {
                        rawAccBase = accBase.Union(intercoAccBase).Select(x => x.Master).ToArray();
                    }

                    (accBases, totalCount, codes) = GetPagedAccountsFromBase(rawAccBase, skipUsingBase, elOnPageRequested, totaliz);

                    // After paging, the cash and interco lists are reloaded from the page's ids
                    // only.
                    var allDistIds = accBases.Select(x => x.Id).ToArray();

                    accBase = GetAccountsFromSequence<Account2Cash, Account>(allDistIds);

                    if (isIntercoRequired)
                    {
                        intercoAccBase = GetAccountsFromSequence<Account2Cash, IntercoAccount>(allDistIds);
                    }
                }

                // DI accounts are taken for the ids of both the cash and the interco accounts
                // still selected.
                if (useDiAccs)
                {
                    diAccs = GetAccountsFromSequence<Account2DI>(
                        accBase.Select(x => x.Id).Union(intercoAccBase.Select(x => x.Id)).AsReadOnlyCollection()
                    );
                }
            }

            // Cash accounts were still needed above to find DI accounts and to page; they are
            // cleared so that no bank balance rows come from them.
            if (!filter.UseBankAccountBalance)
            {
                accBase = Array.Empty<Account2Cash>();
            }

            return (accBase, intercoAccBase, diAccs, totalCount, codes);
        }

        /// <summary>
        /// Pages by the totalization unit: accounts by code, companies by distinct owner code,
        /// banks by distinct bank code. count is the total number of units and codes holds the
        /// page's units. The accounts returned are all accounts of those units, so a page of 5
        /// companies can return more than 5 accounts.
        /// </summary>
        private static (IReadOnlyCollection<AccountBaseCompany> accsBase, int count, IReadOnlyCollection<string> codes)
            GetPagedAccountsFromBase(IReadOnlyCollection<AccountBaseCompany> accsBase, int skip, int take, TotalizationBy totalization)
        {
            IReadOnlyCollection<string> codes;

            IReadOnlyCollection<AccountBaseCompany> resultData;

            int count;

            switch (totalization)
            {
                case TotalizationBy.Account:

                    resultData = Array.AsReadOnly(accsBase.OrderBy(x => x.Code).Skip(skip).Take(take).ToArray());

                    codes = resultData.Select(x => x.Code).ToArray();

                    count = accsBase.Count;

                    break;

                case TotalizationBy.Company:

                    var allCodes = accsBase
                        .Select(x => x.AccOwner.Code)
                        .Distinct()
                        .OrderBy(x => x)
                        .ToArray();

                    count = allCodes.Length;

                    codes = allCodes.Skip(skip).Take(take).ToArray();

                    resultData = Array.AsReadOnly(accsBase.Where(x => codes.Contains(x.AccOwner.Code)).ToArray());

                    break;

                case TotalizationBy.Bank:

                    // Bank paging reloads the ids as Account to reach the branch's bank; ids with
                    // no Account entity produce no account.
                    var accs = GetAccountsFromSequence<Account>(accsBase.Select(x => x.Id).AsReadOnlyCollection());

                    var allBanksCode = accs
                        .Select(x => x.Branch.Bank.Code)
                        .Distinct()
                        .OrderBy(x => x)
                        .ToArray();

                    count = allBanksCode.Length;

                    codes = allBanksCode.Skip(skip).Take(take).ToArray();

                    resultData = Array.AsReadOnly(accs.Where(x => codes.Contains(x.Branch.Bank.Code)).ToArray());

                    break;

                default:
                    // Any other totalization value throws.
                    throw new NotImplementedException(typeof(TreasuryReportViewType).ToString());
            }

            return (resultData, count, codes);
        }

        /// <summary>
        /// Merges rows with the same Name by summing each base column, drops a null Name group, and
        /// derives the availability fields. Example: seed row A1 plus a balance row A1 with
        /// BankAccountOverdraft 200 and OverdraftAuthority 50 become one row with BankAvailability
        /// 250. CreditAuthorization is not summed, so ReadData recomputes the fields that use it.
        /// </summary>
        private static IEnumerable<DiTreasuryDto> NormalizeResults(IEnumerable<DiTreasuryDto> results) //убираем значения NULL для группировки
        {
            var and = results
                .GroupBy(x => x.Name)
                .Where(x => x.Key != null)
                .Select(x =>
                {
                    var result = new DiTreasuryDto()
                    {
                        Name = x.Key,
                        OverdraftAuthority = x.Sum(z => z.OverdraftAuthority),
                        BankAccountOverdraft = x.Sum(z => z.BankAccountOverdraft),
                        FinancingOutstranding = x.Sum(z => z.FinancingOutstranding),
                        InvestmentOutstranding = x.Sum(z => z.InvestmentOutstranding),
                        FinancingAuthorization = x.Sum(z => z.FinancingAuthorization),
                        InvestmentAuthorization = x.Sum(z => z.InvestmentAuthorization),
                        IntercoOverdraftAuthorization = x.Sum(z => z.IntercoOverdraftAuthorization),
                        IntercoAccountBalances = x.Sum(z => z.IntercoAccountBalances)
                    };

                    result.BankAvailability = result.OverdraftAuthority + result.BankAccountOverdraft;

                    result.FinancingAvaliability = result.FinancingAuthorization - result.FinancingOutstranding;

                    result.InvestmentAvaliability = result.InvestmentAuthorization - result.InvestmentOutstranding;

                    result.FinancingAndInvestmentAvaliability = result.CreditAuthorization - result.FinancingOutstranding + result.InvestmentOutstranding;

                    result.IntercoAvaliability = result.IntercoAccountBalances + result.IntercoOverdraftAuthorization;

                    result.ImmeditateAvailability = result.BankAvailability + result.CreditAuthorization - result.FinancingOutstranding;

                    result.TheoreticalAvailability = result.ImmeditateAvailability + result.InvestmentOutstranding + result.IntercoAvaliability;

                    // RealAvailability is set only here; ReadData does not recompute it.
                    result.RealAvailability = result.BankAccountOverdraft - result.FinancingOutstranding + result.InvestmentOutstranding + result.IntercoAccountBalances;

                    return result;
                });

            return and;
        }

        /// <summary>
        /// Holder for the two authorization totals that the per-totalization methods pass back to
        /// ReadData.
        /// </summary>
        private class AutorizationLine
        {
            public decimal FinancingAuthorization { get; set; }

            public decimal InvestmentAuthorization { get; set; }
        }
    }
}

/*
 * Serves OData GET functions that return cash account balances over a date window, either per
 * account or summed per company or per bank. Each public action builds the account set as a map
 * from account id to currency id: one account by key, the accounts chosen by the request's query
 * options, or accounts grouped under an aggregate entity. That map goes through either the
 * cash-flow or the bank-transaction balance pipeline. Per-account rows then get account codes
 * attached, while aggregate requests sum the rows per entity and date. GetBalancesResult resolves
 * the date window, reads per-period balances from the matching repository and converts them to the
 * display currency.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.OData.DTO;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using FastEnumUtility;
using Microsoft.AspNet.OData;
using Microsoft.AspNet.OData.Query;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.OData.Controllers;
using MiroLin.OData.Controllers.Helpers;
using MiroLin.OData.Extensions;
using MiroLin.Tech.BL.BalanceEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Web.Http;

namespace BRADEREX.Cash.BL.OData.Controllers
{
    /// <summary>
    /// Every action here is a GET function; the Cf and Bnk families differ only in which balance
    /// pipeline they pass on.
    /// </summary>
    public class Account2CashODataController : NextODataController<Account2Cash, long>
    {
        /// <summary>
        /// Used only when request query options are applied to the account queryable, in both
        /// account-selection helpers.
        /// </summary>
        private readonly ODataQuerySettings _settings;

        public Account2CashODataController(IRepository<Account2Cash, long> helper, IReferenceManager referenceManager, ODataQuerySettings settings) : base(helper, referenceManager)
        {
            _settings = settings;
        }

        [HttpGet]
        public IHttpActionResult CfBalance(long key, string displayCurrency, string from, string to, string by)
        {
            // The single account is paired with its master's currency id, so the pipeline receives
            // a one-entry map.
            var account = Repository.Get(key);
            return Ok(BalanceByAccountImplementation(CfBalanceImpl(new Dictionary<long, string> { { account.Id, account.Master.Currency.Id } }, from, to, by, displayCurrency)));
        }

        [HttpGet]
        public IHttpActionResult CfBalance(string displayCurrency, string from, string to, string by)
        {
            // The account set comes from GetAccountIds, so query options on the request narrow
            // which accounts are reported.
            return Ok(BalanceByAccountImplementation(CfBalanceImpl(GetAccountIds(), from, to, by, displayCurrency)));
        }

        [HttpGet]
        public IHttpActionResult CfBalance(string displayCurrency)
        {
            // Passing null for from, to and by makes the pipeline use its default date window and
            // default(DateType).
            return Ok(BalanceByAccountImplementation(CfBalanceImpl(GetAccountIds(), null, null, null, displayCurrency)));
        }

        [HttpGet]
        public IHttpActionResult CfBalanceByCompany(string companyIds, string displayCurrency, string from, string to, string by)
        {
            // Checked here because the ids are only split later, inside the deferred lambda, where
            // a null would surface as a less clear exception.
            if (companyIds == null)
                throw new ArgumentNullException(nameof(companyIds));

            // CfBalanceImpl fits the Func parameter because its IReadOnlyCollection result is
            // assignable to IEnumerable.
            return Ok(BalanceByCompanyImplementation(CfBalanceImpl, companyIds, displayCurrency, from, to, by));
        }

        [HttpGet]
        public IHttpActionResult CfBalanceByBank(string bankIds, string displayCurrency, string from, string to, string by)
        {
            if (bankIds == null)
                throw new ArgumentNullException(nameof(bankIds));

            return Ok(BalanceByBankImplementation(CfBalanceImpl, bankIds, displayCurrency, from, to, by));
        }


        [HttpGet]
        public IHttpActionResult BnkBalance(long key, string displayCurrency, string from, string to, string by)
        {
            var account = Repository.Get(key);
            return Ok(BalanceByAccountImplementation(BnkBalanceImpl(new Dictionary<long, string> { { account.Id, account.Master.Currency.Id } }, from, to, by, displayCurrency)));
        }

        [HttpGet]
        public IHttpActionResult BnkBalance(string displayCurrency, string from, string to, string by)
        {
            return Ok(BalanceByAccountImplementation(BnkBalanceImpl(GetAccountIds(), from, to, by, displayCurrency)));
        }

        [HttpGet]
        public IHttpActionResult BnkBalance(string displayCurrency)
        {
            return Ok(BalanceByAccountImplementation(BnkBalanceImpl(GetAccountIds(), null, null, null, displayCurrency)));
        }

        [HttpGet]
        public IHttpActionResult BnkBalanceByCompany(string companyIds, string displayCurrency, string from, string to, string by)
        {
            if (companyIds == null)
                throw new ArgumentNullException(nameof(companyIds));

            return Ok(BalanceByCompanyImplementation(BnkBalanceImpl, companyIds, displayCurrency, from, to, by));
        }

        [HttpGet]
        public IHttpActionResult BnkBalanceByBank(string bankIds, string displayCurrency, string from, string to, string by)
        {
            if (bankIds == null)
                throw new ArgumentNullException(nameof(bankIds));

            return Ok(BalanceByBankImplementation(BnkBalanceImpl, bankIds, displayCurrency, from, to, by));
        }

        private IReadOnlyCollection<BalanceResultDTO> CfBalanceImpl(IDictionary<long, string> ids, string from, string to, string by,
            string displayCurrency)
        {
            // The by argument is parsed case-insensitively as a DateType name; without it the
            // enum's default value is used.
            var type = by != null ? FastEnum.Parse<DateType>(by, true) : default(DateType);

            // Instantiates the shared pipeline with the cash-flow repository, balance and status
            // types, mapping the date type through ConvertToCashCf.
            return GetBalancesResult<IAccountCfBalanceRepository, AccountBalanceCf, Account2Cash, CashFlow, long, CashFlowStatus, BalTypeCashCf>(
                displayCurrency, ids, from, to, type, DateTypeConverter.ConvertToCashCf);
        }

        private IReadOnlyCollection<BalanceResultDTO> BnkBalanceImpl(IDictionary<long, string> ids, string from, string to, string by,
            string displayCurrency)
        {
            var type = by != null ? FastEnum.Parse<DateType>(by, true) : default(DateType);

            // Same as the cash-flow variant but over bank transactions, with ConvertToCashBnk
            // supplying the balance type.
            return GetBalancesResult<IAccountBnkBalanceRepository, AccountBalanceBnk, Account2Cash, BankTransaction, long, ReconciledEntityDefStatus, BalTypeCashBnk>(
                displayCurrency, ids, from, to, type, DateTypeConverter.ConvertToCashBnk);
        }

        private IEnumerable<AccountBalanceResultDTO> BalanceByAccountImplementation(IReadOnlyCollection<BalanceResultDTO> balanceResultDTOs)
        {
            var accountIds = balanceResultDTOs.Select(b => b.AccountId).Distinct();
            // Codes are loaded in one query for the distinct accounts; every result row's account
            // must be among them, since the indexer below has no fallback.
            var codes = Repository.Queryable.Where(acc => accountIds.Contains(acc.Id)).ToDictionary(k => k.Id, v => v.Master.Code);

            // The projection is lazy and runs when the response is enumerated, by which point the
            // codes dictionary is already filled.
            return balanceResultDTOs.Select(b => new AccountBalanceResultDTO(b, codes[b.AccountId]));
        }

        private IEnumerable<BalanceResultWithCodeDTO> BalanceByCompanyImplementation(Func<IDictionary<long, string>, string, string, string, string, IEnumerable<BalanceResultDTO>> balanceImplementationFunc,
            string companyIds, string displayCurrency, string from, string to, string by)
        {
            return BaseBalanceByAggregateImplementation(balanceImplementationFunc, () =>
            {
                // The ids are a comma-separated integer list, for example "3,7" gives 3 and 7;
                // text that is not an integer makes int.Parse throw.
                var parsedCompanyIds = companyIds.Split(',').Select(int.Parse);
                // Accounts are grouped by their master's account owner, giving one aggregate per
                // requested company that has matching accounts.
                return GetAggregateEntityWithAccounts<Company, int>(e => parsedCompanyIds.Any(compId => compId == e.Master.AccOwner.Id), e => e.Master.AccOwner).ToList();
            }, displayCurrency, from, to, by);
        }

        private IEnumerable<BalanceResultWithCodeDTO> BalanceByBankImplementation(Func<IDictionary<long, string>, string, string, string, string, IEnumerable<BalanceResultDTO>> balanceImplementationFunc,
            string bankIds, string displayCurrency, string from, string to, string by)
        {
            return BaseBalanceByAggregateImplementation(balanceImplementationFunc, () =>
            {
                var parsedBankIds = bankIds.Split(',').Select(int.Parse);
                // An account whose GetAccount() is null compares unequal to every id and is
                // filtered out, so the group key selector never dereferences null.
                return GetAggregateEntityWithAccounts<Bank, int>(e => parsedBankIds.Any(bankId => bankId == e.GetAccount()?.Branch.Bank.Id), e => e.GetAccount().Branch.Bank).ToList();
            }, displayCurrency, from, to, by);
        }

        private static IEnumerable<BalanceResultWithCodeDTO> BaseBalanceByAggregateImplementation(Func<IDictionary<long, string>, string, string, string, string, IEnumerable<BalanceResultDTO>> balanceImplementationFunc,
            Func<IReadOnlyCollection<AggregateEntityWithAccounts<int>>> getAgreggateEntities, string displayCurrency, string from, string to, string by)
        {
            var resList = new List<BalanceResultWithCodeDTO>();

            // Built once and reused for every date group below.
            var aggregateEntities = getAgreggateEntities();

            // Each account belongs to one group, so merging the per-entity maps yields distinct
            // keys; balances for all accounts are fetched in one call, then grouped by date and
            // date type.
            foreach (var group in balanceImplementationFunc(aggregateEntities.SelectMany(x => x.AccountsWithCurrencyDict)
                .ToDictionary(e => e.Key, e => e.Value), from, to, by, displayCurrency).GroupBy(x => new { x.Date, x.DateType }))
            {
                // A row is produced for every entity in every date group, e.g. 2 companies and 3
                // dates give 6 rows; an entity with no balances on a date gets 0, the sum of an
                // empty set.
                foreach (var aggregateEntity in aggregateEntities)
                {
                    resList.Add(new BalanceResultWithCodeDTO
                    {
                        Balance = group.Where(res => aggregateEntity.AccountsWithCurrencyDict.ContainsKey(res.AccountId)).Sum(e => e.Balance),
                        Id = aggregateEntity.AggregateEntityId,
                        Code = aggregateEntity.AggregateEntityCode,
                        Date = group.Key.Date,
                        DateType = group.Key.DateType
                    });
                }
            }

            return resList;
        }

        /// <summary>
        /// Returns one entry per distinct grouping entity, holding its id, its code and a map of
        /// its accounts to their currency ids.
        /// </summary>
        private List<AggregateEntityWithAccounts<TId>> GetAggregateEntityWithAccounts<TEntity, TId>(Func<Account2Cash, bool> whereFunc, Func<Account2Cash, TEntity> groupBy) 
            where TEntity: IEntity<TId>, IEntityWithCode
        {
            var query = Repository.Queryable;

            // Query options are fetched per request, so the account set depends on the caller's
            // filter and paging.
            var options = Request.GetValidFunctionODataQueryOptions<Account2Cash>();
            // With no valid OData options, the account set is capped at the first 100 matching
            // accounts ordered by master code. With options, their filter and paging define the set
            // instead.
            var accounts = options != null ?
                ((IQueryable<Account2Cash>)options.ApplyTo(query, _settings)).Where(whereFunc) :
                query.OrderBy(e => e.Master.Code).Where(whereFunc).Take(100);

            // whereFunc is a delegate rather than an expression, so filtering and grouping run in
            // memory.
            return accounts.GroupBy(groupBy)
                        .Select(gr => new AggregateEntityWithAccounts<TId>
                        {
                            AggregateEntityId = gr.Key.Id,
                            AggregateEntityCode = gr.Key.Code,
                            AccountsWithCurrencyDict = gr.ToDictionary(e => e.Id, e => e.Master.Currency.Id)
                        }).ToList();
        }

        /// <summary>
        /// Selects accounts the same way as the aggregate helper but without a predicate, keyed by
        /// account id with the master currency id as value.
        /// </summary>
        private IDictionary<long, string> GetAccountIds()
        {
            var query = Repository.Queryable;

            var options = Request.GetValidFunctionODataQueryOptions<Account2Cash>();
            query = options != null ?
            (IQueryable<Account2Cash>)options.ApplyTo(query, _settings) :
                query.OrderBy(e => e.Master.Code).Take(100);

            // Materialising here runs the query once; account ids are unique, so the dictionary
            // keys cannot clash.
            return query.ToDictionary(e => e.Id, e => e.Master.Currency.Id);
        }

        /// <summary>
        /// Shared by both balance families; the type parameters pick the repository, balance
        /// entity, statement and status types, while converter maps the request's DateType to that
        /// repository's balance type.
        /// </summary>
        private static IReadOnlyCollection<BalanceResultDTO> GetBalancesResult<TRepo, TAccBal, TAcc, TSt, TStId, TStatusEnum, TBalType>(
            string displayCurrency, IDictionary<long, string> accountCurrencyDict, string from, string to, DateType type, Func<DateType, TBalType> converter)
                where TRepo : IAccountBalanceBaseRepository<TAccBal, TAcc, TSt, TStId, TStatusEnum, TBalType>
                where TAccBal : AccountBalanceBase<TAcc>
                where TAcc : IEntity<long>
                where TSt : EntityVersioned<TStId>
                where TStId : IEquatable<TStId>
                where TStatusEnum : struct, Enum
                where TBalType : struct, Enum
        {
            // An empty or missing bound falls back to a fixed sliding-date expression evaluated by
            // ParseDateTime.
            DateTime dateFrom = !string.IsNullOrEmpty(from) ? ParseDateTime(from) : ParseDateTime("CD-10D[C]");
            DateTime dateTo = !string.IsNullOrEmpty(to) ? ParseDateTime(to) : ParseDateTime("CD+10D[C]");

            // Rates are looked up for the currencies of all requested accounts, keyed by currency
            // id.
            var currencyRates = CurrencyRateHelper.GetCurrencyAverageRates(displayCurrency, accountCurrencyDict.Values);

            // The repository returns nested dictionaries; their inner values are flattened into
            // one list of balance rows.
            var balanceResults = IocContainer.Get<TRepo>()
                .GetBalancesForPeriod(converter(type), accountCurrencyDict.Keys, dateFrom, dateTo, null, true)
                .Values.SelectMany(e => e.Values).ToList();

            // With no rates returned, balances are left in each account's own currency.
            if (currencyRates.Count > 0)
            {
                foreach (var balRes in balanceResults)
                {
                    // Each balance is scaled by its account currency's rate, e.g. 100 at a rate of
                    // 0.9 becomes 90; a non-empty rate map must cover every account currency.
                    balRes.Balance *= currencyRates[accountCurrencyDict[balRes.AccId]];
                }
            }

            // DateType on the DTO is the requested type, not the converted repository balance
            // type.
            return balanceResults.ConvertAll(e =>
                new BalanceResultDTO
                {
                    AccountId = e.AccId,
                    Balance = e.Balance,
                    Date = e.Date,
                    DateType = type
                }
            );
        }

        private static DateTime ParseDateTime(string value)
        {
            // A string that parses as a date under invariant culture is used as is; anything else
            // is evaluated as a sliding-date expression.
            return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var res) ? res : SlidingDateCalculator.CalculateDateRaw(value);
        }
    }
}

/*
 * Serves HTTP GET endpoints that return account balances over a date range, either per account or
 * summed per company or bank, read from general-ledger or bank-statement balance storage. Each
 * endpoint first picks its accounts (one by key, an OData-filtered list, or those owned by given
 * companies or banks) as a map from account Id to currency Id. GetBalancesResult then reads
 * balances for those accounts and converts them into the display currency with average rates.
 * Per-account results are labelled with account codes, while grouped results are summed per entity
 * and date. Without OData query options, account selection is ordered by master code and capped at
 * 100.
 */
using Microsoft.AspNet.OData.Query;
using MiroLin.OData.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.OData.DTO;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.OData.Controllers;
using MiroLin.OData.Controllers.Helpers;
using MiroLin.Tech.BL.BalanceEngine;

namespace BRADEREX.Reconciliation.BL.OData.Controllers
{
    /// <summary>
    /// The GL endpoints read through IAccountBalanceGlRepository and the Bnk endpoints through
    /// IAccountBalanceRepository; all of them request the BalTypeRec.BookTp balance type.
    /// </summary>
    public class Account2RecODataController : NextODataController<Account2Rec, long>
    {
        /// <summary>
        /// Passed to ODataQueryOptions.ApplyTo whenever a request carries OData options, so it
        /// governs how those options are applied to the account query.
        /// </summary>
        private readonly ODataQuerySettings _settings;

        public Account2RecODataController(IRepository<Account2Rec, long> helper, IReferenceManager referenceManager, ODataQuerySettings settings) : base(helper, referenceManager)
        {
            _settings = settings;
        }

        /// <summary>
        /// Balance for one account by key; its currency comes from the account's master record and
        /// is the only entry in the map sent to GetBalancesResult.
        /// </summary>
        [HttpGet]
        public IHttpActionResult GLBalance(long key,
            string displayCurrency,
            string from,
            string to)
        {
            var entity = Repository.Get(key);
            var resultDictionary = new Dictionary<long, string> { { entity.Id, entity.Master.Currency.Id } };
            var balances = GetBalancesResult<IAccountBalanceGlRepository, AccountBalanceGl, GlAccount2Rec, GlStatement, long, BalTypeRec>(displayCurrency, resultDictionary,
                from, to, BalTypeRec.BookTp);

            return Ok(BalanceByAccountImplementation(balances));
        }

        /// <summary>
        /// Balances for the OData-selected accounts, or the first 100 by code; passing null dates
        /// makes GetBalancesResult fall back to its default sliding period.
        /// </summary>
        [HttpGet]
        public IHttpActionResult GLBalance(string displayCurrency)
        {

            var accConversionResult = GetAccountIds();
            var balances = GetBalancesResult<IAccountBalanceGlRepository, AccountBalanceGl, GlAccount2Rec, GlStatement, long, BalTypeRec>(displayCurrency, accConversionResult,
                null, null, BalTypeRec.BookTp);

            return Ok(BalanceByAccountImplementation(balances));
        }

        /// <summary>
        /// Same selection as the single-argument overload, but with a caller-given period; an empty
        /// from or to string still falls back to the default for that end.
        /// </summary>
        [HttpGet]
        public IHttpActionResult GLBalance(string displayCurrency,
            string from,
            string to)
        {

            var accConversionResult = GetAccountIds();
            var balances = GetBalancesResult< IAccountBalanceGlRepository, AccountBalanceGl, GlAccount2Rec, GlStatement, long, BalTypeRec>(displayCurrency, accConversionResult,
                from, to, BalTypeRec.BookTp);

            return Ok(BalanceByAccountImplementation(balances));
        }

        /// <summary>
        /// Builds the account-to-currency map for the list endpoints. This map is both the set of
        /// accounts queried and the lookup that GetBalancesResult uses to find each balance's
        /// conversion rate.
        /// </summary>
        private IDictionary<long, string> GetAccountIds()
        {
            IQueryable<Account2Rec>
              query = Repository.Queryable;


            var options = Request.GetValidFunctionODataQueryOptions<Account2Rec>();
            // With OData options the client's filter, ordering and paging apply and no 100-row cap
            // is added here; without them the result is deterministic by code and limited to 100.
            query = (options == null)
                ? query.OrderBy(e => e.Master.Code).Take(100)
                : (IQueryable<Account2Rec>)options.ApplyTo(query, _settings);
            // Running ToDictionary materialises the query, so the account rows are read here,
            // before any balance lookup.
            var accConversionResult = query.ToDictionary(e => e.Id, e => e.Master.Currency.Id);
            return accConversionResult;
        }

        /// <summary>
        /// Returns one entry per grouping entity (company or bank) with its Id, code and the
        /// currency map of its accounts. whereFunc chooses which accounts take part, and groupBy
        /// maps each account to its entity.
        /// </summary>
        private List<AggregateEntityWithAccounts<TId>> GetAggregateEntityWithAccounts<TEntity, TId>
            (Func<Account2Rec, bool> whereFunc, Func<Account2Rec, TEntity> groupBy)
            where TEntity : IEntity<TId>, IEntityWithCode
        {
            IQueryable<Account2Rec>
              query = Repository.Queryable;

            var options = Request.GetValidFunctionODataQueryOptions<Account2Rec>();
            var accounts = (options == null)
                ? query.Where(whereFunc).OrderBy(e => e.Master.Code).Take(100)
                : ((IQueryable<Account2Rec>)options.ApplyTo(query, _settings)).Where(whereFunc);

            // Whereand GroupBy take Func delegates, so this filter and grouping run in memory on
            // the rows fetched. Without OData options the filter runs before the cut to at most
            // 100 accounts; with options it sees whatever the options leave. Each account lands in
            // exactly one group, so the accounts of different groups never overlap.
            var aggregateEntityWithAccountsList = accounts
                .GroupBy(groupBy)
                .Select(gr => new AggregateEntityWithAccounts<TId>
                {

                    AggregateEntityId = gr.Key.Id,
                    AggregateEntityCode = gr.Key.Code,
                    AccountsWithCurrencyDict = gr.ToDictionary(e => e.Id, e => e.Master.Currency.Id)
                }).ToList();
            return aggregateEntityWithAccountsList;
        }

        /// <summary>
        /// Attaches each account's master code to its balance rows. All codes are fetched in one
        /// query over the distinct account Ids, rather than one query per row.
        /// </summary>
        private IEnumerable<AccountBalanceResultDTO> BalanceByAccountImplementation(  
            IReadOnlyCollection<BalanceResultDTO> balanceResultDTOs)
        {
            var accountIds = balanceResultDTOs.Select(b => b.AccountId).Distinct();
            var codes = Repository.Queryable.Where(acc => accountIds.Contains(acc.Id)).ToDictionary(k => k.Id, v => v.Master.Code);
            // The projection is deferred, so the result DTOs are built only when the response is
            // enumerated, while the codes dictionary already holds its values.
            var actualResults =balanceResultDTOs.Select(b => new AccountBalanceResultDTO(b,codes[b.AccountId]));
            return actualResults;
        }

        /// <summary>
        /// companyIds is a comma-separated list, for example "3,7" becomes [3, 7]. Accounts are
        /// kept when their master's AccOwner Id is in that list and are grouped by that owner.
        /// </summary>
        private IEnumerable<BalanceResultWithCodeDTO> BalanceByCompanyImplementation
            <TRepo,TAccBal, TAcc, TSt,TStId, TBalType>(string displayCurrency, string companyIds, 
            string from, string to, TBalType type)
            where TRepo : IAccountBalanceBaseRepositoryRec<TAccBal, TAcc, TSt, TStId, TBalType>
            where TAccBal : AccountBalanceBaseRec<TAcc>
            where TAcc : IEntity<long>
            where TSt : EntityVersioned<TStId>
            where TStId : IEquatable<TStId>
            where TBalType : struct, Enum
        {
            if (companyIds == null) throw new ArgumentNullException(nameof(companyIds));
            // An empty or non-numeric entry, such as the middle of "3,,7", makes int.Parse throw
            // FormatException before any data is read.
            var parsedCompanyIds = companyIds.Split(',').Select(int.Parse).ToList();
            // The lambda defers the account query until BaseBalanceImplementation invokes it, so
            // argument checks and parsing finish first.
            return BaseBalanceImplementation<TRepo,TAccBal, TAcc, TSt, TStId, TBalType>(displayCurrency, 
                from, to, type,
                () => GetAggregateEntityWithAccounts<Company, int>(
                    e => parsedCompanyIds.Any(compId => compId == e.Master.AccOwner.Id), 
                    e => e.Master.AccOwner));
        }

        /// <summary>
        /// Same flow as the company version, but accounts match and group on the bank of their
        /// master's branch, and bankIds are parsed the same way.
        /// </summary>
        private IEnumerable<BalanceResultWithCodeDTO> BalanceByBankImplementation
            <TRepo, TAccBal, TAcc, TSt, TStId, TBalType>(string displayCurrency, string bankIds, string from, string to, TBalType type)
            where TRepo : IAccountBalanceBaseRepositoryRec<TAccBal, TAcc, TSt, TStId, TBalType>
            where TAccBal : AccountBalanceBaseRec<TAcc>
            where TAcc : IEntity<long>
            where TSt : EntityVersioned<TStId>
            where TStId : IEquatable<TStId>
            where TBalType : struct, Enum
        {
            if (bankIds == null) throw new ArgumentNullException(nameof(bankIds));
            var parsedBankIds = bankIds.Split(',').Select(int.Parse).ToList();
            return BaseBalanceImplementation<TRepo, TAccBal, TAcc, TSt, TStId, TBalType>(displayCurrency, 
                from, to, type,
                () => GetAggregateEntityWithAccounts<Bank, int>(
                e => parsedBankIds.Any(compId => compId == e.Master.Branch.Bank.Id),
                e => e.Master.Branch.Bank));
        }

        /// <summary>
        /// Shared by the company and bank paths. It fetches the groups, reads balances for all
        /// their accounts in one call, then produces one summed row per date and entity.
        /// </summary>
        private static IEnumerable<BalanceResultWithCodeDTO> BaseBalanceImplementation<TRepo, TAccBal, TAcc, TSt, TStId, TBalType>(
            string displayCurrency, string from, string to, TBalType type,
            Func<IReadOnlyCollection<AggregateEntityWithAccounts<int>>> getAgreggateEntities)
            where TRepo : IAccountBalanceBaseRepositoryRec<TAccBal, TAcc, TSt, TStId, TBalType>
            where TAccBal : AccountBalanceBaseRec<TAcc>
            where TAcc : IEntity<long>
            where TSt : EntityVersioned<TStId>
            where TStId : IEquatable<TStId>
            where TBalType : struct, Enum
        {
            var resultList = new List<BalanceResultWithCodeDTO>();
            var aggregateEntities = getAgreggateEntities();
            // Merging every group's map into one dictionary works because an account sits in only
            // one group, so no key repeats and a single balance query covers all groups.
            var balanceResultDTOs = GetBalancesResult<TRepo, TAccBal, TAcc, TSt, TStId, TBalType>(displayCurrency, aggregateEntities
                    .SelectMany(x => x.AccountsWithCurrencyDict)
                    .ToDictionary(e => e.Key, e => e.Value),
                from, to, type);
            // The loops give dates times entities rows: two dates and three companies yield six
            // rows. An entity with no balance on a date still gets a row, because Sum of an empty
            // sequence is 0.
            foreach (var grDate in balanceResultDTOs.GroupBy(x => x.Date))
            {
                foreach (var aggregateEntity in aggregateEntities)
                {
                    // Balances are summed after GetBalancesResult has converted them, so accounts
                    // in different currencies add up in the display currency. Date drops the time
                    // part of the group key.
                    resultList.Add(new BalanceResultWithCodeDTO
                    {
                        Balance = grDate.Where(res => aggregateEntity.AccountsWithCurrencyDict.ContainsKey(res.AccountId)).Sum(e => e.Balance),
                        Id = aggregateEntity.AggregateEntityId,
                        Code = aggregateEntity.AggregateEntityCode,
                        Date = grDate.Key.Date
                    });
                }
            }

            return resultList;
        }

        /// <summary>
        /// Resolves TRepo from IocContainer and asks it for type-filtered balances of the given
        /// accounts between the two parsed dates.
        /// </summary>
        private static IReadOnlyCollection<BalanceResultDTO> GetBalancesResult<TRepo, TAccBal, TAcc, TSt, TStId, TBalType>(string displayCurrency,
            IDictionary<long, string> accountCurrencyDict,
            string from, string to, TBalType type)
            where TRepo : IAccountBalanceBaseRepositoryRec<TAccBal, TAcc, TSt, TStId, TBalType>
            where TAccBal : AccountBalanceBaseRec<TAcc>
            where TAcc : IEntity<long>
            where TSt : EntityVersioned<TStId>
            where TStId : IEquatable<TStId>
            where TBalType : struct, Enum
        {
            var accIds = accountCurrencyDict.Keys;

            // A missing bound falls back to a fixed sliding-date expression that is resolved by
            // ParseDateTime on each call, so the default window moves with the current date.
            var fromDate = !string.IsNullOrEmpty(from) ? ParseDateTime(from) : ParseDateTime("CD-10D[C]");
            var toDate = !string.IsNullOrEmpty(to) ? ParseDateTime(to) : ParseDateTime("CD+10D[C]");

            // The rate lookup gets the currency of every account, with repeats, and returns a
            // dictionary keyed by currency Id, which the multiplication below indexes.
            var currencyDict =
                BRADEREX.GeneralSetup.BL.CurrencyRateHelper.GetCurrencyAverageRates(displayCurrency,
                    accountCurrencyDict.Values);
            var result = IocContainer.Get<TRepo>().GetBalancesForPeriod(type, accIds, fromDate, toDate);
            // Flattens the two-level result returned by the repository into one list of balance
            // entries across all accounts.
            var actualResults = result.Values.SelectMany(e => e.Values).ToList();
            // When no rates come back, balances are left in each account's own currency.
            if (currencyDict.Count > 0)
            {
                foreach (var result1 in actualResults)
                {
                    // Changes the entry in place: an account whose currency rate is 1.2 turns a
                    // balance of 100 into 120. The account Id leads to its currency Id, which
                    // leads to the rate.
                    result1.Balance *= currencyDict[accountCurrencyDict[result1.AccId]];
                }
            }

            // Copies only the account Id, converted balance and date into a transport DTO.
            return actualResults.ConvertAll<BalanceResultDTO>(e =>
                new BalanceResultDTO { AccountId = e.AccId, Balance = e.Balance, Date = e.Date });
        }

        /// <summary>
        /// GL balances summed per company and per date for the comma-separated company Ids.
        /// </summary>
        [HttpGet]
        public IHttpActionResult GLBalanceByCompany(string companyIds,
            string displayCurrency, string from,
            string to)
        {
            var results = this.
                BalanceByCompanyImplementation
                <IAccountBalanceGlRepository, AccountBalanceGl, GlAccount2Rec, GlStatement, long, BalTypeRec>
                (displayCurrency, companyIds, from, to, BalTypeRec.BookTp);

            return Ok(results);
        }

        /// <summary>
        /// GL balances summed per bank and per date for the comma-separated bank Ids.
        /// </summary>
        [HttpGet]
        public IHttpActionResult GLBalanceByBank(string bankIds,
            string displayCurrency, string from,
            string to)
        {
            var results = this.
                BalanceByBankImplementation
                    <IAccountBalanceGlRepository, AccountBalanceGl, GlAccount2Rec, GlStatement, long, BalTypeRec>
                    (displayCurrency, bankIds, from, to, BalTypeRec.BookTp);

            return Ok(results);
        }

        #region BnkStatement
        /// <summary>
        /// Bank-statement counterpart of the keyed GLBalance; only the repository and account types
        /// differ.
        /// </summary>
        [HttpGet]
        public IHttpActionResult BnkBalance(long key, string displayCurrency,
            string from,
            string to)
        {
            var entity = Repository.Get(key);

            var resultDictionary = new Dictionary<long, string>() { { entity.Id, entity.Master.Currency.Id} };
            var balances = GetBalancesResult<IAccountBalanceRepository, AccountBalance, Account2Rec, BnkStatement, long, BalTypeRec>(displayCurrency, resultDictionary,
                from, to, BalTypeRec.BookTp);

            return Ok(BalanceByAccountImplementation(balances));
        }


        /// <summary>
        /// Bank-statement balances for the OData-selected accounts over a caller-given period.
        /// </summary>
        [HttpGet]
        public IHttpActionResult BnkBalance(string displayCurrency, string from,
            string to)
        {
            var accConversionResult = GetAccountIds();

            var balances = GetBalancesResult<IAccountBalanceRepository, AccountBalance, Account2Rec, BnkStatement, long, BalTypeRec>(displayCurrency, accConversionResult,
                from, to, BalTypeRec.BookTp);

            return Ok(BalanceByAccountImplementation(balances));
        }

        /// <summary>
        /// Bank-statement balances for the OData-selected accounts over the default sliding period.
        /// </summary>
        [HttpGet]
        public IHttpActionResult BnkBalance(string displayCurrency)
        {
            var accConversionResult = GetAccountIds();

            var balances = GetBalancesResult<IAccountBalanceRepository, AccountBalance, Account2Rec, BnkStatement, long, BalTypeRec>(displayCurrency, accConversionResult,
                null, null, BalTypeRec.BookTp);

            return Ok(BalanceByAccountImplementation(balances));
        }

        /// <summary>
        /// Bank-statement balances summed per company and per date.
        /// </summary>
        [HttpGet]
        public IHttpActionResult BnkBalanceByCompany(string companyIds,
           string displayCurrency, string from,
           string to)
        {
            var results = this.
                BalanceByCompanyImplementation
                <IAccountBalanceRepository, AccountBalance, Account2Rec, BnkStatement, long, BalTypeRec>
                (displayCurrency, companyIds, from, to, BalTypeRec.BookTp);

            return Ok(results);
        }

        /// <summary>
        /// Bank-statement balances summed per bank and per date.
        /// </summary>
        [HttpGet]
        public IHttpActionResult BnkBalanceByBank(string bankIds,
            string displayCurrency, string from,
            string to)
        {
            var results = this.
                BalanceByBankImplementation
                    <IAccountBalanceRepository, AccountBalance, Account2Rec, BnkStatement, long, BalTypeRec>
                (displayCurrency, bankIds, from, to, BalTypeRec.BookTp);

            return Ok(results);
        }

        #endregion

        /// <summary>
        /// Accepts either an ordinary date string or a sliding-date expression.
        /// </summary>
        private static DateTime ParseDateTime(string value)
        {
            // TryParse uses the current culture, so ordinary dates are read in that culture's
            // format.
            if (DateTime.TryParse(value, out var result))
            {
                return result;
            }

            // Any string that is not a standard date is handed to the sliding-date calculator,
            // which also handles the default expressions from GetBalancesResult.
            return MiroLin.BL.SlidingDate.SlidingDateCalculator.CalculateDateRaw(value);
        }
    }
}

/*
 * Builds the rows and transfers behind the automatic balancing screen. Each balancing mode takes
 * the filter's accounts and creates a balancing service from the filter's settings. It asks the
 * proposal service for amounts on the non-pivot accounts at the filter's start date and passes
 * them to the service's Balance against a pivot. A mode-specific model factory then builds groups
 * of rows showing balances with those impacts, and Response flattens the groups into grid rows
 * shaped by the Kendo request and maps the transfers to DTOs. GetItems skips balancing and returns
 * the balances alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.Cash.BL.AutomaticBalancing;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models.AutomaticBalancing;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web;

namespace BRADEREX.Cash.Web.Helpers
{
    /// <summary>
    /// The automatic balancing ledger's work: the filter's accounts and their balances, and the transfers the
    /// balancing service proposes in each mode with the balances they leave.
    /// </summary>
    public interface IAutomaticBalancingControllerHelper
    {
        void InitializeScripts(ViewDataDictionary viewData);
        AutomaticBalancingGridModel CreateEmptyGridModel(AutomaticBalancingFilter filter);
        /// <summary>The balances before balancing, grouped by the filter's entities.</summary>
        DataSourceResult GetItems(AutomaticBalancingFilter filter, DataSourceRequest request);
        /// <summary>Every account balanced against one pivot account.</summary>
        AutomaticBalancingResponseModel GetAllAccountsResponseModel(string pivotAccountId, AutomaticBalancingFilter filter, DataSourceRequest request);
        /// <summary>Each entity's accounts balanced against the entity's pivot (pivot account ids keyed by entity name).</summary>
        AutomaticBalancingResponseModel GetInsidePoolsResponseModel(IDictionary<string, string> pivotAccountIds, AutomaticBalancingFilter filter, DataSourceRequest request);
        /// <summary>Each entity's total balanced on its pivot, the pivots balanced against the super pivot.</summary>
        AutomaticBalancingResponseModel GetBetweenPoolsResponseModel(IDictionary<string, string> pivotAccountIds, string superPivotAccountId, AutomaticBalancingFilter filter, DataSourceRequest request);
    }

    /// <summary>
    /// Keeps no state beyond the four dependencies set in the constructor, so every call reloads
    /// accounts and pivots from its own arguments.
    /// </summary>
    public class AutomaticBalancingControllerHelper : IAutomaticBalancingControllerHelper
    {
        private readonly IAutomaticBalancingServiceFactory _serviceFactory;
        private readonly IProposalAmountService _proposalService;
        private readonly IAccount2CashRepository _accountRepo;
        private readonly IMapperHelper _mapperHelper;

        public AutomaticBalancingControllerHelper(IAutomaticBalancingServiceFactory serviceFactory, IProposalAmountService proposalService,
            IAccount2CashRepository accountRepo, IMapperHelper mapperHelper)
        {
            _serviceFactory = serviceFactory;
            _proposalService = proposalService;
            _accountRepo = accountRepo;
            _mapperHelper = mapperHelper;
        }

        public void InitializeScripts(ViewDataDictionary viewData)
        {
            // the filter's period is given by sliding dates
            JavascriptHelper.AddCardScript(viewData, "slidingDate");
        }

        public AutomaticBalancingGridModel CreateEmptyGridModel(AutomaticBalancingFilter filter) => new AutomaticBalancingGridModel(filter);

        public DataSourceResult GetItems(AutomaticBalancingFilter filter, DataSourceRequest request)
        {
            // Uses the same account set as the balancing modes, so the views before and after
            // balancing cover the same accounts.
            var accounts = GetAccounts(filter);
            var statuses = filter.Statuses.AsReadOnlyCollection();
            var balType = filter.GetBalTypeByDateType();
            var entities = filter.GetEntities();
            // With no entities in the filter, one group with a null Entity holds every account.
            // Otherwise each entity gets a group of its own accounts, and bank account pools use
            // the pool factory instead of the plain one, so an account matched by two entities
            // shows in both groups.
            var groups = entities.Count == 0
                ? new[] { new AutomaticBalancingGroupModel { RowModels = new AutomaticBalancingModelFactory(statuses, balType).Create(accounts, (ISelectByEntity)null, filter.FromDate, filter.ToDate) } }
                : entities.Select(e => new AutomaticBalancingGroupModel
                {
                    Entity = e,
                    RowModels = (e is BankAccountsPool ? new AccountsPoolModelFactory(filter.Statuses, balType) : new AutomaticBalancingModelFactory(statuses, balType))
                        .Create(accounts.FilterByEntity(e).ToList(), e, filter.FromDate, filter.ToDate)
                }).ToArray();
            // Paging, sorting and filtering from the request run over the flattened row list,
            // after all groups are built.
            return ToRows(groups).ToDataSourceResult(request);
        }

        public AutomaticBalancingResponseModel GetAllAccountsResponseModel(string pivotAccountId, AutomaticBalancingFilter filter, DataSourceRequest request)
        {
            var accounts = GetAccounts(filter);
            // The id goes through long.Parse, so an id that is not a whole number throws before
            // any balancing runs.
            var pivot = GetAccount(pivotAccountId);
            var service = CreateService(filter);
            // The pivot is left out so the proposals passed to Balance hold no entry for the
            // account they are balanced against; proposals are taken at FromDate with the balance
            // type from the service's settings.
            var proposals = _proposalService.GetProposalAmounts(accounts.Where(a => a.Id != pivot.Id).ToList(), filter.FromDate, service.Settings.BalType, filter.Statuses);
            var transfers = service.Balance(pivot, proposals, filter.FromDate);
            var factory = new AllAccountsBalancingModelFactory(filter.Statuses, service.Settings.BalType);
            var entities = filter.GetEntities();
            // With entities, the factory overload builds one group per entity; without, a single
            // group with a null Entity, matching the GetItems layout.
            var groups = entities.Count > 0
                ? factory.CreateWithImpactsAllAccounts(entities, accounts, pivot, proposals, filter.FromDate, filter.ToDate)
                : new[] { new AutomaticBalancingGroupModel { RowModels = factory.CreateWithImpactsAllAccounts(accounts, pivot, proposals, filter.FromDate, filter.ToDate) } };
            return Response(groups, transfers, request);
        }

        public AutomaticBalancingResponseModel GetInsidePoolsResponseModel(IDictionary<string, string> pivotAccountIds, AutomaticBalancingFilter filter, DataSourceRequest request)
        {
            var accounts = GetAccounts(filter);
            var entities = filter.GetEntities();
            var pivots = GetPivots(pivotAccountIds);
            var service = CreateService(filter);
            var transfers = new List<BalancingTransfer>();
            var proposalsByEntities = new Dictionary<ISelectByEntity, IReadOnlyDictionary<Account2Cash, decimal>>();
            foreach (var entity in entities)
            {
                // Pivots are looked up by entity name with the default case-sensitive comparison.
                // An entity with no pivot, or whose chosen id was empty, gets no proposals, no
                // transfers and no entry in proposalsByEntities.
                if (!pivots.TryGetValue(entity.Name, out var pivot))
                {
                    continue;
                }
                // Only the entity's own accounts, minus its pivot and with repeats removed, are
                // proposed, so each pool balances on its pivot alone.
                var proposals = _proposalService.GetProposalAmounts(accounts.FilterByEntity(entity).Where(a => a.Id != pivot.Id).Distinct().ToList(),
                    filter.FromDate, service.Settings.BalType, filter.Statuses);
                proposalsByEntities[entity] = proposals;
                // Transfers of all pools are gathered into one list in the order of the filter's
                // entities.
                transfers.AddRange(service.Balance(pivot, proposals, filter.FromDate));
            }
            var groups = new InsidePoolsBalancingModelFactory(filter.Statuses, service.Settings.BalType)
                .CreateWithImpactsInsidePools(entities, pivots, accounts, proposalsByEntities, filter.FromDate, filter.ToDate);
            return Response(groups, transfers, request);
        }

        public AutomaticBalancingResponseModel GetBetweenPoolsResponseModel(IDictionary<string, string> pivotAccountIds, string superPivotAccountId, AutomaticBalancingFilter filter, DataSourceRequest request)
        {
            var accounts = GetAccounts(filter);
            var entities = filter.GetEntities();
            var pivots = GetPivots(pivotAccountIds);
            var superPivot = GetAccount(superPivotAccountId);
            var service = CreateService(filter);
            // Here the proposal service works per entity against the pivots and returns amounts
            // keyed by account. The super pivot's own entry is then removed: if entity X's pivot
            // is also the super pivot, X's entry is dropped and only the other entities' amounts
            // reach Balance.
            var proposals = _proposalService.GetProposalAmounts(entities, pivots, accounts, filter.FromDate, service.Settings.BalType, filter.Statuses)
                .Where(p => p.Key.Id != superPivot.Id).ToDictionary(p => p.Key, p => p.Value);
            var transfers = service.Balance(superPivot, proposals, filter.FromDate);
            var groups = new BetweenPoolsBalancingModelFactory(filter.Statuses, service.Settings.BalType)
                .CreateWithImpactsBetweenPools(entities, superPivot, accounts, proposals, filter.FromDate, filter.ToDate);
            return Response(groups, transfers, request);
        }

        /// <summary>
        /// An empty or null account list falls back to the repository lookup; a non-empty one is
        /// used as is, even if it holds accounts outside the filter's entities or currency.
        /// </summary>
        private IReadOnlyCollection<Account2Cash> GetAccounts(AutomaticBalancingFilter filter)
        {
            // as the filter's validator takes them: the chosen accounts, else those of its entities in its currency
            return filter.Accounts.IsNullOrEmpty()
                ? _accountRepo.GetByEntitiesAndFilteredByCurrency(filter.GetEntities(), filter.Currency.Id, false)
                : filter.Accounts.AsReadOnlyCollection();
        }

        private Account2Cash GetAccount(string id) => _accountRepo.Get(long.Parse(id, Cult.Inv()));

        /// <summary>
        /// A null map is treated as empty, and entries with a null or empty id are dropped, so
        /// those entities have no pivot; each remaining id is loaded through GetAccount, one
        /// repository call each.
        /// </summary>
        private IDictionary<string, Account2Cash> GetPivots(IDictionary<string, string> pivotAccountIds) =>
            (pivotAccountIds ?? new Dictionary<string, string>()).Where(p => !string.IsNullOrEmpty(p.Value)).ToDictionary(p => p.Key, p => GetAccount(p.Value));

        /// <summary>
        /// Creates a fresh service per call, configured from the filter's transaction type, status,
        /// date-based balance type, statuses and interco flag.
        /// </summary>
        private IAutomaticBalancingService CreateService(AutomaticBalancingFilter filter) =>
            _serviceFactory.Create(new AutomaticBalancingSettings(filter.TransactionType, filter.Status, filter.GetBalTypeByDateType(), filter.Statuses, filter.CreateInterco));

        private AutomaticBalancingResponseModel Response(IEnumerable<AutomaticBalancingGroupModel> groups, IEnumerable<BalancingTransfer> transfers, DataSourceRequest request) =>
            new AutomaticBalancingResponseModel(ToRows(groups).ToDataSourceResult(request),
                _mapperHelper.GlobalMapper.Map<IEnumerable<BalancingTransfer>, IEnumerable<BalancingTransferDTO>>(transfers).ToList());

        /// <summary>
        /// Each row carries its group's entity name, or null for the ungrouped case, and its
        /// balances keyed by the DateKey the grid model defines.
        /// </summary>
        private static List<AutomaticBalancingRowDTO> ToRows(IEnumerable<AutomaticBalancingGroupModel> groups) =>
            groups.SelectMany(g => g.RowModels.Select(r => new AutomaticBalancingRowDTO
            {
                Entity = g.Entity?.Name,
                AccountId = r.Account.Id,
                Account = r.Account.Code,
                IsPivot = r.IsPivot,
                Balances = r.BalancesByDates.ToDictionary(b => AutomaticBalancingGridModel.DateKey(b.Key), b => b.Value)
            })).ToList();
    }
}

/*
 * Builds, refreshes and updates the cash flows of an intercompany payment that moves money from
 * one company to another through an intercompany chart. The path of companies comes either from an
 * explicit route of company ids or from a depth-first search over the chart's links. Each step
 * between two consecutive companies yields one debit flow and one credit flow on a matching pair
 * of intercompany accounts. CreateCashFlowsImpl builds flows only when the payment has none.
 * SyncCashFlowsImpl either rewrites the existing flows in place or deletes and regenerates them
 * when their accounts no longer follow the route, and OnCashFlowUpdate copies a changed status to
 * every flow of the payment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using AutoMapper;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Intercompany
{
    public class IntercoPaymentBL :
        TransactionCashFlowsGeneratorBL<
            IntercoPayment, TransactionGeneralInfo<CashTransactionType>, CashTransactionType>, IIntercoPaymentBL
    {
        /// <summary>
        /// Both characters are accepted between route ids and between virtual account codes, so
        /// "3,5;7" splits into three entries.
        /// </summary>
        private static readonly char[] _separators = { ',', ';' };
        /// <summary>
        /// The company and chart repositories are resolved only when CmpRepo or ChartRepo is first
        /// read.
        /// </summary>
        private readonly Lazy<IRepositoryExtended<Company, int>> _cmpRepo;
        private readonly Lazy<IRepositoryExtended<IntercoChart, long>> _chartRepo;

        private IRepositoryExtended<Company, int> CmpRepo => _cmpRepo.Value;
        private IRepositoryExtended<IntercoChart, long> ChartRepo => _chartRepo.Value;

        public IntercoPaymentBL(Lazy<IRepository<CashFlow, long>> cashFlowRepo, 
            Lazy<IRepositoryExtended<Company, int>> cmpRepo, 
            Lazy<IRepositoryExtended<IntercoChart, long>> chartRepo)
            : base(cashFlowRepo)
        {
            _cmpRepo = cmpRepo;
            _chartRepo = chartRepo;
        }

        /// <summary>
        /// Returns true without changes when flows already exist, so repeated calls add no
        /// duplicates. Returns false when generation yields nothing, for example when no chart
        /// holds both companies. New flows are saved unless skipUpdate is set.
        /// </summary>
        public override bool CreateCashFlowsImpl(IntercoPayment entity, bool skipUpdate = false)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            if (entity.CashFlows.Count > 0)
            {
                return true;
            }

            // Both sides are created as Actual, and the null value dates make InitFlow use the
            // transaction date.
            var flows = GenerateCashFlows(entity.Participants.From, entity.Participants.To, entity.GeneralInfo.Type.DbFlow,
                entity.GeneralInfo.Type.CrFlow, entity.GeneralInfo.Type.DbBudg, entity.GeneralInfo.Type.CrBudg,
                entity.Properties.TrnCcy, CashFlowStatus.Actual, CashFlowStatus.Actual,
                entity.Properties.TrnDate, null, null, entity.Properties.TrnAmount, entity.Properties.CntrvAmount,
                entity.GeneralInfo.Description, entity.GeneralInfo.Description, StatementOriginCash.IntercoPayment,
                route: entity.Properties.Route, virtualRoute: entity.Properties.VirtualRoute);

            if (flows.Count == 0)
            {
                return false;
            }

            foreach (var flow in flows)
            {
                entity.CashFlows.Add(flow);
            }

            if (!skipUpdate)
            {
                CashFlowRepository.Update(entity.CashFlows);
            }

            return true;
        }

        public override void SyncCashFlowsImpl(IntercoPayment entity, bool skipUpdate = false)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            // Existing flows are updated in place when they already follow the virtual route, or,
            // with no virtual route set, the route (each of its links has its flow; with no route
            // the path is not checked). Otherwise they no longer match the chosen accounts and are
            // regenerated.
            if (string.IsNullOrEmpty(entity.Properties.VirtualRoute)
                ? string.IsNullOrEmpty(entity.Properties.Route) || !GetVirtualRote(entity.CashFlows, entity.Properties.Route).Split(';').Contains(string.Empty)
                : GetVirtualRote(entity.CashFlows, entity.Properties.Route) == entity.Properties.VirtualRoute)
            {
                // The accounts are kept while codes, amounts, dates and descriptions are
                // rewritten. Both sides get the status from GetIntercoFlowStatus, so the flows
                // stay Actual if any of them already is and otherwise become Confirmed, whereas
                // regenerated flows always start as Actual.
                UpdateCashFlows(entity.CashFlows.AsReadOnlyCollection(), entity.GeneralInfo.Type.DbFlow,
                    entity.GeneralInfo.Type.CrFlow, entity.GeneralInfo.Type.DbBudg, entity.GeneralInfo.Type.CrBudg,
                    entity.Properties.TrnCcy, GetIntercoFlowStatus(entity), GetIntercoFlowStatus(entity),
                    entity.Properties.TrnDate, null, null, entity.Properties.TrnAmount, entity.Properties.CntrvAmount,
                    entity.GeneralInfo.Description, entity.GeneralInfo.Description, StatementOriginCash.IntercoPayment, 
                    skipUpdate: skipUpdate);
            }
            else
            {
                // A copy is iterated because removing items from the collection being enumerated
                // would throw.
                var oldFlows = entity.CashFlows.ToList();

                foreach (var flow in oldFlows)
                {
                    flow.Origin = new CashFlowOrigin(StatementOriginCash.IntercoPayment);
                    entity.CashFlows.Remove(flow);
                }

                if (!skipUpdate)
                {
                    // Deletion is skipped under skipUpdate, just as saving is.
                    CashFlowRepository.Delete(oldFlows);
                }

                var flows = GenerateCashFlows(entity.Participants.From, entity.Participants.To, entity.GeneralInfo.Type.DbFlow,
                                entity.GeneralInfo.Type.CrFlow, entity.GeneralInfo.Type.DbBudg, entity.GeneralInfo.Type.CrBudg,
                                entity.Properties.TrnCcy, CashFlowStatus.Actual, CashFlowStatus.Actual,
                                entity.Properties.TrnDate, null, null, entity.Properties.TrnAmount, entity.Properties.CntrvAmount,
                                entity.GeneralInfo.Description, entity.GeneralInfo.Description, StatementOriginCash.IntercoPayment,
                                route: entity.Properties.Route, virtualRoute:entity.Properties.VirtualRoute);

                // The old flows are already detached at this point, so an empty result leaves the
                // payment with no flows at all.
                if (flows.Count == 0)
                {
                    return;
                }

                foreach (var flow in flows)
                {
                    entity.CashFlows.Add(flow);
                }

                if (!skipUpdate)
                {
                    CashFlowRepository.Update(entity.CashFlows);
                }
            }
        }

        /// <summary>
        /// For each flow, the credit or debit set of arguments is chosen from the direction of its
        /// current flow code. A flow with no flow code compares null to Credit and is therefore
        /// treated as debit. When origin is null, the flow's own current origin instance is reused.
        /// All flows are saved together at the end unless skipUpdate is set.
        /// </summary>
        public void UpdateCashFlows(IReadOnlyCollection<CashFlow> flows,
            FlowCode debitFlowCode, FlowCode creditFlowCode,
            BudgetCode debitBudgetCode, BudgetCode creditBudgetCode,
            Currency trnCcy, CashFlowStatus debitFlowStatus, CashFlowStatus creditFlowStatus,
            DateTime trnDate, DateTime? debitFlowValueDate, DateTime? creditFlowValueDate, decimal trnAmount,
            decimal amount, string debitFlowDescr, string creditFlowDescr,
            IOriginInstance origin = null, string debitFlowRef = null, string creditFlowRef = null,
            ReconciledEntityState? recState = null, bool skipUpdate = false, bool isRecContext = false)
        {
            if (flows == null)
            {
                throw new ArgumentNullException(nameof(flows));
            }

            foreach (var flow in flows)
            {
                var isCreditFlow = flow.FlowCode?.FlowSubcategory.Direction == TrxDirection.Credit;

                InitFlow(flow, isCreditFlow ? creditFlowCode : debitFlowCode, isCreditFlow ? creditBudgetCode : debitBudgetCode, trnCcy,
                          isCreditFlow ? creditFlowStatus : debitFlowStatus, trnDate, isCreditFlow ? creditFlowValueDate : debitFlowValueDate, trnAmount,
                          amount, isCreditFlow ? creditFlowDescr : debitFlowDescr, origin ?? flow.Origin.CurrentInstance,
                          isCreditFlow ? creditFlowRef : debitFlowRef, recState);

                if (isRecContext)
                {
                    // In reconciliation context, a generator reported as a proxy is replaced by
                    // the object that UnProxy returns.
                    if (flow.Generator?.GetType().IsNHibProxy() ?? false)
                    {
                        flow.Generator = (CashFlowsGenerator)flow.Generator.UnProxy();
                    }
                }
            }

            if (!skipUpdate)
            {
                CashFlowRepository.Update(flows);
            }
        }

        /// <summary>
        /// Finds a chart that contains both companies and returns an empty list when there is none.
        /// The path is then either the shortest search result or the route ids in their given
        /// order. Each step i adds a debit flow on the account owned by path[i] and a credit flow
        /// on the account owned by path[i+1]. For example, route "1,2,3" gives the steps 1→2 and
        /// 2→3 and four flows in the order debit 1, credit 2, debit 2, credit 3.
        /// </summary>
        public IReadOnlyList<CashFlow> GenerateCashFlows(Company from, Company to, FlowCode debitFlowCode, FlowCode creditFlowCode,
            BudgetCode debitBudgetCode, BudgetCode creditBudgetCode, Currency trnCcy,
            CashFlowStatus debitFlowStatus, CashFlowStatus creditFlowStatus, DateTime trnDate, DateTime? debitFlowValueDate,
            DateTime? creditFlowValueDate, decimal trnAmount, decimal amount, string debitFlowDescr, string creditFlowDescr,
            IOriginInstance origin, string debitFlowRef = null, string creditFlowRef = null, string route = null, string virtualRoute = null, 
            ReconciledEntityState? recState = null)
        {
            if (from == null)
            {
                throw new ArgumentNullException(nameof(from));
            }

            if (to == null)
            {
                throw new ArgumentNullException(nameof(to));
            }

            var fromId = from.Id;
            var toId = to.Id;
            // No ordering is applied, so if several charts contain both companies, the first one
            // the query returns is used.
            var chart = ChartRepo.Queryable.FirstOrDefault(x => x.Companies.Any(c => c.Cmp.Id == fromId)
                && x.Companies.Any(c => c.Cmp.Id == toId));

            if (chart == null)
            {
                return Array.Empty<CashFlow>();
            }

            var flows = new List<CashFlow>();
            IReadOnlyList<Company> path;
            var virtualAccounts = Array.Empty<string>();

            if (string.IsNullOrEmpty(route))
            {
                path = FindShortestPath(from, to, chart);

                // For a payment with no route, an unreachable target is an error here rather than
                // an empty result.
                if (path.Count == 0)
                {
                    throw new ValidationException("Path between companies was not found");
                }
            }
            else
            {
                // Each id is trimmed and parsed with the invariant culture, and a non-numeric
                // entry throws from the converter. Route ids are not checked against the chart
                // here; a step with no link fails later in the pair lookup.
                var cmpIds = route.Split(_separators, StringSplitOptions.RemoveEmptyEntries).Select(s => (int)TypeDescriptor.GetConverter(typeof(int)).ConvertFromInvariantString(s.Trim()))
                    .ToArray();

                path = GetCompanies(cmpIds);

                if (!string.IsNullOrEmpty(virtualRoute))
                {
                    // Codes map to steps by position, so code i selects the pair for
                    // path[i]→path[i+1]. Empty entries are dropped, so "A;;B" gives two codes and
                    // B is used for step 1. Steps without a code fall back to the default pair.
                    virtualAccounts = virtualRoute.Split(_separators, StringSplitOptions.RemoveEmptyEntries);
                }
            }

            // Fewer than two companies means there is no step, as with a one-id route or with from
            // equal to to.
            if (path == null || path.Count <= 1)
            {
                return flows;
            }

            for (var i = 0; i < path.Count - 1; i++)
            {
                var pair = GetPair(chart, path[i], path[i + 1], trnCcy, virtualAccounts.Length > i? virtualAccounts[i] : null);

                if (pair == null)
                {
                    throw new ValidationException("Pair of intercompany accounts between companies " + path[i].Code +
                                                  " - " + path[i + 1].Code + " was not found");
                }

                // A pair's From and To are not ordered by payment direction, so the debit side is
                // the account owned by the current company. If From's owner is not that company,
                // To is used.
                var debitAccount = pair.From.Master.AccOwner.Id == path[i].Id ? pair.From : pair.To;

                flows.Add(CreateFlow(debitAccount, debitFlowCode, debitBudgetCode, trnCcy, debitFlowStatus, trnDate, debitFlowValueDate,
                    trnAmount, amount, debitFlowDescr, origin, debitFlowRef, recState));

                // The credit side is picked the same way, using the account owned by the next
                // company on the path.
                flows.Add(CreateFlow(pair.From.Master.AccOwner.Id == path[i + 1].Id ? pair.From : pair.To,
                    creditFlowCode, creditBudgetCode, trnCcy, creditFlowStatus, trnDate, creditFlowValueDate,
                    trnAmount, amount, creditFlowDescr, origin, creditFlowRef, recState));
            }

            return flows;
        }

        /// <summary>
        /// The result keeps the route order, and a repeated id is fetched once for each occurrence.
        /// </summary>
        private Company[] GetCompanies(int[] cmpIds)
        {
            var result = new Company[cmpIds.Length];

            for (var i = 0; i < cmpIds.Length; i++)
            {
                result[i] = CmpRepo.Get(cmpIds[i]);
            }

            return result;
        }

        /// <summary>
        /// A link matches in either direction. The first preference is a pair where either
        /// account's master code equals virtualAcc; otherwise the default pair in the given
        /// currency is used. Returns null when the chart is null, no link joins the companies, or
        /// no pair matches.
        /// </summary>
        public IntercoChartLinkPair GetPair(IntercoChart chart, Company cmpFrom, Company cmpTo, Currency ccy,
            string virtualAcc)
        {
            var pairs = chart?.Links.FirstOrDefault(x => (x.From.Id == cmpFrom.Id && x.To.Id == cmpTo.Id) ||
                                                         (x.From.Id == cmpTo.Id && x.To.Id == cmpFrom.Id)
            )
            ?.Pairs;

            var result = pairs?.FirstOrDefault(x => x.From.Master.Code == virtualAcc || x.To.Master.Code == virtualAcc);

            return result ?? 
                pairs?.FirstOrDefault(x => x.IsDefault && x.Ccy.Id == ccy?.Id);
        }

        /// <summary>
        /// All simple paths are enumerated first, so the work grows with the number of paths rather
        /// than the number of steps. Ties go to the first path found in search order.
        /// </summary>
        public IReadOnlyList<Company> FindShortestPath(Company from, Company to, IntercoChart chart)
        {
            var result = FindPaths(from, to, chart);

            if (result.Count == 0)
            {
                return Array.Empty<Company>();
            }

            var minPathLength = result.Min(x => x.Count);

            return result.FirstOrDefault(x => x.Count == minPathLength);
        }

        /// <summary>
        /// Runs an iterative depth-first search. Each stack item carries its own path and visited
        /// set, so branches do not affect one another, and every returned path visits no company
        /// twice. A branch stops once it reaches to, so no path passes through it. For example,
        /// links A-B, B-C and A-C from A to C give both [A,C] and [A,B,C].
        /// </summary>
        public IReadOnlyList<IReadOnlyList<Company>> FindPaths(Company from, Company to, IntercoChart chart)
        {
            if (from == null)
            {
                throw new ArgumentNullException(nameof(from));
            }

            if (to == null)
            {
                throw new ArgumentNullException(nameof(to));
            }

            if (chart == null)
            {
                throw new ArgumentNullException(nameof(chart));
            }

            var paths = new List<Company[]>();

            // DFS
            var visited = new Dictionary<int, bool>
            {
                [from.Id] = true
            };

            var stack = new Stack<PathItem>();

            stack.Push(new PathItem()
            {
                Visited = visited,
                Path = new[] { from }
            });

            while (stack.Count > 0)
            {
                var pathItem = stack.Pop();
                // The company at the end of the current path is the node being expanded.
                var nav = pathItem.Path[pathItem.Path.Length - 1];
                var localVisited = pathItem.Visited;

                if (nav.Id == to.Id)
                {
                    paths.Add(pathItem.Path);

                    continue;
                }

                var edges = GetEdges(chart, nav);

                for (var i = 0; i < edges.Count; i++)
                {
                    var e = edges[i];
                    var adjacent = e.From.Id == nav.Id ? e.To : e.From;

                    // Visited only ever stores true, so this test means the adjacent company is
                    // not yet on this path.
                    if (!localVisited.ContainsKey(adjacent.Id) || !localVisited[adjacent.Id])
                    {
                        // Copying the visited set keeps sibling branches from seeing each other's
                        // companies.
                        var newVisited = localVisited.ToDictionary(x => x.Key, x => x.Value);

                        newVisited[adjacent.Id] = true;

                        var list = ((Company[])pathItem.Path.Clone()).ToList();

                        list.Add(adjacent);

                        stack.Push(new PathItem()
                        {
                            Visited = newVisited,
                            Path = list.ToArray()
                        });
                    }
                }
            }

            return paths;
        }

        /// <summary>
        /// Chart links are undirected, so a link counts if the company is at either end.
        /// </summary>
        private static List<IntercoChartLink> GetEdges(IntercoChart chart, Company cmp)
        {
            var cid = cmp.Id;

            return chart.Links.Where(x => x.From.Id == cid || x.To.Id == cid).ToList();
        }

        /// <summary>
        /// Returns Actual if any existing flow is Actual, and Confirmed otherwise, including when
        /// there are no flows.
        /// </summary>
        private static CashFlowStatus GetIntercoFlowStatus(IntercoPayment entity)
        {
            if (!entity.CashFlows.Any(x => x.Status == CashFlowStatus.Actual))
            {
                return CashFlowStatus.Confirmed;
            }

            return CashFlowStatus.Actual;
        }

        /// <summary>
        /// Starts from a repository template, sets the account, and leaves all other fields to
        /// InitFlow.
        /// </summary>
        public CashFlow CreateFlow(Account2Cash acc, FlowCode flowCode, BudgetCode budgetCode, Currency trnCcy, CashFlowStatus status, DateTime trnDate, DateTime? valueDate,
            decimal trnAmount, decimal amount, string description, IOriginInstance origin, string reference = null, 
                ReconciledEntityState? recState = null)
        {
            var result = CashFlowRepository.CreateNewTemplate();

            result.Account = acc;

            InitFlow(result, flowCode, budgetCode, trnCcy, status, trnDate, valueDate, trnAmount, amount, description, origin, reference, recState);

            return result;
        }

        /// <summary>
        /// The value date falls back to the transaction date. recState overwrites the flow only
        /// when it is given. The origin instance is wrapped in a new CashFlowOrigin.
        /// </summary>
        public void InitFlow(CashFlow flow, FlowCode flowCode, BudgetCode budgetCode, Currency trnCcy, CashFlowStatus status, DateTime trnDate,
            DateTime? valueDate, decimal trnAmount, decimal amount, string description, IOriginInstance origin, string reference, ReconciledEntityState? recState)
        {
            if (flow == null)
            {
                throw new ArgumentNullException(nameof(flow));
            }

            flow.TrnCurrency = trnCcy;
            flow.FlowCode = flowCode;
            flow.Status = status;
            flow.TrnDate = trnDate;
            flow.ValueDate = valueDate ?? trnDate;
            flow.TrnAmount = trnAmount;
            flow.Amount = amount;
            flow.Description = description;
            flow.Origin = new CashFlowOrigin(origin);
            flow.Reference = reference;

            if (recState != null)
            {
                flow.RecState = recState.Value;
            }

            // An existing budget code is kept, so an in-place update never replaces it, and only
            // an empty budget code receives the argument.
            flow.BudgetCode = flow.BudgetCode ?? budgetCode;
        }

        /// <summary>
        /// Rebuilds a virtual route from the existing flows. For each step of the route, it finds
        /// the flow whose account is owned by that step's company and whose intercompany account
        /// relates to the next company, and records that account's master code. A step with no such
        /// flow adds an empty segment, as in "X;", which SyncCashFlowsImpl reads as a missing link.
        /// An empty route gives an empty string.
        /// </summary>
        public string GetVirtualRote(ICollection<CashFlow> flows, string route)
        {
            if (flows == null)
            {
                throw new ArgumentNullException(nameof(flows));
            }

            if (string.IsNullOrEmpty(route))
            {
                return string.Empty;
            }

            var cmpIds = route.Split(_separators, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => (int)TypeDescriptor.GetConverter(typeof(int)).ConvertFromInvariantString(s.Trim()))
                .ToArray();

            // A route of n companies always produces 2 * (n - 1) flows, for example 3 companies
            // give 4 flows. With any other count the flows cannot belong to this route, and the
            // empty result makes SyncCashFlowsImpl rebuild them.
            if ((cmpIds.Length - 1) * 2 != flows.Count)
            {
                return string.Empty;
            }

            var names = new List<string>();

            for (var i = 0; i < cmpIds.Length - 1; i++)
            {
                var cmpId = cmpIds[i];
                var flow = flows.FirstOrDefault(x => x.Account.Master.AccOwner.Id == cmpId &&
                                                     x.Account.GetIntercoAccount()?.RelatedCmp?.Id ==
                                                     cmpIds[i + 1]);

                names.Add(flow?.Account.Master.Code);
            }

            return string.Join(";", names);
        }

        /// <summary>
        /// Every flow of the payment gets the same status and is saved, with no skipUpdate option.
        /// </summary>
        private void SyncCashFlowsState(IntercoPayment entity, CashFlowStatus status)
        {
            var flows = entity.CashFlows.ToList();

            foreach (var flow in flows)
            {
                flow.Status = status;
            }

            CashFlowRepository.Update(flows);
        }

        /// <summary>
        /// Acts only when the flow's Status is marked dirty in the session. It then gives the new
        /// status to all flows of the owning payment, inside an EditByCashFlowUpdate operation
        /// context that is disposed when the method ends. The cast requires the flow's generator to
        /// be an IntercoPayment.
        /// </summary>
        public override void OnCashFlowUpdate(CashFlow cashFlow)
        {
            if (cashFlow == null)
            {
                throw new ArgumentNullException(nameof(cashFlow));
            }

            if (!IocContainer.Get<ISessionHelper>().IsDirtyProperty(cashFlow, nameof(cashFlow.Status)))
            {
                return;
            }

            var intercoPayment = (IntercoPayment)cashFlow.Generator.UnProxy();

            using var oprnPurpose = IocContainer.Get<IOprnContext>().AddContext(TransactionModificationContext.EditByCashFlowUpdate);

            SyncCashFlowsState(intercoPayment, cashFlow.Status);
        }

        /// <summary>
        /// One search frame holds a partial path together with the companies already on that path.
        /// </summary>
        internal class PathItem
        {
            public Dictionary<int, bool> Visited { get; set; }

            public Company[] Path { get; set; }
        }
    }
}

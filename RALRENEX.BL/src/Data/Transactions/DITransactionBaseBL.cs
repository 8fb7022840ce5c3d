/*
 * Builds, synchronizes and removes the cash flows of transactions that carry a payment schedule,
 * and computes the interest rates and amounts those schedules use. Each schedule item yields flow
 * metadata from GetScheduleFlowsMeta, supplied by derived classes. CreateCashFlowsImpl generates
 * flows only when the transaction has none yet. SyncCashFlowsImpl matches existing flows to
 * freshly computed metadata through UpdateFlow, creates flows for unmatched metadata, and deletes
 * non-Actual flows nobody matched. One list of matched flow ids is passed by ref through every
 * sync helper, so each existing flow is claimed at most once per pass. Transaction types without
 * GenerateFlows only get flows inside the posting window set by PostCashFlowsForPeriod, and the
 * interco chart and its paths are cached on the instance after the first lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Extensions;
using MiroLin.BL;
using FlowCode = BRADEREX.Cash.BL.Setup.FlowCode;
using MiroLin.BL.SlidingDate;
using MiroLin.BL.XEye;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.XEye;
using MiroLin.Tools;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.BL.Setup.Transaction;
using MiroLin.Tech.BL.RecEngine;
using Company = BRADEREX.GeneralSetup.BL.Company;
using MiroLin.BL.NhibTune;

namespace RALRENEX.BL.Data.Transactions
{
    /// <summary>
    /// Generic base for schedule-driven transactions: TTrn owns a list of TSchedule payment items,
    /// and each item owns the cash flows generated for it.
    /// </summary>
    public abstract class DITransactionBaseBL<TTrn, TSchedule> : TransactionCashFlowsGeneratorBL<TTrn, DITransactionGeneralInfo, DITransactionType>, IDITransactionBaseBL<TTrn, TSchedule>
        where TTrn : BaseTransactionDI, ITrnWithSchedule<TSchedule>, new()
        where TSchedule : PaymentScheduleBase, new()
    {
        /// <summary>
        /// Resolved lazily and used only by CreateFlow, which maps an Account2DI's master to the
        /// Account2Cash set on the new flow.
        /// </summary>
        private readonly Lazy<IRepository<Account2Cash, long>> _acc2CashRepo;
        /// <summary>
        /// Not used by this class itself; derived classes reach it through TrnEnumBL, and it is
        /// resolved on first access.
        /// </summary>
        private readonly Lazy<BRADEREX.GeneralSetup.BL.IEntityEnumeratorBL> _trnEnumBL;
        /// <summary>
        /// Filled by the first GetIntercoChart call and never reset here, so later calls on the
        /// same instance reuse it whatever company ids they pass.
        /// </summary>
        private IntercoChart _intercoChart;

        private IRepository<Account2Cash, long> Acc2CashRepo { get { return _acc2CashRepo.Value; } }

        protected BRADEREX.GeneralSetup.BL.IEntityEnumeratorBL TrnEnumBL => _trnEnumBL.Value;

        public abstract void InitRenegotiation(TTrn originalTrn, TTrn clonedTrn, RenegotiationType renegotiationType);
        public abstract void RecalcForChangeParticipants(TTrn nextVersion);
        public abstract void InitTransactionWithRegulatedInterests(TTrn nextVersion, bool? isAmount = null, BaseCalendar calendar = null);
        public abstract void InitRegulatedInterests(TTrn nextVersion, bool? isAmount = null, BaseCalendar calendar = null);
        public abstract void SyncCashFlowsByGlobalSchedule(TTrn entity);
        public abstract bool DoesScheduleNeedModification(TSchedule scheduleItem, RenegotiationType renegotiationType, out bool resetInterests, out bool resetAmortization);
        public abstract bool IsFinancing();
        public abstract void CalcNumberOfPayments(TTrn transaction);
        public abstract CashFlow GetTransactionFlow(TSchedule scheduleItem, ScheduleFlowType flowType);
        
        /// <summary>
        /// Source of all schedule flows: the metadata list returned for an item drives generation
        /// and sync, and OnCashFlowUpdate assumes its order matches the item's flows sorted by Id.
        /// </summary>
        protected abstract IList<ScheduleFlowMeta> GetScheduleFlowsMeta(TTrn entity, TSchedule pay);

        /// <summary>
        /// Called by InitFlow each time a flow is initialized, to stamp a new CashFlowOrigin on it.
        /// </summary>
        protected abstract MiroLin.Tech.BL.RecEngine.IOriginInstance GetCashFlowOrigin();

        /// <summary>
        /// Интерко цепочка с найденными путями интерко
        /// </summary>
        IReadOnlyList<IReadOnlyList<Company>> _pathsOfChart = new List<Company[]>();

        /// <summary>
        /// The lazy dependencies are only stored here; nothing is resolved until first use.
        /// </summary>
        protected DITransactionBaseBL(Lazy<IRepository<CashFlow, long>> cashFlowRepo
            , Lazy<IRepository<Account2Cash, long>> acc2CashRepo
            , Lazy<BRADEREX.GeneralSetup.BL.IEntityEnumeratorBL> trnEnumBL)
            : base(cashFlowRepo)
        {
            _acc2CashRepo = acc2CashRepo;
            _trnEnumBL = trnEnumBL;
        }

        /// <summary>
        /// Hook for flows beyond the schedule; GenerateCashFlows appends whatever it returns. The
        /// default adds none.
        /// </summary>
        protected virtual IList<CashFlow> GenerateOtherCashFlows(TTrn entity)
        {
            return new List<CashFlow>();
        }

        /// <summary>
        /// Hook used by SyncCashFlowsImpl: returned flows are added as new, and any existing flow
        /// an override keeps must have its id added to toUpdate, or the final pass deletes it
        /// unless its status is Actual.
        /// </summary>
        protected virtual IList<CashFlow> SyncOtherCashFlows(TTrn entity, ref IList<long> toUpdate)
        {
            return new List<CashFlow>();
        }
        /// <summary>
        /// Turns on optional posting for an inclusive maturity window and then syncs; equal bounds
        /// are allowed, a reversed window is rejected.
        /// </summary>
        public virtual void PostCashFlowsForPeriod(TTrn entity, DateTime maturityFrom, DateTime maturityTo)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));
            if (maturityTo < maturityFrom) throw new BLException(SR.ErrorOptionalPostingMaturityToMustBeLaterThanMaturityFrom);
            // Posting is refused once the transaction has been renegotiated into a next version.
            if (IocContainer.Get<IDITransactionBaseRepository<TTrn>>().GetNextVersion(entity) != null) throw new BLException(SR.TransactionAlreadyHasRenegotiation);
            entity.PostCashFlows = true;
            entity.PostMaturityFrom = maturityFrom;
            entity.PostMaturityTo = maturityTo;
            // The flag and window are assigned first because the schedule filters in this class
            // read them.
            SyncCashFlows(entity);
        }

        /// <summary>
        /// Hook for the item maturing exactly on the next version's start date; SyncCashFlowsImpl
        /// finds it with LastOrDefault, so pay can be null.
        /// </summary>
        protected virtual void RecalcLastScheduleBeforeRenegotiation(TTrn prevTrn, TSchedule pay, RenegotiationType renegotiationType, ref IList<CashFlow> toAdd, ref IList<long> toUpdate)
        {
        }

        /// <summary>
        /// Hook for keeping earlier transaction versions in step; called after creation and after
        /// each sync.
        /// </summary>
        protected virtual void SyncCashFlowsOfPreviousTrns(TTrn entity)
        {
        }

        /// <summary>
        /// Builds one flow per metadata entry for each selected schedule item, attaches it to the
        /// item, and returns every item flow plus the extra flows.
        /// </summary>
        protected IList<CashFlow> GenerateCashFlows(TTrn entity)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));
            var flows = new List<CashFlow>();

            IEnumerable<TSchedule> schedule = entity.Schedule;
            // With GenerateFlows off, only items whose maturity lies in the posting window are
            // used, both bounds inclusive; without posting or with a missing bound the sequence is
            // empty and no schedule flows are made.
            if (!entity.GeneralInfo.Type.GenerateFlows)
            {
                // Фильтрация потоков для дат с <PostMaturityFrom> по <PostMaturityTo>, 
                // если GenerateFlows = false, значит требуется генерация части потоков только на указанный период
                schedule = entity.PostCashFlows && entity.PostMaturityFrom.HasValue &&
                           entity.PostMaturityTo.HasValue
                    ? schedule.Where(x => x.MaturityDate >= entity.PostMaturityFrom &&
                                          x.MaturityDate <= entity.PostMaturityTo)
                    : schedule.Where(_ => false);
            }
            foreach (var pay in schedule)
            {
                foreach (var sfMeta in GetScheduleFlowsMeta(entity, pay))
                {
                    // An empty metadata description falls back to the transaction's description.
                    var description = string.IsNullOrEmpty(sfMeta.Description) ? entity.GeneralInfo.Description : sfMeta.Description;
                    var cashFlow = CreateFlow(sfMeta.Account, sfMeta.FlowCode, sfMeta.BudgetCode, pay.Ccy, pay.PaymentDate, sfMeta.Amount, sfMeta.CntrvAmount, sfMeta.QuotationPlace, sfMeta.RateDate,
                            description, entity.GeneralInfo.Reference);
                    pay.CashFlows.Add(cashFlow);
                }
                // Adds every flow of the item, including any it already held before this call.
                flows.AddRange(pay.CashFlows);
            }

            var otherCashFlows = GenerateOtherCashFlows(entity);
            if (otherCashFlows.Count > 0)
            {
                flows.AddRange(otherCashFlows);
            }
            return flows;
        }

        /// <summary>
        /// Generates flows only for a transaction that has none; an existing set is left alone
        /// apart from a status promotion, and the result is true in that case.
        /// </summary>
        public override bool CreateCashFlowsImpl(TTrn entity, bool skipUpdate = false)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));
            // A settled transaction gets its flows in Actual status, both when new and when
            // already present.
            var isUpdatePattern = entity.GeneralInfo.Status == DITransactionStatus.Settle;

            var commitedFlows = entity.CashFlows;
            if (commitedFlows.Count > 0)
            {
                if (isUpdatePattern)
                {
                    // Statuses are rewritten and persisted only if at least one flow is not Actual
                    // yet.
                    if (commitedFlows.Any(cf => cf.Status != CashFlowStatus.Actual))
                    {
                        commitedFlows.ForEach(cf => cf.Status = CashFlowStatus.Actual);
                        CashFlowRepository.Update(entity.CashFlows);
                    }
                }
                return true;
            } // Если потоков до этого ещё не было созданы

            var newFlows = GenerateCashFlows(entity);
            // For optional-posting types the earlier versions are synced before the empty check
            // below, so this still runs when the window produced no flows.
            if (!entity.GeneralInfo.Type.GenerateFlows)
            {
                SyncCashFlowsOfPreviousTrns(entity);
            }
            // Nothing generated means nothing is persisted and false is returned.
            if (newFlows.Count == 0) return false;
            foreach (var flow in newFlows)
            {
                if (isUpdatePattern)
                {
                    flow.Status = CashFlowStatus.Actual;
                }
                entity.CashFlows.Add(flow);
            }
            
            // All new flows are saved together after they have been attached to the transaction.
            CashFlowRepository.Update(entity.CashFlows);
            // For generating types earlier versions are synced only after the new flows are saved.
            if (entity.GeneralInfo.Type.GenerateFlows)
            {
                SyncCashFlowsOfPreviousTrns(entity);
            }
            return true;
        }

        /// <summary>
        /// Re-applies schedule metadata to existing flows of the items whose maturity passes the
        /// filter; fee and tax entries are skipped unless RecalcFeesAndTaxes is set.
        /// </summary>
        public void UpdateInterestRateFlows(TTrn entity, UpdateInterestRatesFilter filter)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));
            IList<long> toUpdate = new List<long>();
            foreach (var pay in entity.Schedule.Where(x => filter.IsValidDate(x.MaturityDate)))
            {
                foreach (var sfMeta in GetScheduleFlowsMeta(entity, pay).Where(x => filter.RecalcFeesAndTaxes || (x.Type != ScheduleFlowType.Fee && x.Type != ScheduleFlowType.Tax)))
                {
                    var description = string.IsNullOrEmpty(sfMeta.Description)
                        ? entity.GeneralInfo.Description
                        : sfMeta.Description;
                    
                    Func<CashFlow, bool> cashFlowSearchCondition = null;
                    // Interest flows are matched by account alone, so a flow whose flow code
                    // changed is still found; other types use UpdateFlow's default account plus
                    // flow code match.
                    if (sfMeta.Type == ScheduleFlowType.Interest)
                    {
                        cashFlowSearchCondition = x => x.Account.Id == sfMeta.Account.Id;
                    }
                    // Only flows already on the item are changed; a flow UpdateFlow creates when
                    // no match exists is not kept by this method.
                    UpdateFlow(pay.CashFlows.AsReadOnlyCollection(), sfMeta.Account, sfMeta.FlowCode, sfMeta.BudgetCode, pay.Ccy, pay.PaymentDate, sfMeta.Amount, sfMeta.CntrvAmount,
                        sfMeta.QuotationPlace, sfMeta.RateDate, description, entity.GeneralInfo.Reference, ref toUpdate, cashFlowSearchCondition);
                }
            }

            // Saving inside the EditByCashFlowUpdate context marks the change as coming from a
            // cash-flow update.
            using (IocContainer.Get<IOprnContext>().AddContext(TransactionModificationContext.EditByCashFlowUpdate))
            {
                CashFlowRepository.Update(entity.CashFlows);
            }
        }

        /// <summary>
        /// Per item: matches metadata to existing flows, drops unmatched non-Actual flows, attaches
        /// the newly created ones and reports them through toAdd; matched ids go into toUpdate.
        /// </summary>
        protected void SyncCashFlowsFromSchedule(TTrn entity, IEnumerable<TSchedule> scheduleItems, ref IList<CashFlow> toAdd, ref IList<long> toUpdate)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));
            if (scheduleItems == null) throw new ArgumentNullException(nameof(scheduleItems));
            if (toAdd == null) throw new ArgumentNullException(nameof(toAdd));
            if (toUpdate == null) throw new ArgumentNullException(nameof(toUpdate));

            foreach (var pay in scheduleItems)
            {
                var allPayFlows = new List<CashFlow>();
                foreach (var sfMeta in GetScheduleFlowsMeta(entity, pay))
                {
                    var description = string.IsNullOrEmpty(sfMeta.Description) ? entity.GeneralInfo.Description : sfMeta.Description;
                    // UpdateFlow returns null when it claimed an existing flow and a new, not yet
                    // attached flow otherwise.
                    var cf = UpdateFlow(pay.CashFlows.AsReadOnlyCollection(), sfMeta.Account, sfMeta.FlowCode, sfMeta.BudgetCode, pay.Ccy, pay.PaymentDate, sfMeta.Amount, sfMeta.CntrvAmount, sfMeta.QuotationPlace, sfMeta.RateDate, description, entity.GeneralInfo.Reference, ref toUpdate);
                    if (cf != null)
                    {
                        allPayFlows.Add(cf);
                    }
                }

                //удаляем потоки по которым произошли изменения в схеме
                var toUpdateInternal = toUpdate; //так можно поступать только потому, что 
                //эта лямбда нигде не сохраняется отдельно, а только используется в аргументе метода
                foreach (var cashflow in pay.CashFlows.Where(x => !toUpdateInternal.Contains(x.Id) && x.Status != CashFlowStatus.Actual).ToList())
                    pay.CashFlows.Remove(cashflow);

                // By this point the item kept only Actual flows and flows whose id is in toUpdate;
                // the ids list is shared across items, so ids matched earlier in the pass also
                // count.
                foreach (var newFlow in allPayFlows)
                    pay.CashFlows.Add(newFlow);

                // The caller adds toAdd to the transaction's own flow collection.
                toAdd.AddRange(allPayFlows);
            }
        }

        /// <summary>
        /// Claims the first flow in flows that meets the search condition and whose id is not yet
        /// in toUpdate, refreshing it unless it is Actual; with no such flow it returns a new one.
        /// Example: two metadata entries with the same account and flow code against two such
        /// flows: the first call claims the first flow, the second call skips it and claims the
        /// second.
        /// </summary>
        protected CashFlow UpdateFlow(IReadOnlyCollection<CashFlow> flows, Account2DI acc, FlowCode flowCode, BRADEREX.GeneralSetup.BL.BudgetCode budgetCode, BRADEREX.GeneralSetup.BL.Currency trnCcy, DateTime valueDate, decimal trnAmount, decimal cntrvAmount, QuotationPlace qp, DateTime? rateDate, string description, string reference, ref IList<long> toUpdate, Func<CashFlow, bool> cashFlowSearchCondition = null)
        {
            if (toUpdate == null) throw new ArgumentNullException(nameof(toUpdate));
            // Default match is same account id and same flow code id.
            if (cashFlowSearchCondition == null)
                cashFlowSearchCondition = x => x.Account.Id == acc.Id && x.FlowCode.Id == flowCode.Id;
            // A ref parameter cannot be captured by a lambda in C#, so the list is copied to a
            // local first.
            var alreadyUsed = toUpdate;
            var cashFlow = flows.FirstOrDefault(x => cashFlowSearchCondition(x) && !alreadyUsed.Contains(x.Id));
            if (cashFlow == null)
            {
                return CreateFlow(acc, flowCode, budgetCode, trnCcy, valueDate, trnAmount, cntrvAmount, qp, rateDate, description, reference);
            }

            // Recording the id keeps the flow from being claimed twice and from being deleted at
            // the end of the sync.
            toUpdate.Add(cashFlow.Id);
            // Actual flows are counted as matched but their data is left frozen.
            if (cashFlow.Status != CashFlowStatus.Actual)
            {
                // The existing status is passed through, so only amounts, dates and texts change.
                InitFlow(cashFlow, flowCode, budgetCode, trnCcy, cashFlow.Status, valueDate, trnAmount, cntrvAmount, qp, rateDate, description, reference);
            }
            // Null tells the caller that no new flow has to be added.
            return null;
        }

        /// <summary>
        /// New flows start in Confirmed status; the account is loaded from the Account2Cash
        /// repository by the master id of acc.
        /// </summary>
        protected CashFlow CreateFlow(Account2DI acc, FlowCode flowCode, BRADEREX.GeneralSetup.BL.BudgetCode budgetCode, BRADEREX.GeneralSetup.BL.Currency trnCcy, DateTime valueDate, decimal trnAmount, decimal cntrvAmount, QuotationPlace qp, DateTime? rateDate, string description, string reference)
        {
            if (acc == null) throw new ArgumentNullException(nameof(acc));
            var cashFlow = CashFlowRepository.CreateNewTemplate();
            cashFlow.Account = Acc2CashRepo.Get(acc.Master.Id, EagerLoadingMode.FirstLevelRelations);
            
            InitFlow(cashFlow, flowCode, budgetCode, trnCcy, CashFlowStatus.Confirmed, valueDate, trnAmount, cntrvAmount, qp, rateDate, description, reference);
            return cashFlow;
        }

        /// <summary>
        /// Overwrites all flow data: IsDebit follows the flow code's subcategory direction, TrnDate
        /// and ValueDate both get valueDate, TrnAmount holds the transaction-currency amount and
        /// Amount the counter-value.
        /// </summary>
        protected void InitFlow(CashFlow flow, FlowCode flowCode, BRADEREX.GeneralSetup.BL.BudgetCode budgetCode, BRADEREX.GeneralSetup.BL.Currency trnCcy, CashFlowStatus status, DateTime valueDate, decimal trnAmount, decimal cntrvAmount, QuotationPlace qp, DateTime? rateDate, string description, string reference)
        {
            if (flow == null) throw new ArgumentNullException(nameof(flow));
            flow.FlowCode = flowCode ?? throw new ArgumentNullException(nameof(flowCode));
            flow.IsDebit = flow.FlowCode.FlowSubcategory.Direction == TrxDirection.Debit;

            flow.Status = status;
            flow.TrnAmount = trnAmount;
            flow.TrnCurrency = trnCcy;
            flow.TrnDate = valueDate;
            flow.ValueDate = valueDate;
            flow.Amount = cntrvAmount;
            flow.QuotationPlace = qp;
            flow.RateDate = rateDate;
            flow.Description = description;
            flow.Reference = reference;
            
            // not overwriting budgetCode if it was entered by hand, instead of automatic filling
            flow.BudgetCode = flow.BudgetCode ?? budgetCode;
            // Origin is replaced on every initialization, including refreshes of existing flows.
            flow.Origin = new CashFlowOrigin(GetCashFlowOrigin());
        }

        /// <summary>
        /// Получает цепочку интерко между компаниями <paramref name="cmpFromId"/> и <paramref name="cmpToId"/> из кэша(однажды найденную цепочку не меняем) 
        /// </summary>
        /// <param name="cmpFromId">Id компании-источника</param>
        /// <param name="cmpToId">Id компании-назначения</param>
        IntercoChart GetIntercoChart(int cmpFromId, int cmpToId) =>
            _intercoChart ?? (_intercoChart = IocContainer.Get<IIntercoChartRepository>().GetChartByExpressionEager(x => x.Companies.Any(c => c.Cmp.Id == cmpFromId) && x.Companies.Any(c => c.Cmp.Id == cmpToId)));

        /// <summary>
        /// Получает все пути в интерко цепочке до компаний с заданными <paramref name="cmpFromId"/> и <paramref name="cmpToId"/>(однажды найденные пути - не меняем) 
        /// </summary>
        /// <param name="chart">Интерко цепочка, между элементами которой будет осуществлен поиск искомых путей</param>
        /// <param name="cmpFromId">Id компании-источника</param>
        /// <param name="cmpToId">Id компании-назначения</param>
        IReadOnlyList<IReadOnlyList<Company>> GetIntercoChartPaths(IntercoChart chart, int cmpFromId, int cmpToId)
        {
            // The cache is used only when non-empty, so an empty result from FindPaths is looked
            // up again on the next call; once filled, the ids and chart passed in are ignored.
            if (_pathsOfChart.Count > 0)
            {
                return _pathsOfChart;
            }

            var intercoPaymentBL = IocContainer.Get<IIntercoPaymentBL>();

            var companyRepo = IocContainer.Get<IRepository<Company, int>>();
            var cmpFrom = companyRepo.Get(cmpFromId, EagerLoadingMode.FirstLevelRelations);
            var cmpTo = companyRepo.Get(cmpToId, EagerLoadingMode.FirstLevelRelations);

            // Both companies are loaded with first-level relations before the path search.
            _pathsOfChart = intercoPaymentBL.FindPaths(cmpFrom, cmpTo, chart);

            return _pathsOfChart;
        }
        
        /// <summary>
        /// Получает данные о метаданных потоков (комбинаций счетов и данных потоков) для интерко-транзакции из цепочек интерко
        /// </summary>
        /// <param name="amount">Сумма потоков интерко-транзакции</param>
        /// <param name="trnCcy">Валюта интерко-транзакции</param>
        /// <param name="fromCmpId">Id компании из которой осуществляется платеж</param>
        /// <param name="toCmpId">Id компании в которую осуществляется платеж</param>
        /// <param name="accFrom">Интерко счет, принадлежащий компании, из которой осуществляется платеж. Значение не может быть пустым.</param>
        /// <param name="accTo">Интерко счет, принадлежащий компании, в которую осуществляется платеж. Значение не может быть пустым</param>
        /// <param name="qpAccFrom">Котировка счета списания</param>
        /// <param name="qpAccTo">Котировка счета зачисления</param>
        /// <param name="paymentDate">Дата потока:платежа/получения</param>
        /// <param name="flowData">Данные описывающие поток интерко-транзакции для пары счетов accFrom-accTo</param>
        /// <param name="typeIndex">Тип потока интерко-транзакции, приходящего в pair.From</param>
        protected IReadOnlyList<ScheduleFlowMeta> GetIntercoFlowsDataFromChart(decimal amount, Currency trnCcy, int fromCmpId, int toCmpId, Account2DI accFrom, Account2DI accTo,
            QuotationPlace qpAccFrom, QuotationPlace qpAccTo, DateTime paymentDate, (IntercoFlowData flowData, IntercoFlowData flowDataDuplex) flowData, ScheduleFlowType typeIndex)
        {
            // Builds metadata for every hop of the interco route between the source and
            // destination accounts, two entries per hop.
            if (accFrom == null) throw new ArgumentNullException(nameof(accFrom));
            if (accTo == null) throw new ArgumentNullException(nameof(accTo));

            // Both come from the instance caches, so the first call decides the chart and paths
            // used by later calls.
            IntercoChart chart = GetIntercoChart(fromCmpId, toCmpId);
            IReadOnlyList<IReadOnlyList<Company>> path = GetIntercoChartPaths(chart, fromCmpId, toCmpId);

            var intercoPaymentBL = IocContainer.Get<IIntercoPaymentBL>();
            var accFromId = accFrom.Id;
            var accToId = accTo.Id;
            // Finds the chart link that touches the source company and has an account pair
            // containing accFrom; First throws InvalidOperationException when there is none.
            var linkWithFrom = chart.Links.First(l =>
                (l.From.Id == fromCmpId || l.To.Id == fromCmpId) && l.Pairs.Any(p => p.From.Id == accFromId || p.To.Id == accFromId));
            var firstLinkPair = linkWithFrom.Pairs.First(p => p.From.Id == accFromId || p.To.Id == accFromId);
            (Company from, Company to) startPairCmp = linkWithFrom.From.Id == fromCmpId ? (linkWithFrom.From, linkWithFrom.To) : (linkWithFrom.To, linkWithFrom.From);

            // Same search at the destination side with accTo; the pair found is used for the last
            // hop's quotation place.
            var linkWithTo = chart.Links.First(l =>
                (l.From.Id == toCmpId || l.To.Id == toCmpId) && l.Pairs.Any(p => p.From.Id == accToId || p.To.Id == accToId));
            var lastLinkPair = linkWithTo.Pairs.First(p => p.From.Id == accToId || p.To.Id == accToId);
            (Company from, Company to) endPairCmp = linkWithTo.To.Id == toCmpId ? (linkWithTo.From, linkWithTo.To) : (linkWithTo.To, linkWithTo.From);

            // The route must start with the source link's companies in source-first order and end
            // with the destination link's companies in destination-last order. Example: path A, B,
            // C with start link A-B and end link B-C is accepted; a path starting B, A is not.
            var pathCmp = path.FirstOrDefault(p => p[0].Id == startPairCmp.from.Id && p[1].Id == startPairCmp.to.Id
                                                                   && p[p.Count - 2].Id == endPairCmp.from.Id && p[p.Count - 1].Id == endPairCmp.to.Id);
            if (pathCmp == null)
            {
                throw new BLException("Route between selected interco accounts doesn't exist.");
            }
            var repAccount = IocContainer.Get<IRepository<Account2DI, long>>();

            var allFlowsMeta = new List<ScheduleFlowMeta>();
            // One iteration per hop, so a path of three companies yields two hops and four
            // metadata entries.
            for (int i = 0; i < pathCmp.Count - 1; i++)
            {
                // Only the first hop is pinned to the source pair's From account code and the last
                // hop to the destination pair's To account code; middle hops pass an empty string.
                // With a two-company path the single hop is i == 0, so only the first-hop rule
                // applies.
                string quotationPlace = string.Empty;
                if (i == 0)
                {
                    quotationPlace = firstLinkPair.From.Master.Code;
                }
                else if (i == pathCmp.Count - 2)
                {
                    quotationPlace = lastLinkPair.To.Master.Code;
                }

                // Picks the account pair between the two hop companies for the transaction
                // currency and quotation place.
                var linkPair = intercoPaymentBL.GetPair(chart, pathCmp[i], pathCmp[i + 1], trnCcy, quotationPlace);
                if (linkPair == null)
                {
                    throw new ValidationException("Pair of accounts between companies was not found");
                }
                // A pair may be stored either way round, so each side is chosen by the owner of
                // its master account.
                var pairFrom = linkPair.From.Master.AccOwner.Id == pathCmp[i].Id ? linkPair.From : linkPair.To;
                var pairTo = linkPair.From.Master.AccOwner.Id == pathCmp[i + 1].Id ? linkPair.From : linkPair.To;
                // Both accounts are reloaded with first-level relations for the metadata.
                var pairFromAcc = repAccount.Get(pairFrom.Id, EagerLoadingMode.FirstLevelRelations);
                var pairToAcc = repAccount.Get(pairTo.Id, EagerLoadingMode.FirstLevelRelations);

                // Every hop carries the full amount; the sending side uses flowData and qpAccFrom,
                // the receiving side flowDataDuplex and qpAccTo, on every hop.
                allFlowsMeta.Add(GetScheduleFlowMeta(pairFromAcc, amount, flowData.flowData, qpAccFrom, trnCcy, paymentDate, typeIndex, true));
                allFlowsMeta.Add(GetScheduleFlowMeta(pairToAcc, amount, flowData.flowDataDuplex, qpAccTo, trnCcy, paymentDate, typeIndex, true));
            }

            return allFlowsMeta;
        }

        protected ScheduleFlowMeta GetScheduleFlowMeta(Account2DI account, decimal amount, FlowData flowData, QuotationPlace qp, Currency trnCurrency, DateTime paymentDate, ScheduleFlowType typeIdx, bool isInterco = false)
        {
            if (account == null) throw new ArgumentNullException(nameof(account));
            if (flowData == null) throw new ArgumentNullException(nameof(flowData));
            if (trnCurrency == null) throw new ArgumentNullException(nameof(trnCurrency));

            // Math.Round on decimal rounds half to even, so with two currency decimals 10.005
            // becomes 10.00 and 10.015 becomes 10.02.
            amount = Math.Round(amount, trnCurrency.DecimalsNumber);

            var sfMeta = new ScheduleFlowMeta()
            {
                Account = account,
                Amount = amount,
                FlowCode = flowData.Flw,
                BudgetCode = flowData.Bdg,
                Description = flowData.Dscr,
                Type = typeIdx,
                IsInterco = isInterco
            };
            // The currency conversion is run with the quotation place and payment date after all
            // other fields are set.
            sfMeta.ExecuteCcyConvertion(qp, trnCurrency, paymentDate);
            return sfMeta;
        }

        /// <summary>
        /// Синхронизация потоков с источниками, ихменившимися после редактирования потоков руками(не в рамках ручного перерасчета)
        /// </summary>
        /// <param name="cashFlow">Поток, по которому изменился статус</param>
        public override void OnCashFlowUpdate(CashFlow cashFlow)
        {
            // Spreads a manual status change of one flow to the flows of the same type on its
            // schedule item, then recomputes the transaction status.
            if (cashFlow == null) throw new ArgumentNullException(nameof(cashFlow));

            // Only a pending change of Status in the session triggers the propagation.
            if (!IocContainer.Get<ISessionHelper>().IsDirtyProperty(cashFlow, nameof(cashFlow.Status))) return;

            // The generator must be a TTrn; the cast throws InvalidCastException otherwise.
            var trn = (TTrn)cashFlow.Generator.UnProxy();
            var pay = trn.Schedule.FirstOrDefault(x => x.CashFlows.Contains(cashFlow));
            // Flows not owned by any schedule item are ignored.
            if (pay == null) return;

            List<ScheduleFlowMeta> scheduleFlowsMeta = GetScheduleFlowsMeta(trn, pay).AsList();
            // Flows are paired with metadata by position, so the counts must be equal.
            if (pay.CashFlows.Count != scheduleFlowsMeta.Count)
            {
                throw new BLException("Generated cash flows differs from transaction Schedule");
            }
            // The item's flows sorted by Id are assumed to follow the metadata order. Example:
            // metadata Principal, Interest, Interest and flow ids 10, 11, 12; changing 11 gives
            // type Interest, range indices 1 to 2, so flow 12 takes the same status.
            var orderedByIdCashFlows = pay.CashFlows.OrderBy(c => c.Id).ToList();
            var cashFlowIndex = orderedByIdCashFlows.IndexOf(cashFlow);

            // выбор потоков для изменения статуса
            var cfType = scheduleFlowsMeta[cashFlowIndex].Type;
            // The range runs from the first to the last entry of that type, so entries of other
            // types lying between them are updated as well.
            var cashFlowsBeforeFirst = scheduleFlowsMeta.FindIndex(x => x.Type == cfType);
            var cashFlowsBeforeLast = scheduleFlowsMeta.FindLastIndex(x => x.Type == cfType);

            var flowsToUpdate = new List<CashFlow>();
            for (int cfIdx = cashFlowsBeforeFirst; cfIdx <= cashFlowsBeforeLast; cfIdx++)
            {
                if (cfIdx == cashFlowIndex) continue;
                var dependentCashFlow = orderedByIdCashFlows[cfIdx];
                dependentCashFlow.Status = cashFlow.Status;
                // The reconciliation state follows the active reconciliation context.
                dependentCashFlow.RecState = GetDependentCFRecState(dependentCashFlow);
                flowsToUpdate.Add(dependentCashFlow);
            }
            using (IocContainer.Get<IOprnContext>().AddContext(TransactionModificationContext.EditByCashFlowUpdate))
            {
                CashFlowRepository.Update(flowsToUpdate);
            }

            // When every flow is Actual, including when there are none, the transaction is settled
            // now in UTC; otherwise it is reopened with its status date reset to the creation
            // time.
            bool hasNoFlowsToSync = trn.CashFlows.All(x => x.Status == CashFlowStatus.Actual);
            trn.GeneralInfo.StatusDate = hasNoFlowsToSync ? DateTime.UtcNow : trn.CreationDateTime;
            trn.GeneralInfo.Status = hasNoFlowsToSync ? DITransactionStatus.Settle : DITransactionStatus.Open;
        }

        private static ReconciledEntityState GetDependentCFRecState(CashFlow cfToUpdate)
        {
            // Outside a reconciliation context the state is kept.
            if (!cfToUpdate.IsReconciliationContextActive())
            {
                return cfToUpdate.RecState;
            };

            // Cancellation gives NotReconciled, Reconciliation gives Reconciled, and any other
            // reconciliation context gives PreReconciled.
            if (!IocContainer.Get<IOprnContext>().IsContextActive(ReconciliationContext.Cancelation))
            {
                if (!IocContainer.Get<IOprnContext>().IsContextActive(ReconciliationContext.Reconciliation))
                {
                    return ReconciledEntityState.PreReconciled;
                }
                return ReconciledEntityState.Reconciled;
            }

            return ReconciledEntityState.NotReconciled;
        }

        /// <summary>
        /// Chooses whether the value date is left out of flow initialization, using the interco or
        /// bank availability condition of the transaction type according to the flow's account.
        /// </summary>
        public override void OnCashFlowInitialize(ICashFlowInitializer cashFlowInitializer, CashFlow cashFlow, bool isEntityTransient, IList<string> dirtyProperties, out string[] skipInitializationForProperties)
        {
            if (cashFlowInitializer == null) throw new ArgumentNullException(nameof(cashFlowInitializer));
            if (cashFlow == null) throw new ArgumentNullException(nameof(cashFlow));

            var flowType = ((TTrn)cashFlow.Generator.UnProxy()).GeneralInfo.Type;
            var cfAvailabilityCondition = cashFlow.Account.Master.IsInterco
                ? flowType.IntercoFlows.AvailabilityCondition
                : flowType.BankFlows.AvailabilityCondition;

            // The condition is treated as off when not set or when manual generation is running.
            bool isAvailabilityConditionsOff = !cfAvailabilityCondition
                                               || IocContainer.Get<IOprnContext>().IsContextActive(BRADEREX.Cash.BL.Setup.AutoRec.CashReconciliationContext.ManualGeneration);

            if (isAvailabilityConditionsOff)
            {
                // With the condition off the value date is kept as is.
                skipInitializationForProperties = new[] { nameof(cashFlow.ValueDate) };
                return;
            }
            skipInitializationForProperties = null;
            if (cashFlowInitializer.IsToSetValueDate(cashFlow))
            {
                // new DateTime() is DateTime.MinValue, which clears the value date.
                cashFlow.ValueDate = new DateTime();
            }
        }

        /// <summary>
        /// Flat-fee metadata keeps the fee amount unrounded and converts it with the fee's own
        /// applied rate.
        /// </summary>
        protected static OtherFlowMeta GetFlatFeeFlowMeta(FlatFeeBase<TTrn> fee)
        {
            if (fee == null) throw new ArgumentNullException(nameof(fee));
            var flowMeta = new OtherFlowMeta()
            {
                Account = fee.Account,
                FlowCode = fee.FlowCode,
                BudgetCode = fee.BudgetCode,
                Amount = fee.Amount,
                Currency = fee.Ccy,
                PaymentDate = fee.Date,
                Description = fee.Description
            };
            flowMeta.ExecuteCcyConvertion(fee.QP, fee.Ccy, fee.Date, fee.AppliedRate);

            return flowMeta;
        }

        /// <summary>
        /// Hook returning the flows a penalty produces; the default yields none.
        /// </summary>
        protected virtual IList<OtherFlowMeta> GetPenaltyFlowsMeta(PenaltyBase<TTrn> penalty, TTrn trn)
        {
            return new List<OtherFlowMeta>();
        }

        /// <summary>
        /// Penalty metadata rounds the amount to the currency decimals; account is not checked
        /// here.
        /// </summary>
        protected static OtherFlowMeta GetPenaltyFlowMeta(PenaltyBase<TTrn> fee, Account2DI account, FlowData flowData, QuotationPlace qp, Currency trnCcy, decimal amount)
        {
            if (fee == null) throw new ArgumentNullException(nameof(fee));
            if (flowData == null) throw new ArgumentNullException(nameof(flowData));
            if (trnCcy == null) throw new ArgumentNullException(nameof(trnCcy));


            amount = Math.Round(amount, trnCcy.DecimalsNumber);

            var flowMeta = new OtherFlowMeta()
            {
                Account = account,
                FlowCode = flowData.Flw,
                BudgetCode = flowData.Bdg,
                Amount = amount,
                Currency = trnCcy,
                PaymentDate = fee.PaymentDate,
                Description = flowData.Dscr
            };
            flowMeta.ExecuteCcyConvertion(qp, trnCcy, fee.PaymentDate);

            return flowMeta;
        }

        /// <summary>
        /// Item flow collections are emptied before the base removes the transaction's flows.
        /// </summary>
        public override void DeleteCashFlowsImpl(TTrn entity)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));
            foreach (var pay in entity.Schedule)
            {
                pay.CashFlows.Clear();
            }

            base.DeleteCashFlowsImpl(entity);
        }

        /// <summary>
        /// Получить платежи, которые необходимо синхронизировать взависимости от того была ли сделана пост или отмена поста
        /// </summary>
        protected IEnumerable<TSchedule> GetSchedulesToSyncWhenOptionalPosting(TTrn entity, IEnumerable<TSchedule> scheduleToSync)
        {
            // Returns the schedule items whose maturity falls in the posting window, first
            // stretching or resetting that window from the existing flows; the window is written
            // back to the entity.
            if (entity == null) throw new ArgumentNullException(nameof(entity));
            // Without posting and without flows there is nothing to sync, so the result is empty.
            if (!entity.PostCashFlows && !entity.CashFlows.Any()) // Post не делался, потоки не начислялись
            {
                // Синхронить не требуется
                return scheduleToSync.Where(_ => false);
            }

            // When posting, the window is widened to cover the existing flows' value dates; when
            // posting was cancelled, it becomes exactly their span so those flows can be
            // reconciled. Example: window on days 10 to 20 with flows dated 5 to 15 becomes 5 to
            // 20. A null bound compares false and is replaced by the flow bound.
            if (entity.CashFlows.Count > 0)
            {
                var minCashFlowDate = entity.CashFlows.Min(x => x.ValueDate);
                var maxCashFlowDate = entity.CashFlows.Max(x => x.ValueDate);

                // Если был отменен пост синхронить все
                // Если был осущесвлен пост синхронить только те, что были отработаны

                if (entity.PostCashFlows)
                {
                    entity.PostMaturityFrom = entity.PostMaturityFrom < minCashFlowDate ? entity.PostMaturityFrom : minCashFlowDate;
                    entity.PostMaturityTo = entity.PostMaturityTo > maxCashFlowDate ? entity.PostMaturityTo : maxCashFlowDate;
                }
                else
                {
                    entity.PostMaturityFrom = minCashFlowDate;
                    entity.PostMaturityTo = maxCashFlowDate;
                }
            }
            // Both bounds are inclusive; a null bound makes the comparison false and excludes the
            // item.
            return scheduleToSync.Where(x => entity.PostMaturityFrom <= x.MaturityDate && x.MaturityDate <= entity.PostMaturityTo);
        }

        /// <summary>
        /// Recomputes all flows: matches schedule metadata to existing flows, adds new ones,
        /// deletes unmatched non-Actual flows, saves, then syncs earlier versions.
        /// </summary>
        public override void SyncCashFlowsImpl(TTrn entity, bool skipUpdate = false)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));

            // These two lists are shared by every sync helper below, so a flow claimed by one
            // helper cannot be claimed again or deleted.
            IList<CashFlow> toAdd = new List<CashFlow>();
            IList<long> toUpdate = new List<long>();

            var nextVersion = IocContainer.Get<IDITransactionBaseRepository<TTrn>>().GetNextVersion(entity);

            // Items maturing strictly before the next version's start are synced; the item
            // maturing exactly on that date is left to RecalcLastScheduleBeforeRenegotiation.
            var schedule = entity.Schedule.Where(x => nextVersion == null ||
                                                      x.MaturityDate <
                                                      nextVersion.Properties
                                                          .StartDate); // При перезаключении не надо синхронизировать потоки на те даты, что уже переведены

            if (!entity.GeneralInfo.Type.GenerateFlows)
            {
                var hasFlows = entity.CashFlows.Count != 0;
                schedule = GetSchedulesToSyncWhenOptionalPosting(entity, schedule);

                // Items in range but outside the posting window lose their flows, so they are not
                // kept as stale data.
                if (entity.PostCashFlows || hasFlows)
                {
                    // Очищаем потоки, которые не нужно синхронизировать
                    var payItemsToClear = entity.Schedule.Where(x => nextVersion == null ||
                                                                     x.MaturityDate <
                                                                     nextVersion.Properties
                                                                         .StartDate).Except(schedule);
                    foreach (var pay in payItemsToClear)
                    {
                        pay.CashFlows.Clear();
                    }
                }
            }

            SyncCashFlowsFromSchedule(entity, schedule, ref toAdd, ref toUpdate);

            if (nextVersion != null) // Если текущая транзакция уже перевыписана(это скорее всего какие-то правки старой версии)
            {
                // Пересчитываем транши при перезаключении
                // Только последний платеж транзакции
                var pay = entity.Schedule.LastOrDefault(x => x.MaturityDate == nextVersion.Properties.StartDate);
                // pay is null when no item matures on the next version's start date.
                RecalcLastScheduleBeforeRenegotiation(entity, pay, nextVersion.RenegotiationType, ref toAdd, ref toUpdate);
            }

            var otherCashFlows = SyncOtherCashFlows(entity, ref toUpdate);
            if (otherCashFlows.Count > 0)
            {
                toAdd.AddRange(otherCashFlows);
            }

            // Actual flows are always kept; any other flow not claimed during this pass is removed
            // from the transaction and deleted.
            var deletedCashFlows = entity.CashFlows.Where(x => !toUpdate.Contains(x.Id) && x.Status != CashFlowStatus.Actual).ToList();
            foreach (var dcf in deletedCashFlows)
            {
                entity.CashFlows.Remove(dcf);
            }
            CashFlowRepository.Delete(deletedCashFlows);

            foreach (var newFlow in toAdd)
            {
                entity.CashFlows.Add(newFlow);
            }

            // Saving is skipped when an XEye activation need is detected for the entity.
            if (!IocContainer.Get<IXEyeTicketRepository>().IsXEyeActivationNeedDetected(entity))
            {
                CashFlowRepository.Update(entity.CashFlows);
            }

            SyncCashFlowsOfPreviousTrns(entity);
        }

        /// <summary>
        /// Flat fees are matched against all transaction flows; a newly created flow is added to
        /// toAdd and linked to its fee.
        /// </summary>
        protected void SyncCashFlowsFromFlatFees(TTrn entity, IEnumerable<FlatFeeBase<TTrn>> flatFees, ref IList<CashFlow> toAdd, ref IList<long> toUpdate)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));
            if (flatFees == null) throw new ArgumentNullException(nameof(flatFees));
            if (toAdd == null) throw new ArgumentNullException(nameof(toAdd));
            if (toUpdate == null) throw new ArgumentNullException(nameof(toUpdate));

            foreach (var ff in flatFees)
            {
                var flowMeta = GetFlatFeeFlowMeta(ff);

                var cashFlow = UpdateFlow(entity.CashFlows.AsReadOnlyCollection(), flowMeta.Account, flowMeta.FlowCode, flowMeta.BudgetCode, flowMeta.Currency, flowMeta.PaymentDate, flowMeta.Amount, flowMeta.CntrvAmount, flowMeta.QuotationPlace, flowMeta.RateDate, flowMeta.Description, entity.GeneralInfo.Reference, ref toUpdate);
                if (cashFlow != null)
                {
                    toAdd.Add(cashFlow);
                    ff.CashFlow = cashFlow;
                }
            }
        }

        /// <summary>
        /// Each penalty is matched only against its own linked flow, so only one metadata entry can
        /// reuse it; each new flow replaces the link, and the last one created stays linked.
        /// </summary>
        protected void SyncCashFlowsFromPenalties(TTrn entity, IEnumerable<PenaltyBase<TTrn>> penalties, ref IList<CashFlow> toAdd, ref IList<long> toUpdate)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));
            if (penalties == null) throw new ArgumentNullException(nameof(penalties));
            if (toAdd == null) throw new ArgumentNullException(nameof(toAdd));
            if (toUpdate == null) throw new ArgumentNullException(nameof(toUpdate));

            foreach (var penalty in penalties)
            {
                var cashFlows = new List<CashFlow>();
                if (penalty.CashFlow != null)
                {
                    cashFlows.Add(penalty.CashFlow);
                }

                foreach (var flowMeta in GetPenaltyFlowsMeta(penalty, entity))
                {
                    var cashFlow = UpdateFlow(cashFlows.AsReadOnlyCollection(), flowMeta.Account, flowMeta.FlowCode, flowMeta.BudgetCode, flowMeta.Currency, flowMeta.PaymentDate, flowMeta.Amount, flowMeta.CntrvAmount, flowMeta.QuotationPlace, flowMeta.RateDate, flowMeta.Description, entity.GeneralInfo.Reference, ref toUpdate);
                    if (cashFlow != null)
                    {
                        toAdd.Add(cashFlow);
                        penalty.CashFlow = cashFlow;
                    }
                }
            }
        }

        /// <summary>
        /// Amortization of the latest-maturing item with positive amortization; Last throws
        /// InvalidOperationException when no item has any.
        /// </summary>
        protected decimal GetLastAmortization(TTrn entity)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));
            return entity.Schedule.OrderBy(x => x.MaturityDate).Last(x => x.Amortization > 0m).Amortization;
        }

        /// <summary>
        /// True makes the variable-rate date follow the rates' Predetermined flag and selects the
        /// plain rate times factor formulas below; overrides returning false need the prepaid and
        /// predetermined arguments instead.
        /// </summary>
        protected virtual bool IsPredeterminedFlagForVariableRate()
        {
            return true;
        }

        /// <summary>
        /// Устанавливает курс процентного платежа
        /// </summary>
        /// <param name="rates">Объект содержащий трехуровневую структуру процентной ставки (Single, Schedule, Period)</param>
        /// <param name="start">Дата начала процентного периода</param>
        /// <param name="end">Дата конца процентного периода</param>
        /// <param name="prepaid">Зачислять проценты в начале периода (необходимо для переменной ставки, чтобы правильно определить дату привязки к справочнику)</param>
        /// <returns>Заполняет поле прцентной ставки для одного платежа</returns>
        public decimal GetInterestRate(TrnRates rates, DateTime start, DateTime end, bool? prepaid = default(bool?))
        {
            // Fixed rates are returned as stored; variable rates are read from the rate table and
            // adjusted by margin, coefficient, ceiling and floor.
            if (rates == null) throw new ArgumentNullException(nameof(rates));
            if (rates.RateType == RateType.Fixed)
            {
                return rates.FixedRate;
            }
            if (rates.VarRate == null)
            {
                // A variable rate without a reference rate yields zero.
                return 0m;
            }
            bool dateMode;

            if (IsPredeterminedFlagForVariableRate())
                dateMode = rates.Predetermined;
            else
            {
                if (prepaid == null) throw new ArgumentNullException(nameof(prepaid));
                dateMode = prepaid.Value;
            }

            // The closest table rate to the period start or end is used, depending on dateMode.
            var rate = IocContainer.Get<BRADEREX.GeneralSetup.BL.IInterestRateRepository>().GetClosest(dateMode ? start : end, rates.VarRate.Id);
            // Financing uses the lender side and other transactions the borrower side; no rate
            // found gives zero.
            var rateVal = rate == null ? 0 :
                IsFinancing() ? rate.Lender : rate.Borrower;

            if (rates.VarRate.Basis == Basis.Month)
            {
                // Monthly rates are annualized, so 0.5 becomes 6.
                rateVal *= 12m;
            }
            // Example: margin 1, annual rate 6, coefficient 100 gives 1 + 6 * 100 / 100 = 7.
            rateVal = rates.Margin + rateVal * rates.Coefficient / 100m;

            // Проверка Пола и Потолка
            if (rateVal > rates.Ceiling)
            {
                return rates.Ceiling;
            }
            if (rateVal < rates.Floor)
            {
                return rates.Floor;
            }
            return rateVal;
        }

        /// <summary>
        /// Расчет процента(или процентов на брутто) в зависимости от торгового стандарта
        /// </summary>
        /// <param name="start">Начало процентного периода</param>
        /// <param name="end">Конец процентного периода</param>
        /// <param name="awp">Средневзвешенная сумма</param>
        /// <param name="calcMode">Вычисление методом простого роста</param>
        /// <param name="calcBasis">Вычисление на основе</param>
        /// <param name="prepaid">Получение % в начале процентного периода(IPM)</param>
        /// <param name="rate">Процентная ставка</param>
        /// <param name="predetermined">Устанавливается, если расчет процентов производится в начале года(необходим для переменной ставки, чтобы правильно определить дату привязки к справочнику), в противном случае на брутто</param>
        /// <param name="daysNum">Кол-во дней в процентном периоде</param>
        public decimal CalcInterest(DateTime start, DateTime end, decimal awp, InterestsCalculationMode calcMode, DayCountBasis calcBasis, bool prepaid, decimal rate, bool? predetermined, out int daysNum)
        {
            // Yield and compounded modes return early; every other mode falls through to the
            // simple formulas. In these formulas rate is added to 1, so it is a fraction, not a
            // percent.
            switch (calcMode)
            {
                case InterestsCalculationMode.Yield:
                {
                    var (factor, _, _) = TrnCalculationHelper.GetFactorData(start, end, calcBasis, out daysNum);
                    // The power is computed in double and cast back to decimal.
                    var pow = (decimal)Math.Pow((double)(1 + rate), (double)factor);
                    // Example: awp 1000, rate 0.1, factor 1 gives pow 1.1, so interest 100 when
                    // paid at the end and 1000 - 909.09 = 90.91 when prepaid.
                    return prepaid ? awp - awp / pow : awp * (pow - 1);
                }
                case InterestsCalculationMode.Compounded:
                {
                    var (_, numerator, denominator) = TrnCalculationHelper.GetFactorData(start, end, calcBasis, out daysNum);
                    // Compounds the rate per denominator unit over numerator units.
                    var result = (decimal)Math.Pow((double)(1 + rate / denominator), numerator);
                    return awp * (result - 1);
                }
            }
            var (factor2, numerator2, denominator2) = TrnCalculationHelper.GetFactorData(start, end, calcBasis, out daysNum);

            // With the default flag this is plain simple interest on the factor.
            if (IsPredeterminedFlagForVariableRate())
                return awp * rate * factor2;
            if (predetermined == null) throw new ArgumentNullException(nameof(predetermined));
            if (!prepaid && predetermined == true)
            {
                // Example: awp 1000, rate 0.1, numerator 180, denominator 360 gives 18000 / 342 =
                // 52.63.
                return awp * numerator2 * rate / (denominator2 - rate * numerator2);
            }
            // For a nullable bool, !predetermined is true only when predetermined is false.
            // Example with the numbers above: 1000 / (1 + 360 / 18) = 47.62. A zero rate skips
            // this branch and gets zero from the simple formula.
            if (prepaid && !predetermined == true && (rate != 0))
            {
                return awp / (1 + denominator2 / (rate * numerator2));
            }
            // Example: 1000 * 0.1 * 180 / 360 = 50.
            return awp * rate * numerator2 / denominator2;
        }

        /// <summary>
        /// Расчет процентной ставки по Сумме процентов
        /// </summary>
        /// <param name="start">Дата начала процентного периода</param>
        /// <param name="end">Дата конца процентного периода</param>
        /// <param name="awp">Средневзвешенная сумма</param>
        /// <param name="calcBasis">База процентного периода</param>
        /// <param name="prepaid">Получение % в начале процентного периода(IPM)</param>
        /// <param name="predetermined">Устанавливается, если расчет процентов производится в начале года(необходим для переменной ставки, чтобы правильно определить дату привязки к справочнику), в протовном случае на брутто</param>
        /// <param name="interestAmount">Проценты BAM</param>
        /// <param name="daysNum">Кол-во дней в процентном периоде</param>
        public decimal CalcInterestRateByInterestAmount(DateTime start, DateTime end, decimal awp, DayCountBasis calcBasis, bool prepaid, bool? predetermined, decimal interestAmount, out int daysNum)
        {
            // Inverts CalcInterest's simple formulas and returns a percent; a zero awp, factor or
            // numerator makes decimal division throw DivideByZeroException.
            var (factor, numerator, denominator) = TrnCalculationHelper.GetFactorData(start, end, calcBasis, out daysNum);

            if (IsPredeterminedFlagForVariableRate())
                return interestAmount / awp / factor * 100;
            if (predetermined == null) throw new ArgumentNullException(nameof(predetermined));

            if (!prepaid && predetermined == true)
                return interestAmount * denominator / ((decimal)numerator * (awp + interestAmount)) * 100;
            if (prepaid && predetermined == false)
                return interestAmount * denominator / ((decimal)numerator * (awp - interestAmount)) * 100;
            // The remaining flag combinations fall back to the simple inverse, the same cases that
            // use the simple formula in CalcInterest.
            return interestAmount * denominator / (awp * numerator) * 100;
        }
    }
}

/*
 * Builds the cash flows of a financial line from its payment schedule and fees, and keeps them in
 * step with it. GetFeesPayments works out dated fee amounts for one-time, periodic, authorization,
 * utilization and non-utilization fees, with single, step or level tiers and VAT. Each schedule
 * item takes the fee payments that match its maturity date and currency, and turns each positive
 * amount component into flow metadata. Creation builds flows through CreateFlow. Sync instead
 * reuses existing flows matched by account and flow code, removes unmatched non-actual ones, and
 * keeps actual ones. Flows are held both on each schedule item and on the entity, and both
 * collections change before the repository update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Modularity;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.SlidingDate;
using MiroLin.BL.XEye;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.XEye;
using MiroLin.Tools;
using RALRENEX.BL.Data;
using RALRENEX.BL.Data.FinLines.Schedule;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.BL.Setup.FinLine;
using RALRENEX.BL.Setup.FinLine.Fees;
using RALRENEX.BL.Setup.Transaction;

namespace RALRENEX.BL.Setup
{
    /// <summary>
    /// Shared cash-flow logic for financial lines whose schedule items are TSchedule. Subclasses
    /// supply IsFinancing and the origin that InitFlow stamps on every flow.
    /// </summary>
    public abstract class FinLineBaseBL<TFinLine, TSchedule> : CashFlowsGeneratorBL<TFinLine>, IFinLineBaseBL<TFinLine>
        where TFinLine : BaseFinancialLine<TFinLine, TSchedule>
        where TSchedule : FinLineSchedule<TFinLine>
    {
        protected FinLineBaseBL(Lazy<IRepository<CashFlow, long>> cashFlowRepo)
            : base(cashFlowRepo)
        {
        }

        public abstract bool IsFinancing();
        /// <summary>
        /// Called once per InitFlow, so every created or rewritten flow gets its own CashFlowOrigin
        /// wrapper around this value.
        /// </summary>
        protected abstract IOriginInstance GetCashFlowOrigin();

        #region generate cash flows

        /// <summary>
        /// Generates fresh flows for every schedule item and appends them to that item's CashFlows.
        /// The returned list holds the whole content of each item's CashFlows, which includes any
        /// flows the item already held, so callers get every schedule-level flow.
        /// </summary>
        protected IList<CashFlow> GenerateCashFlows(TFinLine entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            var toAdd = new List<CashFlow>();
            // Fee payments are computed once for the whole line and then filtered per schedule
            // item.
            var feesPays = GetFeesPayments(entity);
            foreach (var pay in entity.Schedule)
            {
                // A fee payment belongs to this item only when its date part equals the item's
                // MaturityDate and its fee currency matches the item's currency. The flow itself
                // is dated with PaymentDate.
                var payFees = feesPays.Where(x => x.PayDate.Date == pay.MaturityDate && x.Fee.Ccy.Id == pay.Ccy.Id).Select(x => x.Fee).ToList();
                foreach (var meta in GetScheduleFlowsMeta(entity, pay, payFees))
                {
                    // An empty meta description falls back to the line's own description.
                    string desc = string.IsNullOrEmpty(meta.Description) ? entity.Description : meta.Description;

                    CashFlow flow = CreateFlow(meta.Account,
                        meta.FlowCode,
                        meta.BudgetCode,
                        pay.Ccy,
                        pay.PaymentDate,
                        meta.Amount,
                        meta.CntrvAmount,
                        meta.QuotationPlace,
                        meta.RateDate,
                        desc,
                        string.Empty);

                    pay.CashFlows.Add(flow);
                }
                toAdd.AddRange(pay.CashFlows);
            }
            return toAdd;
        }

        /// <summary>
        /// Generates flows only for a line that has none yet. It returns true at once if flows
        /// exist, false when the schedule yields nothing, and otherwise adds the flows to the
        /// entity and persists them.
        /// </summary>
        public override bool CreateCashFlowsImpl(TFinLine entity, bool skipUpdate = false)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            if (entity.CashFlows.Count > 0)
                return true;

            IList<CashFlow> toAdd = GenerateCashFlows(entity);

            if (toAdd.Count == 0)
                return false;

            foreach (CashFlow flow in toAdd) entity.CashFlows.Add(flow);
            CashFlowRepository.Update(entity.CashFlows);
            return true;
        }

        /// <summary>
        /// Reconciles the entity's flows with the current schedule. Flows that were reused are
        /// listed by id in toUpdate, new flows collect in toAdd, and the rest are dropped unless
        /// they are Actual.
        /// </summary>
        public override void SyncCashFlowsImpl(TFinLine entity, bool skipUpdate = false)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            IList<CashFlow> toAdd = new List<CashFlow>();
            IList<long> toUpdate = new List<long>();

            var schedule = entity.Schedule;
            SyncCashFlowsFromSchedule(entity, schedule, ref toAdd, ref toUpdate);

            // ToList copies the selection first, so the collection is not changed while it is
            // being enumerated. Actual flows survive even when the schedule no longer produces
            // them.
            foreach (CashFlow flow in entity.CashFlows.Where(x => !toUpdate.Contains(x.Id) && x.Status != CashFlowStatus.Actual).ToList())
                entity.CashFlows.Remove(flow);

            foreach (CashFlow flow in toAdd) entity.CashFlows.Add(flow);

            // Persistence is skipped when IsXEyeActivationNeedDetected returns true for the
            // entity. The in-memory collections are already changed either way.
            if (!IocContainer.Get<IXEyeTicketRepository>().IsXEyeActivationNeedDetected((IEntityWithXEye)entity))
                CashFlowRepository.Update(entity.CashFlows);
        }

        /// <summary>
        /// Per schedule item, each meta is matched to an existing flow through UpdateFlow, or gets
        /// a new one. The item then loses its unmatched non-actual flows and gains the new ones.
        /// toUpdate accumulates across all items, so a flow claimed by one item cannot be claimed
        /// again.
        /// </summary>
        protected void SyncCashFlowsFromSchedule(TFinLine entity,
            IEnumerable<TSchedule> scheduleItems,
            ref IList<CashFlow> toAdd,
            ref IList<long> toUpdate)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            if (scheduleItems == null)
                throw new ArgumentNullException("scheduleItems");

            if (toAdd == null)
                throw new ArgumentNullException("toAdd");

            if (toUpdate == null)
                throw new ArgumentNullException("toUpdate");

            var feesPay = GetFeesPayments(entity);
            foreach (var pay in scheduleItems)
            {
                var payFees = feesPay.Where(x => x.PayDate.Date == pay.MaturityDate && x.Fee.Ccy.Id == pay.Ccy.Id).Select(x => x.Fee).ToList();
                var toAddInternal = new List<CashFlow>();
                foreach (var meta in GetScheduleFlowsMeta(entity, pay, payFees))
                {
                    string desc = string.IsNullOrEmpty(meta.Description) ? entity.Description : meta.Description;

                    CashFlow flow = UpdateFlow(pay.CashFlows.AsReadOnlyCollection(),
                        meta.Account,
                        meta.FlowCode,
                        meta.BudgetCode,
                        pay.Ccy,
                        pay.PaymentDate,
                        meta.Amount,
                        meta.CntrvAmount,
                        meta.QuotationPlace,
                        meta.RateDate,
                        desc,
                        string.Empty,
                        ref toUpdate);

                    if (flow != null)
                        toAddInternal.Add(flow);
                }

                // A ref parameter cannot be captured in a lambda, so the list is copied into a
                // local before the Where below.
                var toUpdateInternal = toUpdate;
                foreach (CashFlow flow in pay.CashFlows.Where(x => !toUpdateInternal.Contains(x.Id) && x.Status != CashFlowStatus.Actual).ToList())
                    pay.CashFlows.Remove(flow);

                foreach (CashFlow flow in toAddInternal) pay.CashFlows.Add(flow);
                toAdd.AddRange(toAddInternal);
            }
        }

        /// <summary>
        /// Finds the first flow in flows with the same account id and flow code id whose id is not
        /// yet in toUpdate, and claims it by adding its id. Actual flows only get description and
        /// reference rewritten. Other flows are fully reinitialized but keep their status. It
        /// returns null when a flow was reused and a new unsaved flow when none matched.
        /// </summary>
        protected CashFlow UpdateFlow(IReadOnlyCollection<CashFlow> flows,
            Account2DI acc,
            FlowCode flowCode,
            BudgetCode budgetCode,
            Currency trnCcy,
            DateTime valueDate,
            decimal trnAmount,
            decimal cntrvAmount,
            QuotationPlace qp,
            DateTime? rateDate,
            string description,
            string reference,
            ref IList<long> toUpdate)
        {
            if (toUpdate == null)
                throw new ArgumentNullException("toUpdate");

            // Local copy, because the ref parameter cannot be used inside the lambda.
            IList<long> alreadyUsed = toUpdate;
            CashFlow flow = flows.FirstOrDefault(x => x.Account.Id == acc.Id && x.FlowCode.Id == flowCode.Id && !alreadyUsed.Contains(x.Id));
            if (flow == null)
                return CreateFlow(acc, flowCode, budgetCode, trnCcy, valueDate, trnAmount, cntrvAmount, qp, rateDate, description, reference);

            toUpdate.Add(flow.Id);

            if (flow.Status == CashFlowStatus.Actual)
            {
                flow.Description = description;
                flow.Reference = reference;
            }
            else
            {
                InitFlow(flow, flowCode, budgetCode, trnCcy, flow.Status, valueDate, trnAmount, cntrvAmount, qp, rateDate, description, reference);
            }
            return null;
        }

        /// <summary>
        /// Makes a new flow from the repository template with status Original. Its account is
        /// reloaded as Account2Cash by the id of acc.Master with first-level relations
        /// eager-loaded.
        /// </summary>
        protected CashFlow CreateFlow(Account2DI acc,
            FlowCode flowCode,
            BudgetCode budgetCode,
            Currency trnCcy,
            DateTime valueDate,
            decimal trnAmount,
            decimal cntrvAmount,
            QuotationPlace qp,
            DateTime? rateDate,
            string description,
            string reference)
        {
            if (acc == null)
                throw new ArgumentNullException("acc");

            var flow = CashFlowRepository.CreateNewTemplate();
            flow.Account = IocContainer.Get<IRepository<Account2Cash, long>>().Get(acc.Master.Id, EagerLoadingMode.FirstLevelRelations);
            InitFlow(flow, flowCode, budgetCode, trnCcy, CashFlowStatus.Original, valueDate, trnAmount, cntrvAmount, qp, rateDate, description, reference);
            return flow;
        }

        /// <summary>
        /// Overwrites a flow's fields from the given values. TrnDate and ValueDate both take
        /// valueDate, and Amount takes the countervalue. A null flowCode throws before any field is
        /// set.
        /// </summary>
        protected void InitFlow(CashFlow flow,
            FlowCode flowCode,
            BudgetCode budgetCode,
            Currency trnCcy,
            CashFlowStatus status,
            DateTime valueDate,
            decimal trnAmount,
            decimal cntrvAmount,
            QuotationPlace qp,
            DateTime? rateDate,
            string description,
            string reference)
        {
            if (flow == null)
                throw new ArgumentNullException("flow");

            flow.FlowCode = flowCode ?? throw new ArgumentNullException("flowCode");
            // The debit flag is derived from the flow code's subcategory direction, not passed in.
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
            // An existing budget code is kept, so budgetCode only fills a blank one, including
            // when a reused flow is reinitialized.
            flow.BudgetCode = flow.BudgetCode ?? budgetCode;
            flow.Origin = new CashFlowOrigin(GetCashFlowOrigin());
        }

        /// <summary>
        /// Empties every schedule item's flow list before the base deletion runs, so no item keeps
        /// references to deleted flows.
        /// </summary>
        public override void DeleteCashFlowsImpl(TFinLine entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            foreach (var pay in entity.Schedule)
                pay.CashFlows.Clear();

            base.DeleteCashFlowsImpl(entity);
        }

        /// <summary>
        /// Yields at most five metas, in a fixed order: one-time, periodic, authorization,
        /// utilization, non-utilization. Only components greater than zero are included. Each is
        /// tied to the first related fee of the matching type, and First throws if the fee payments
        /// for this date and currency hold no fee of that type.
        /// </summary>
        private static IList<ScheduleFlowMeta> GetScheduleFlowsMeta(TFinLine entity,
            TSchedule pay,
            IReadOnlyCollection<FinLineFee> relatedFees)
        {
            if (pay == null)
                throw new ArgumentNullException("pay");

            var res = new List<ScheduleFlowMeta>();
            if (pay.OneTimeAmount > decimal.Zero)
                res.Add(GetScheduleFlowMeta(pay, pay.OneTimeAmount, relatedFees.First(x => x.Type == FinLineFeeType.OneTimeAmount)));
            if (pay.PeriodicAmount > decimal.Zero)
                res.Add(GetScheduleFlowMeta(pay, pay.PeriodicAmount, relatedFees.First(x => x.Type == FinLineFeeType.PeriodicAmount)));
            if (pay.AuthorizationAmount > decimal.Zero)
                res.Add(GetScheduleFlowMeta(pay, pay.AuthorizationAmount, relatedFees.First(x => x.Type == FinLineFeeType.PercentOfAuthorization)));
            if (pay.UtilizationAmount > decimal.Zero)
                res.Add(GetScheduleFlowMeta(pay, pay.UtilizationAmount, relatedFees.First(x => x.Type == FinLineFeeType.PercentOfUtilization)));
            if (pay.NonUtilizationAmount > decimal.Zero)
                res.Add(GetScheduleFlowMeta(pay, pay.NonUtilizationAmount, relatedFees.First(x => x.Type == FinLineFeeType.PercentOfNonUtilization)));

            return res;
        }

        /// <summary>
        /// The amount is made positive and rounded to the currency's decimals with decimal.Round's
        /// default banker's rounding. For example, -12.345 with 2 decimals gives 12.34. The
        /// description is the localized caption of the fee type.
        /// </summary>
        private static ScheduleFlowMeta GetScheduleFlowMeta(TSchedule pay, decimal amount, FinLineFee fee)
        {
            if (pay == null)
                throw new ArgumentNullException("pay");

            if (fee == null)
                throw new ArgumentNullException("fee");

            amount = Math.Abs(amount);
            amount = decimal.Round(amount, pay.Ccy.DecimalsNumber);

            var meta = new ScheduleFlowMeta
            {
                Account = fee.Account,
                Amount = amount,
                FlowCode = fee.FlowCode,
                BudgetCode = fee.BudgetCode,
                Description = LocalizationHelper.GetEnumElementCaption(fee.Type)
            };
            // Runs the currency conversion with the fee's quotation place, currency and applied
            // rate at the schedule item's payment date.
            meta.ExecuteCcyConvertion(fee.QP, fee.Ccy, pay.PaymentDate, fee.AppliedRate);
            return meta;
        }

        #endregion generate cash flows

        #region fees

        /// <summary>
        /// Key of the step or level group most recently handled in GetFeesPayments' main loop. It
        /// is compared field by field with each fee.
        /// </summary>
        private sealed class StepLevelGroupIdentifier
        {
            public FinLineFeeCalculationType CalcType { get; set; }
            public string Ccy { get; set; }
            public DateTime StartDate { get; set; }
            public FinLineFeeType Type { get; set; }
        }

        /// <summary>
        /// Returns fee payments as (date, amount incl. VAT, fee), sorted by date. OrderBy is
        /// stable, so payments on the same date keep their generation order. One-time fees pay once
        /// at their start date. The other types pay once per period from
        /// TrnCalculationHelper.GetPeriodsDates.
        /// </summary>
        public IReadOnlyList<(DateTime PayDate, decimal Amount, FinLineFee Fee)> GetFeesPayments(TFinLine entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            IBranchCalendarRepository calendarRepositoty = IocContainer.Get<IBranchCalendarRepository>();
            // Interest series per transaction id, with its day-count basis. It is filled only when
            // a utilization or non-utilization fee exists, and only those fee types read it below.
            var subTrxInterests = new Dictionary<long, (DayCountBasis calcBasis, IReadOnlyList<(DateTime date, decimal amount)> interests)>();
            IEnumerable<BaseTransactionDI> fineLineTransactions = entity.Details
                .SelectMany(x => x.Transactions);
            // Grouping by subcategory resolves the transaction repository once per subcategory
            // rather than once per transaction.
            var groupedTransactionsBySubCategory =
                from t in fineLineTransactions
                group t by t.GeneralInfo.Type.SubCategory
                     into tg
                select new { SubCategory = tg.Key, Transactions = tg.ToList() };

            if (entity.Fees.Any(x => x.Type == FinLineFeeType.PercentOfNonUtilization ||
                                     x.Type == FinLineFeeType.PercentOfUtilization))
            {
                foreach (var item in groupedTransactionsBySubCategory)
                {
                    IDITransactionBaseRepository trxRepo = (IDITransactionBaseRepository)RepositoryHelper.GetRepositoryByType(item.SubCategory.GetTrnTypeBySubCategory());
                    foreach (var top in item.Transactions)
                    {
                        IReadOnlyList<(DateTime Date, decimal Amount)> outstandings = trxRepo.GetTransactionOutstandings(top);
                        var interestsByOutstanding = new List<(DateTime Date, decimal Amount)>();
                        foreach ((DateTime Date, decimal Amount) in outstandings)
                        {
                            // Each outstanding point becomes an amount of outstanding × the
                            // transaction's FinLineRate × the financial line's AppliedRate.
                            decimal interestAmount = Amount * top.Properties.FinLineRate * top.FinancialLine.AppliedRate;
                            interestsByOutstanding.Add((Date, interestAmount));
                        }
                        DayCountBasis basis = trxRepo.GetInterests(top).MaturityDates.CalcBasis;
                        // Dictionary.Add throws ArgumentException if the same transaction id shows
                        // up twice across the line's details.
                        subTrxInterests.Add(top.Id, (basis, interestsByOutstanding));
                    }

                }
            }

            StepLevelGroupIdentifier groupItem = null;
            List<FinLineFee> groupItemFees = null;
            // Step and level fees sharing calc type, currency id, start date and fee type form one
            // tiered group and are evaluated together.
            var feesGroups = entity.Fees.Where(IsStepLevelFee)
                .GroupBy(x => new { x.CalcType, Ccy = x.Ccy.Id, StartDate = x.StartDate.Date, x.Type }, v => v, (k, v) => new { Group = k, Fees = v.ToList() })
                .ToList();
            bool IsStepLevelFee(FinLineFee fee) => fee.CalcType != FinLineFeeCalculationType.Single &&
                        fee.Type != FinLineFeeType.OneTimeAmount &&
                        fee.Type != FinLineFeeType.PeriodicAmount;
            // Percentage fee over a day fraction, then clamped. For example, 1,000,000 × 0.5 × 30
            // / (100 × 360) = 416.67, which a minimum of 500 raises to 500. A maximum of zero
            // means no cap.
            decimal CalculateSingleFee(decimal mainAmount, decimal feeAmount, int daysInPeriod, int daysBasis, decimal min, decimal max)
            {
                decimal amount = mainAmount * feeAmount * daysInPeriod / (decimal)(100 * daysBasis);
                amount = amount < min ? min : amount;
                if (max > decimal.Zero)
                    amount = amount > max ? max : amount;
                return amount;
            }
            // Splits mainAmount across tiers in ascending ceiling order, with the zero-ceiling
            // default tier last taking the rest. Each slice is charged at its own rate, minimum
            // and maximum. With ceilings 100 and 300 and an amount of 350, the slices are 100, 200
            // and 50. A zero slice still gets its tier's minimum. First throws if the group has no
            // zero-ceiling tier.
            decimal CalculateStepGroup(decimal mainAmount, int daysInPeriod, int daysBasis, List<FinLineFee> feesOfStepGroup)
            {
                FinLineFee defaultFee = feesOfStepGroup.First(x => x.Ceiling == decimal.Zero);
                var periods = feesOfStepGroup.Where(x => x.Ceiling > decimal.Zero).OrderBy(x => x.Ceiling).ToList();
                periods.Add(defaultFee);
                decimal finalAmount = 0;
                var groupItems = new List<decimal>();
                for (int i = 0; i < periods.Count; i++)
                {
                    decimal splitedAmount;
                    if (i == 0 && periods[i].Ceiling > decimal.Zero)
                        splitedAmount = mainAmount > periods[i].Ceiling ? periods[i].Ceiling : mainAmount;
                    else if (i == periods.Count - 1)
                        splitedAmount = mainAmount - groupItems.Sum();
                    else
                    {
                        decimal sum = mainAmount - groupItems.Sum();
                        decimal periodCeiling = periods[i].Ceiling - periods[i - 1].Ceiling;
                        splitedAmount = sum < periodCeiling ? sum : periodCeiling;
                    }

                    groupItems.Add(splitedAmount);

                    decimal amount = splitedAmount * periods[i].Amount * daysInPeriod / (decimal)(100 * daysBasis);
                    amount = amount < periods[i].Minimum ? periods[i].Minimum : amount;
                    if (periods[i].Maximum > decimal.Zero)
                        amount = amount > periods[i].Maximum ? periods[i].Maximum : amount;
                    finalAmount += amount;
                }
                return finalAmount;
            }
            decimal CalculateLevelGroup(decimal mainAmount, int daysInPeriod, int daysBasis, List<FinLineFee> feesOfLevelGroup)
            {
                FinLineFee defaultFee = feesOfLevelGroup.First(x => x.Ceiling == decimal.Zero);
                // Applies one tier to the whole amount: the lowest ceiling that is at least
                // mainAmount, else the default. With ceilings 100 and 300, an amount of 250 uses
                // the 300 tier, and 400 uses the default.
                FinLineFee requiredFee = feesOfLevelGroup.Where(x => x.Ceiling > decimal.Zero).OrderBy(x => x.Ceiling).ToList().Find(x => x.Ceiling >= mainAmount) ?? defaultFee;
                decimal amount = mainAmount * requiredFee.Amount * daysInPeriod / (decimal)(100 * daysBasis);
                amount = amount < requiredFee.Minimum ? requiredFee.Minimum : amount;
                if (requiredFee.Maximum > decimal.Zero)
                    amount = amount > requiredFee.Maximum ? requiredFee.Maximum : amount;
                return amount;
            }

            var res = new List<(DateTime PayDate, decimal Amount, FinLineFee Fee)>();
            foreach (FinLineFee fee in entity.Fees)
            {
                var stDate = fee.StartDate.Date;
                var enDate = fee.EndDate.Date;
                // A fee whose key equals the last step/level group is skipped whole, because that
                // group's payments were already produced from its first fee. Single, one-time and
                // periodic fees leave groupItem unchanged.
                if (groupItem == null || groupItem.Type != fee.Type || groupItem.StartDate != stDate || groupItem.Ccy != fee.Ccy.Id || groupItem.CalcType != fee.CalcType)
                {
                    if (IsStepLevelFee(fee))
                    {
                        var feesGroup = feesGroups.First(x => x.Group.CalcType == fee.CalcType &&
                           x.Group.StartDate == stDate &&
                           x.Group.Ccy == fee.Ccy.Id && x.Group.Type == fee.Type);
                        groupItem = new StepLevelGroupIdentifier
                        {
                            Type = feesGroup.Group.Type,
                            StartDate = feesGroup.Group.StartDate,
                            Ccy = feesGroup.Group.Ccy,
                            CalcType = feesGroup.Group.CalcType
                        };
                        groupItemFees = feesGroup.Fees;
                    }

                    if (fee.Type == FinLineFeeType.OneTimeAmount)
                    {
                        // VAT is a percentage added on top: 100 with VAT 20 gives 120. It is
                        // rounded to the currency's decimals, away from zero.
                        decimal amount = fee.Amount * (decimal.One + fee.VAT / 100);
                        amount = decimal.Round(amount, fee.Ccy.DecimalsNumber, MidpointRounding.AwayFromZero);
                        res.Add((stDate, amount, fee));
                        continue;
                    }

                    // The calendar is looked up by the branch of the fee's account. The id passed
                    // is null when the fee has no account.
                    BaseCalendar auditingCalendar = calendarRepositoty.GetMappedCalendarForRollingDate(fee.Account?.GetAccount().Branch.Id, null);
                    IList<(DateTime PeriodStart, DateTime PeriodEnd)> periods = 
                        TrnCalculationHelper.GetPeriodsDates(stDate, enDate, stDate, fee.Periodicity.GetTrnPeriodicity(), fee.Prepaid, fee.EndOfMonth, TrnPaymentDeferment.Next, auditingCalendar);
                    if (fee.Type == FinLineFeeType.PeriodicAmount)
                    {
                        foreach ((DateTime PeriodStart, DateTime _) in periods)
                        {
                            decimal amount = fee.Amount * (decimal.One + fee.VAT / 100);
                            amount = decimal.Round(amount, fee.Ccy.DecimalsNumber, MidpointRounding.AwayFromZero);
                            res.Add((PeriodStart, amount, fee));
                        }
                        continue;
                    }
                    if (fee.Type == FinLineFeeType.PercentOfAuthorization)
                    {
                        for (int j = 0; j < periods.Count; j++)
                        {
                            (DateTime PeriodStart, DateTime PeriodEnd) = periods[j];
                            // When prepaid, the accrual interval runs from this period start to
                            // the next one, or to the end date for the last period. Otherwise it
                            // runs from the previous period start, or the start date for the
                            // first, up to this period start. Either way the payment is dated at
                            // this period start.
                            DateTime stDateInner = fee.Prepaid ? PeriodStart : j > 0 ? periods[j - 1].PeriodStart : stDate;
                            DateTime enDateInner = !fee.Prepaid ? PeriodStart : j < periods.Count - 1 ? periods[j + 1].PeriodStart : enDate;
                            int basis = TrnCalculationHelper.GetDaysBasis(stDateInner, fee.CalcBasis);
                            int days = TrnCalculationHelper.GetDaysBetween(stDateInner, enDateInner, fee.CalcBasis);
                            decimal amount = 0;
                            switch (fee.CalcType)
                            {
                                case FinLineFeeCalculationType.Single:
                                    amount = CalculateSingleFee(entity.Amount, fee.Amount, days, basis, fee.Minimum, fee.Maximum);
                                    break;
                                case FinLineFeeCalculationType.Step:
                                    // Step and level fees use the whole group fetched when the
                                    // group was first met, not just this fee.
                                    amount = CalculateStepGroup(entity.Amount, days, basis, groupItemFees);
                                    break;
                                case FinLineFeeCalculationType.Level:
                                    amount = CalculateLevelGroup(entity.Amount, days, basis, groupItemFees);
                                    break;
                            }
                            amount *= (decimal.One + fee.VAT / 100);
                            amount = decimal.Round(amount, fee.Ccy.DecimalsNumber, MidpointRounding.AwayFromZero);
                            res.Add((periods[j].PeriodStart, amount, fee));
                        }
                        continue;
                    }

                    // Holds, per transaction id, the running value GetPeriodAWP carries forward,
                    // so each later period continues from the last one.
                    var dic = new Dictionary<long, decimal>();
                    for (int j = 0; j < periods.Count; j++)
                    {
                        (DateTime PeriodStart, DateTime PeriodEnd) = periods[j];
                        DateTime periodStart = fee.Prepaid ? PeriodStart : j > 0 ? periods[j - 1].PeriodStart : stDate;
                        DateTime periodEnd = !fee.Prepaid ? PeriodStart : j < periods.Count - 1 ? periods[j + 1].PeriodStart : enDate;

                        // Only transactions whose start/end dates overlap the accrual interval
                        // contribute.
                        IEnumerable<BaseTransactionDI> trxSubset = fineLineTransactions.Where(x => x.Properties.StartDate <= periodEnd && x.Properties.EndDate >= periodStart);
                        decimal amount = 0;
                        foreach (BaseTransactionDI trx in trxSubset)
                        {
                            (DayCountBasis calcBasis, IReadOnlyList<(DateTime date, decimal amount)> interests) = subTrxInterests[trx.Id];
                            if (!dic.TryGetValue(trx.Id, out decimal saved))
                                saved = interests.Where(x => x.date < periodStart).Sum(x => x.amount);
                            decimal periodAWP = TrnCalculationHelper.GetPeriodAWP(periodStart, periodEnd, interests, calcBasis, ref saved);
                            dic[trx.Id] = saved;
                            amount += periodAWP;
                        }

                        int daysBasis = TrnCalculationHelper.GetDaysBasis(periodStart, fee.CalcBasis);
                        int daysInPeriod = TrnCalculationHelper.GetDaysBetween(periodStart, periodEnd, fee.CalcBasis);
                        // Utilization fees charge on the summed period AWP. Non-utilization fees
                        // charge on the line amount minus that sum.
                        decimal mainAmount = fee.Type == FinLineFeeType.PercentOfUtilization ? amount : entity.Amount - amount;
                        switch (fee.CalcType)
                        {
                            case FinLineFeeCalculationType.Single:
                                mainAmount = CalculateSingleFee(mainAmount, fee.Amount, daysInPeriod, daysBasis, fee.Minimum, fee.Maximum);
                                break;
                            case FinLineFeeCalculationType.Step:
                                mainAmount = CalculateStepGroup(mainAmount, daysInPeriod, daysBasis, groupItemFees);
                                break;
                            case FinLineFeeCalculationType.Level:
                                mainAmount = CalculateLevelGroup(mainAmount, daysInPeriod, daysBasis, groupItemFees);
                                break;
                        }
                        // VAT and rounding follow the same rule as for the other fee types.
                        mainAmount *= (decimal.One + fee.VAT / 100);
                        mainAmount = decimal.Round(mainAmount, fee.Ccy.DecimalsNumber, MidpointRounding.AwayFromZero);
                        res.Add((periods[j].PeriodStart, mainAmount, fee));
                    }
                }
            }
            return res.OrderBy(x => x.PayDate).ToList();
        }

        #endregion fees
    }
}

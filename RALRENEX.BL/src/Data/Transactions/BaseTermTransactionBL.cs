/*
 * Keeps the cash flows of a scheduled term transaction in step with its payment schedule, fees and
 * penalties, and computes regulated interest for a renegotiated version. Each sync path builds or
 * updates flows from the schedule, or from the global schedule, and then from fees and penalties.
 * Ids of flows to keep gather in one shared toUpdate list. Non-actual flows whose id is not in
 * that list are then removed, the new flows are added, and the whole collection is saved through
 * CashFlowRepository. GetTransactionFlow and its helpers find an existing amortization or interest
 * flow again by matching account, flow code or amount.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tools;
using MiroLin.BL;
using MiroLin.BL.XEye;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using MiroLin.BL.SlidingDate;
using MiroLin.Tech.BL.XEye;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Setup.Accounts;

namespace RALRENEX.BL.Data.Transactions
{
    /// <summary>
    /// The type arguments tie one transaction type to its schedule, setup, tax, fee and penalty
    /// types. The warning about static members in a generic type is suppressed because the static
    /// helpers below depend on TSchedule.
    /// </summary>
    [SuppressMessage("ReSharper", "StaticMemberInGenericType")]
    public abstract class BaseTermTransactionBL<TTrn, TSchedule, TSetup, TTax, TFee, TPenalty> : DITransactionBaseBL<TTrn, TSchedule>
        where TTrn : BaseTermTransaction<TTrn, TSetup>, ITrnWithSchedule<TSchedule>, ITrnWithGlobalSchedule<TSchedule>, ITrnWithTaxes<TTrn, TTax>, ITrnWithFlatFees<TTrn, TFee>, ITrnWithPenalties<TTrn, TPenalty>, new()
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
        where TSetup : TermTransactionSetup, new()
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
    {
        protected BaseTermTransactionBL(Lazy<IRepository<CashFlow, long>> cashFlowRepo, Lazy<IRepository<Account2Cash, long>> acc2CashRepo,
            Lazy<IEntityEnumeratorBL> trnEnumBL)
            : base(cashFlowRepo, acc2CashRepo, trnEnumBL)
        {
        }

        /// <summary>
        /// Schedule flows are collected before fee and penalty flows, and both share one toUpdate
        /// list, so every kept id is known before anything is pruned.
        /// </summary>
        public override void SyncCashFlowsByGlobalSchedule(TTrn entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            IList<CashFlow> toAdd = new List<CashFlow>();
            IList<long> toUpdate = new List<long>();

            SyncCashFlowsFromGlobalSchedule(entity, ref toAdd, ref toUpdate);
            IList<CashFlow> otherFlows = SyncOtherCashFlows(entity, ref toUpdate);
            if (otherFlows.Count > 0)
            {
                toAdd.AddRange(otherFlows);
            }

            // ToList takes a snapshot so that removing items does not change the collection while
            // it is being enumerated. Flows with Actual status are never removed here, even when
            // their id was not kept.
            foreach (CashFlow flow in entity.CashFlows.Where(x => !toUpdate.Contains(x.Id) && x.Status != CashFlowStatus.Actual).ToList())
            {
                entity.CashFlows.Remove(flow);
            }

            // New flows are added only after pruning; if they were added first, those whose id is
            // not in toUpdate would be removed again at once.
            foreach (CashFlow flow in toAdd)
            {
                entity.CashFlows.Add(flow);
            }

            // The modification context stays active only while Update runs and is dropped when the
            // using block ends.
            using (IocContainer.Get<IOprnContext>().AddContext(TransactionModificationContext.EditByCashFlowUpdate))
            {
                CashFlowRepository.Update(entity.CashFlows);
            }
        }

        /// <summary>
        /// Each fee yields exactly one flow and is linked to it. A penalty can yield several flows;
        /// its CashFlow ends up pointing at the last one created, and stays unchanged when its
        /// metadata list is empty.
        /// </summary>
        protected override IList<CashFlow> GenerateOtherCashFlows(TTrn entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            var result = new List<CashFlow>();
            foreach (var fee in entity.Fees)
            {
                OtherFlowMeta flowMeta = GetFlatFeeFlowMeta(fee);

                var flow = CreateFlow(flowMeta.Account, flowMeta.FlowCode, flowMeta.BudgetCode, flowMeta.Currency,
                    flowMeta.PaymentDate, flowMeta.Amount, flowMeta.CntrvAmount, flowMeta.QuotationPlace,
                    flowMeta.RateDate, flowMeta.Description, entity.GeneralInfo.Reference);

                fee.CashFlow = flow;
                result.Add(flow);
            }

            foreach (var penalty in entity.Penalties)
            {
                IList<OtherFlowMeta> meta = GetPenaltyFlowsMeta(penalty, entity);
                foreach (OtherFlowMeta flowMeta in meta)
                {
                    var flow = CreateFlow(flowMeta.Account, flowMeta.FlowCode, flowMeta.BudgetCode, flowMeta.Currency,
                        flowMeta.PaymentDate, flowMeta.Amount, flowMeta.CntrvAmount, flowMeta.QuotationPlace,
                        flowMeta.RateDate, flowMeta.Description, entity.GeneralInfo.Reference);

                    penalty.CashFlow = flow;
                    result.Add(flow);
                }
            }

            return result;
        }

        /// <summary>
        /// Fees are processed before penalties; both calls append kept ids to the caller's toUpdate
        /// list and new flows to a fresh list that is returned.
        /// </summary>
        protected override IList<CashFlow> SyncOtherCashFlows(TTrn entity, ref IList<long> toUpdate)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            IList<CashFlow> toAdd = new List<CashFlow>();
            SyncCashFlowsFromFlatFees(entity, entity.Fees, ref toAdd, ref toUpdate);
            SyncCashFlowsFromPenalties(entity, entity.Penalties, ref toAdd, ref toUpdate);
            return toAdd;
        }

        /// <summary>
        /// The global version comes from the first item of entity.Schedule, so an empty schedule
        /// makes First throw. Only global items of that version that mature on or after the
        /// transaction start date are processed.
        /// </summary>
        private void SyncCashFlowsFromGlobalSchedule(TTrn entity, ref IList<CashFlow> toAdd, ref IList<long> toUpdate)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            if (toAdd == null)
            {
                throw new ArgumentNullException(nameof(toAdd));
            }

            if (toUpdate == null)
            {
                throw new ArgumentNullException(nameof(toUpdate));
            }

            DateTime minDate = entity.Properties.StartDate;
            int globalVer = entity.Schedule.First().GlobalVersion;
            foreach (TSchedule globalScheduleItem in entity.GlobalSchedule.Where(x => x.GlobalVersion == globalVer && x.MaturityDate >= minDate))
            {
                var newFlows = new List<CashFlow>();

                IList<ScheduleFlowMeta> flowsMeta = GetScheduleFlowsMeta(entity, globalScheduleItem);
                // A global item that already belongs to a transaction receives the flows itself.
                // Otherwise they go to the last schedule item with the same maturity date; Last
                // throws when there is none.
                TSchedule scheduleItem = globalScheduleItem.Transaction != null
                    ? globalScheduleItem
                    : entity.Schedule.Last(x => x.MaturityDate == globalScheduleItem.MaturityDate);

                foreach (ScheduleFlowMeta meta in flowsMeta)
                {
                    // An empty or null description in the flow metadata falls back to the
                    // transaction's general description.
                    string flowDescription = string.IsNullOrEmpty(meta.Description) ? entity.GeneralInfo.Description : meta.Description;

                    // The currency and payment date are taken from the global item, not from the
                    // schedule item that stores the flow. A null result from UpdateFlow means no
                    // flow for that metadata entry.
                    CashFlow flow = UpdateFlow(scheduleItem.CashFlows.AsReadOnlyCollection(),
                        meta.Account, meta.FlowCode, meta.BudgetCode, globalScheduleItem.Ccy,
                        globalScheduleItem.PaymentDate, meta.Amount, meta.CntrvAmount, meta.QuotationPlace,
                        meta.RateDate, flowDescription, entity.GeneralInfo.Reference, ref toUpdate);

                    if (flow != null)
                    {
                        newFlows.Add(flow);
                    }
                }

                // A ref parameter cannot be captured by a lambda in C#, so the list is copied to a
                // local before the Where below uses it.
                IList<long> toUpdateInternal = toUpdate;

                // The same pruning rule as at transaction level is applied to this schedule item's
                // own flow list, before its new flows are attached.
                foreach (CashFlow flow in scheduleItem.CashFlows.Where(x => !toUpdateInternal.Contains(x.Id) && x.Status != CashFlowStatus.Actual).ToList())
                {
                    scheduleItem.CashFlows.Remove(flow);
                }

                foreach (CashFlow flow in newFlows)
                {
                    scheduleItem.CashFlows.Add(flow);
                }

                toAdd.AddRange(newFlows);
            }
        }

        /// <summary>
        /// Synchronize all transaction flows (both tranche and other transaction's flows like fees and penalties)
        /// </summary>
        /// <param name="entity">Transaction</param>
        /// <param name="skipUpdate">If true, newly created cash flows will not be saved in the database</param>
        public override void SyncCashFlowsImpl(TTrn entity, bool skipUpdate = false)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            IList<CashFlow> toAdd = new List<CashFlow>();
            IList<long> toUpdate = new List<long>();

            // A non-null nextVersion means this transaction has a later version, and the schedule
            // is cut at that version's start date.
            var nextVersion = IocContainer.Get<IDITransactionBaseRepository<TTrn>>().GetNextVersion(entity);

            // Only items maturing strictly before the next version's start are synced normally.
            // For example, if the next version starts on day D, an item maturing on day D is left
            // out here and handled below.
            IEnumerable<TSchedule> schedule = entity.Schedule.Where(x => nextVersion == null || x.MaturityDate < nextVersion.Properties.StartDate);

            SyncCashFlowsFromSchedule(entity, schedule, ref toAdd, ref toUpdate);
            if (nextVersion != null)
            {
                // LastOrDefault may return null when no item matures exactly on the next version's
                // start date; that null is passed on as it is.
                TSchedule lastScheduleBeforeRenegotiation = entity.Schedule.LastOrDefault(x => x.MaturityDate == nextVersion.Properties.StartDate);

                RecalcLastScheduleBeforeRenegotiation(entity, lastScheduleBeforeRenegotiation, nextVersion.RenegotiationType, ref toAdd, ref toUpdate);
            }

            // add other cash flows
            IList<CashFlow> otherFlows = SyncOtherCashFlows(entity, ref toUpdate);
            if (otherFlows.Count > 0)
            {
                toAdd.AddRange(otherFlows);
            }

            // ToList takes a snapshot before removing, and Actual flows are kept, as in the
            // global-schedule path.
            foreach (CashFlow flow in entity.CashFlows.Where(x => !toUpdate.Contains(x.Id) && x.Status != CashFlowStatus.Actual).ToList())
            {
                entity.CashFlows.Remove(flow);
            }

            foreach (CashFlow flow in toAdd)
            {
                entity.CashFlows.Add(flow);
            }

            // The flows are saved only when no XEye activation is detected for the entity. The
            // in-memory collection has been changed either way.
            if (!IocContainer.Get<IXEyeTicketRepository>().IsXEyeActivationNeedDetected((IEntityWithXEye)entity))
            {
                CashFlowRepository.Update(entity.CashFlows);
            }

            // Earlier versions are synchronised after this one, whether or not this one was saved.
            SyncCashFlowsOfPreviousTrns(entity);
        }

        protected void UpdateDirectionOfRegulatedInterests(TTrn entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            // The regulated interest is a credit when financing and prepaid interest coincide or
            // are both absent, which is when IsFinancing() equals Prepaid. It needs a non-null
            // PrevVersion.
            bool isCredit = IsFinancing() && entity.PrevVersion.Interests.MaturityDates.Prepaid
                            || !IsFinancing() && !entity.PrevVersion.Interests.MaturityDates.Prepaid;

            entity.RegulatedInterests.Ccy = entity.Properties.TrnCcy;
            entity.RegulatedInterests.IsDebit = !isCredit;
        }

        public override void InitRegulatedInterests(TTrn nextVersion, bool? isAmount = null, BaseCalendar calendar = null)
        {
            if (nextVersion == null)
            {
                throw new ArgumentNullException(nameof(nextVersion));
            }

            TTrn prevVersion = nextVersion.PrevVersion;
            RegulatedInterests regulatedInterests = nextVersion.RegulatedInterests;
            // The application date starts as the new version's start date and is shifted by the
            // deferment only when interests are adjusted and a deferment is set.
            DateTime applicationDate = nextVersion.Properties.StartDate;

            if (nextVersion.Setup.AdjustInterests && nextVersion.Setup.Deferment != TrnPaymentDeferment.None)
            {
                applicationDate = TrnCalculationHelper.ApplyDeferment(calendar, applicationDate, nextVersion.Setup.Deferment);
            }

            UpdateDirectionOfRegulatedInterests(nextVersion);

            List<TSchedule> prevSchedule = prevVersion.Schedule.OrderBy(x => x.MaturityDate).ToList();
            // Credit items are the previous version's items that are not regulated interest and
            // carry actual or theoretical interest. They come from the ordered list, so later Find
            // and LastOrDefault calls follow maturity order.
            List<TSchedule> creditSchedule = prevSchedule.Where(x => !x.IsRegulatedInterest && (x.Interest != 0 || x.TheoreticalInterest != 0)).ToList();
            // With no credit items, or when one matures on the application day itself, there is
            // nothing to regulate: NumberOfDays is set to zero and the other fields are left as
            // they were.
            if (creditSchedule.Count == 0 || creditSchedule.Any(x => x.MaturityDate.Date == applicationDate.Date))
            {
                regulatedInterests.NumberOfDays = 0;
                return;
            }

            // The predecessor is searched in three steps: the last credit item whose check date is
            // before the application date, then the last drawing before it, then the last
            // regulated interest item with non-zero interest.
            TSchedule schedulePredecessor = creditSchedule.LastOrDefault(x => GetScheduleMaturityDateToCheckPrec(x) < applicationDate);
            if (schedulePredecessor == null)
            {
                schedulePredecessor = prevSchedule.LastOrDefault(x => x.Initial > 0 && x.MaturityDate < applicationDate);
                if (schedulePredecessor == null)
                {
                    schedulePredecessor = prevSchedule.LastOrDefault(x => x.IsRegulatedInterest && x.Interest != 0 && GetScheduleMaturityDateToCheckPrec(x) < applicationDate);
                }
            }

            DateTime periodStartDate;
            if (schedulePredecessor != null)
            {
                // The theoretical date is used only when the previous version does not adjust
                // interests and the predecessor is an interest item; otherwise its maturity date
                // is used.
                periodStartDate = prevVersion.Setup.AdjustInterests || !schedulePredecessor.IsInterest
                    ? schedulePredecessor.MaturityDate
                    : schedulePredecessor.TheorDate;
            }
            else
            {
                // Without any predecessor, the period starts at the previous version's start date
                // after deferment.
                periodStartDate = TrnCalculationHelper.ApplyDeferment(calendar, prevVersion.Properties.StartDate, prevVersion.Setup.Deferment);
            }

            // The period ends at the first credit item whose check date falls after the period
            // start, or at the previous version's end date after deferment when there is none.
            TSchedule scheduleCandidate = creditSchedule.Find(x => GetScheduleMaturityDateToCheckPrec(x) > periodStartDate);

            DateTime periodEndDate;
            if (scheduleCandidate != null)
            {
                periodEndDate = prevVersion.Setup.AdjustInterests || !scheduleCandidate.IsInterest
                    ? scheduleCandidate.MaturityDate
                    : scheduleCandidate.TheorDate;
            }
            else
            {
                periodEndDate = TrnCalculationHelper.ApplyDeferment(calendar, prevVersion.Properties.EndDate, prevVersion.Setup.Deferment);
            }

            // Prepaid interest regulates from the application date to the period end; interest in
            // arrears regulates from the period start to the application date. For a period from
            // day 0 to day 90 and an application on day 30, that gives days 30 to 90 when prepaid
            // and days 0 to 30 otherwise.
            DateTime regulatedStartDate = prevVersion.Interests.MaturityDates.Prepaid ? applicationDate : periodStartDate;
            DateTime regulatedEndDate = prevVersion.Interests.MaturityDates.Prepaid ? periodEndDate : applicationDate;
            int numberOfDays = regulatedInterests.NumberOfDays;
            byte ccyDecimal = prevVersion.Properties.TrnCcy.DecimalsNumber;

            decimal calculatedRate = 0;
            decimal calculatedInterest = 0;
            decimal calculatedInterestCcy = 0;

            // The rate converts amounts in the previous currency into the new one. It is 1 when
            // the currency has not changed.
            decimal changeRate = nextVersion.Properties.TrnCcy != prevVersion.Properties.TrnCcy
                ? nextVersion.RegulatedInterests.ChangeCcyRate
                : 1;

            // Principal events combine positive drawings with amortizations as negative amounts;
            // only those before the regulated start make up the opening principal.
            var principalSchedule = prevSchedule.Where(x => x.Initial > 0).Select(x => (x.MaturityDate, x.Initial)).ToList();
            principalSchedule.AddRange(prevSchedule.Where(x => x.Amortization > 0).Select(x => (x.MaturityDate, -x.Amortization)));
            decimal principalAmount = principalSchedule.Where(x => x.MaturityDate < regulatedStartDate).Sum(x => x.Item2);

            // A bond credit whose previous version is the initial one takes its whole transaction
            // amount as principal, replacing the schedule sum.
            if (prevVersion is BondCredit && prevVersion.IsInitialTransaction())
            {
                principalAmount = prevVersion.Properties.TrnAmount;
            }

            // Early redemption, carry-forward and other non-initial versions each add the previous
            // transaction amount, adjusted by the redemption amount or the carry-forward payment.
            // An initial version adds nothing.
            if (prevVersion.IsEarlyRedemption())
            {
                principalAmount += prevVersion.Properties.TrnAmount + prevVersion.Setup.RedemptionAmount;
            }
            else if (prevVersion.IsCarryForward())
            {
                principalAmount += prevVersion.Properties.TrnAmount - prevVersion.Setup.CarryForwardPayment;
            }
            else if (!prevVersion.IsInitialTransaction())
            {
                principalAmount += prevVersion.Properties.TrnAmount;
            }

            // For zero-coupon interest, theoretical interest of credit items up to the regulated
            // start is added to the principal.
            if (prevVersion.Interests.CalculationMode == InterestsCalculationMode.ZeroCoupon)
            {
                principalAmount += creditSchedule.Where(x => GetScheduleMaturityDateToCheckPrec(x) <= regulatedStartDate).Sum(x => x.TheoreticalInterest);
            }

            // The principal is passed by reference together with the principal schedule to compute
            // the average weighted principal of the regulated period.
            decimal periodAWP = TrnCalculationHelper.GetPeriodAWP(regulatedStartDate, regulatedEndDate, principalSchedule, regulatedInterests.CalcBasis, ref principalAmount);
            
            // Given a fixed amount, the rate is derived from it: the amount is first converted
            // back to the previous currency, so 200 with a change rate of 2 gives 100, and the
            // rate is rounded to six decimals.
            if (isAmount.HasValue && regulatedInterests.Rates.RateType == RateType.Fixed && isAmount.Value)
            {
                calculatedInterest = regulatedInterests.Amount;
                calculatedInterestCcy = regulatedInterests.Amount / changeRate;
                regulatedInterests.Rates.FixedRate = decimal.Round(CalcInterestRateByInterestAmount(regulatedStartDate, regulatedEndDate, periodAWP,
                                                    regulatedInterests.CalcBasis, prevVersion.Interests.MaturityDates.Prepaid,
                                                    prevVersion.Interests.Rates.Predetermined, calculatedInterestCcy, out numberOfDays), 6, MidpointRounding.AwayFromZero);
                calculatedRate = regulatedInterests.Rates.FixedRate;
            }
            else if (isAmount.HasValue && regulatedInterests.Rates.RateType == RateType.Fixed && !isAmount.Value)
            {
                // Given a fixed rate, the interest is computed with rate/100 and rounded to the
                // previous currency's decimals before conversion. For example, 100.004 with two
                // decimals and a change rate of 2 gives 100.00 and 200.00.
                calculatedRate = regulatedInterests.Rates.FixedRate;
                calculatedInterest = (calculatedInterestCcy = decimal.Round(CalcInterest(regulatedStartDate, regulatedEndDate, periodAWP,
                    regulatedInterests.CalculationMode, regulatedInterests.CalcBasis,
                    prevVersion.Interests.MaturityDates.Prepaid, calculatedRate / 100,
                    prevVersion.Interests.Rates.Predetermined, out numberOfDays),
                    ccyDecimal, MidpointRounding.AwayFromZero)) * changeRate;
            }
            else
            {
                // When isAmount is null or the rate is not fixed, the rate is obtained from the
                // rate settings for the regulated period and the interest is computed as in the
                // fixed-rate branch.
                calculatedRate = GetInterestRate(regulatedInterests.Rates, regulatedStartDate, regulatedEndDate, prevVersion.Interests.MaturityDates.Prepaid);
                calculatedInterest = (calculatedInterestCcy = decimal.Round(CalcInterest(regulatedStartDate, regulatedEndDate, periodAWP,
                    regulatedInterests.CalculationMode, regulatedInterests.CalcBasis,
                    prevVersion.Interests.MaturityDates.Prepaid, calculatedRate / 100,
                    prevVersion.Interests.Rates.Predetermined, out numberOfDays),
                    ccyDecimal, MidpointRounding.AwayFromZero)) * changeRate;
            }
            
            regulatedInterests.ApplicationDate = applicationDate;
            regulatedInterests.StartDate = periodStartDate;
            regulatedInterests.EndDate = periodEndDate;
            // Every branch sets numberOfDays through its out argument, so the value read from
            // regulatedInterests earlier is always replaced.
            regulatedInterests.NumberOfDays = numberOfDays;
            regulatedInterests.CalculatedRate = calculatedRate;
            // The AWP is stored converted into the new currency, while PrevCcyAmount keeps the
            // interest in the previous currency.
            regulatedInterests.CalculatedAWP = periodAWP * changeRate;
            regulatedInterests.Amount = calculatedInterest;
            regulatedInterests.PrevCcyAmount = calculatedInterestCcy;
        }

        public override CashFlow GetTransactionFlow(TSchedule scheduleItem, ScheduleFlowType flowType)
        {
            if (scheduleItem == null)
            {
                return null;
            }

            TTrn trn = scheduleItem.Transaction;
            // Bank accounts are used when the setup asks for them. Otherwise the company interco
            // accounts are used for the Company and Both types, and the counterparty interco
            // accounts for any other type.
            CommonAccountsStructure accountsBasis = !trn.Setup.BankAccounts
                ? trn.Setup.IntercoFlowsType == IntercoFlowsType.Company || trn.Setup.IntercoFlowsType == IntercoFlowsType.Both
                    ? trn.Accounts.IntercoAccountsCmp
                    : trn.Accounts.IntercoAccountsCntrp
                : trn.Accounts.BankAccounts;

            // Only amortization and interest flows can be looked up; any other flow type returns
            // null.
            switch (flowType)
            {
                case ScheduleFlowType.Amortization: return GetAmortizationFlow(scheduleItem, accountsBasis);
                case ScheduleFlowType.Interest: return GetInterestFlow(scheduleItem, accountsBasis);
                default:
                    return null;
            }
        }

        public override void DeleteCashFlowsImpl(TTrn entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }

            // Schedule item flow lists and fee links are cleared before the base implementation
            // runs.
            foreach (TSchedule scheduleItem in entity.Schedule)
            {
                scheduleItem.CashFlows.Clear();
            }

            foreach (TFee fee in entity.Fees)
            {
                fee.CashFlow = null;
            }

            base.DeleteCashFlowsImpl(entity);
        }

        private static CashFlow GetInterestFlow(TSchedule scheduleItem, CommonAccountsStructure accountsBasis)
        {
            // The interest flow is the first one whose amount equals the item's interest and whose
            // account is the interest account, so two such flows cannot be told apart.
            return scheduleItem.CashFlows.FirstOrDefault(x => x.TrnAmount == scheduleItem.Interest && x.Account.Id == accountsBasis.Interest.Id);
        }

        private static CashFlow GetAmortizationFlow(TSchedule scheduleItem, CommonAccountsStructure accountsBasis)
        {
            TTrn trn = scheduleItem.Transaction;

            // Early redemption items are matched by the redemption flow code and account instead
            // of the amortization ones.
            FlowCode amortFlowCode = scheduleItem.IsEarlyRedemption ? trn.GeneralInfo.Type.BankFlows.Redemption.Flw : trn.GeneralInfo.Type.BankFlows.Amortization.Flw;
            Account2DI amortAccount = scheduleItem.IsEarlyRedemption ? accountsBasis.Redemption : accountsBasis.Amortization;
            return scheduleItem.CashFlows.FirstOrDefault(x => x.FlowCode == amortFlowCode && x.Account.Id == amortAccount.Id);
        }

        internal static DateTime GetScheduleMaturityDateToCheckPrec(TSchedule schedule)
        {
            // This date is the one compared with other dates when deciding which item comes first:
            // the maturity date when the item's transaction adjusts interests, otherwise the
            // theoretical date.
            return schedule.Transaction.Setup.AdjustInterests ? schedule.MaturityDate : schedule.TheorDate;
        }
    }
}

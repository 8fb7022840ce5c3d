/*
 * Base business logic for DI transaction types that keeps a transaction's cash flows matched to
 * its global schedule, its flat fees and its penalties. SyncCashFlowsByGlobalSchedule first
 * collects schedule flows through SyncCashFlowsFromGlobalSchedule, then fee, penalty and flag
 * flows through SyncOtherCashFlows. Both fill a shared toUpdate list with the ids of existing
 * flows to keep. It then drops every non-actual flow not in that list, adds the collected flows
 * and saves the whole collection. GenerateOtherCashFlows builds fee and penalty flows from scratch
 * and links each flow back to the fee or penalty it came from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tools;
using RALRENEX.BL.Schedule;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Transaction;

namespace RALRENEX.BL.Data.Transactions
{
    /// <summary>
    /// Base BL managing specific transaction types
    /// </summary>
    public abstract class DITransactionBL<TTrn, TSchedule, TSetup, TTax, TFee, TPenalty> : DITransactionBaseBL<TTrn, TSchedule>
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
        where TTrn : BaseTransactionDI, ITrnWithSetup<TSetup>, ITrnWithTaxes<TTrn, TTax>, ITrnWithFlatFees<TTrn, TFee>,
        ITrnWithPenalties<TTrn, TPenalty>, ITrnWithSchedule<TSchedule>, ITrnWithGlobalSchedule<TSchedule>,
        ITrnWithPrevVersion<TTrn>, new()
        where TSetup : TransactionSetup, new()
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
    {       
        /// <summary>
        /// PROTECTED CTOR
        /// </summary>
        protected DITransactionBL(Lazy<IRepository<CashFlow, long>> cashFlowRepo, Lazy<IRepository<Account2Cash, long>> acc2CashRepo, Lazy<IEntityEnumeratorBL> trnEnumBL)
            : base(cashFlowRepo, acc2CashRepo, trnEnumBL)
        {
        }



        /// <summary>
        /// Rebuilds entity.CashFlows from the global schedule and the other flows, then saves them
        /// inside an EditByCashFlowUpdate context; flows with Actual status are never removed.
        /// </summary>
        public override void SyncCashFlowsByGlobalSchedule(TTrn entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            // Types that do not generate flows leave the existing cash flows and the repository
            // untouched.
            if (!entity.GeneralInfo.Type.GenerateFlows)
                return;

            IList<CashFlow> toAdd = new List<CashFlow>();
            IList<long> toUpdate = new List<long>();



            // Schedule sync must run first: the ids it records in toUpdate, together with those
            // SyncOtherCashFlows adds, decide which existing flows survive the removal step below.
            SyncCashFlowsFromGlobalSchedule(entity, ref toAdd, ref toUpdate);

            IList<CashFlow> toKeep = SyncOtherCashFlows(entity, ref toUpdate);  //flags, fees and penalties flows

            // The returned flows join the schedule flows in toAdd, so they are added back after
            // the removal pass, which deletes any non-actual flow whose id is not in toUpdate.
            if (toKeep.Count > 0)
                toAdd.AddRange(toKeep);

            // delete previous Cash Flows
            foreach (CashFlow tr in entity.CashFlows.Where(x => !toUpdate.Contains(x.Id) && x.Status != CashFlowStatus.Actual).ToList())
                entity.CashFlows.Remove(tr);

            // synchronize collecion Cash Flows
            foreach (CashFlow newFlow in toAdd)
                entity.CashFlows.Add(newFlow);

            //Now we have to save all new Cash Flows
            using (IocContainer.Get<IOprnContext>().AddContext(TransactionModificationContext.EditByCashFlowUpdate))
                CashFlowRepository.Update(entity.CashFlows);
        }

        /// <summary>
        /// For each global schedule item, builds flow metadata, lets UpdateFlow reuse or create
        /// flows against the matching schedule item's own flows, prunes that item's stale
        /// non-actual flows, and reports new flows in toAdd and kept ids in toUpdate.
        /// </summary>
        void SyncCashFlowsFromGlobalSchedule(TTrn entity, ref IList<CashFlow> toAdd, ref IList<long> toUpdate)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            if (toAdd == null)
                throw new ArgumentNullException("toAdd");

            if (toUpdate == null)
                throw new ArgumentNullException("toUpdate");

            DateTime minDate = entity.Properties.StartDate;

            // Only global items with the same GlobalVersion as the first schedule item are used;
            // First throws InvalidOperationException if entity.Schedule is empty.
            int globalVer = entity.Schedule.First().GlobalVersion;
            // Items maturing before the transaction start date are skipped; an item maturing
            // exactly on StartDate is still processed because the test is inclusive.
            foreach (TSchedule globalScheduleItem in entity.GlobalSchedule.Where(x => x.GlobalVersion == globalVer && x.MaturityDate >= minDate))
            {
                List<CashFlow> toAddInternal = new List<CashFlow>();

                IList<ScheduleFlowMeta> meta = GetScheduleFlowsMeta(entity, globalScheduleItem);

                // A global item that has its own Transaction is used directly; otherwise the flows
                // go on the last schedule item with the same maturity date, and Last throws if no
                // such item exists.
                TSchedule scheduleItem = globalScheduleItem.Transaction != null
                    ? globalScheduleItem
                    : entity.Schedule.Last(x => x.MaturityDate == globalScheduleItem.MaturityDate);

                foreach (ScheduleFlowMeta item in meta)
                {
                    // Both a null and an empty metadata description fall back to the transaction's
                    // general description.
                    string description = string.IsNullOrEmpty(item.Description)
                        ? entity.GeneralInfo.Description
                        : item.Description;
                    // UpdateFlow works on the schedule item's existing flows; a non-null result is
                    // queued for adding, and any id it records in toUpdate shields that flow from
                    // the removal below.
                    CashFlow flow = UpdateFlow(
                        scheduleItem.CashFlows.AsReadOnlyCollection(),
                        item.Account,
                        item.FlowCode,
                        item.BudgetCode,
                        globalScheduleItem.Ccy,
                        globalScheduleItem.PaymentDate,
                        item.Amount,
                        item.CntrvAmount,
                        item.QuotationPlace,
                        item.RateDate,
                        description,
                        entity.GeneralInfo.Reference,
                        ref toUpdate);

                    if (flow != null)
                        toAddInternal.Add(flow);
                }

                // A ref parameter cannot be captured by a lambda in C#, so the list is read
                // through this local in the Where clause.
                IList<long> toUpdateInternal = toUpdate;

                // delete previous Cash Flows
                foreach (CashFlow tr in
                    scheduleItem.CashFlows.Where(x => !toUpdateInternal.Contains(x.Id) && x.Status != CashFlowStatus.Actual).ToList())

                    scheduleItem.CashFlows.Remove(tr);

                foreach (CashFlow newFlow in toAddInternal)
                    scheduleItem.CashFlows.Add(newFlow);

                // New flows go both onto the schedule item and into the caller's toAdd, so they
                // also end up in entity.CashFlows.
                toAdd.AddRange(toAddInternal);
            }
        }


        #region Other Flows

        /// <summary>
        /// Generates the flat fee and penalty flows
        /// </summary>
        /// <returns>Returns the flat fee and penalty generated flows</returns>
        protected override IList<CashFlow> GenerateOtherCashFlows(TTrn entity)
        {
            // Returns fee flows first, then penalty flows; every flow is newly created with
            // CreateFlow rather than matched to an existing one.
            if (entity == null)
                throw new ArgumentNullException("entity");

            IEnumerable<TFee> fees = entity.Fees;
            IEnumerable<TPenalty> penalties = entity.Penalties;
            // When the type does not generate flows, only fees and penalties inside the
            // post-maturity window are kept, and only if PostCashFlows is set and both bounds have
            // values.
            if (!entity.GeneralInfo.Type.GenerateFlows)
            {
                if (entity.PostCashFlows && entity.PostMaturityFrom != null && entity.PostMaturityTo != null)
                {

                    // Both bounds are inclusive: with a window from d1 to d2, a fee dated d1 or d2
                    // is kept. The filters are deferred, so the bounds are read when the loops
                    // below enumerate.
                    fees = fees.Where(x =>
                        x.Date >= entity.PostMaturityFrom.Value && x.Date <= entity.PostMaturityTo.Value);
                    penalties = penalties.Where(x =>
                            x.PaymentDate >= entity.PostMaturityFrom.Value
                            && x.PaymentDate <= entity.PostMaturityTo.Value);
                }
                else
                {
                    // Without a complete window, the filters yield empty sequences, so no fee or
                    // penalty flows are produced.
                    fees = fees.Where(_ => false);
                    penalties = penalties.Where(_ => false);
                }
            }

            List<CashFlow> result = new List<CashFlow>();


            foreach (TFee flatFee in fees)
            {
                OtherFlowMeta meta = GetFlatFeeFlowMeta(flatFee);

                CashFlow flow = CreateFlow(meta.Account, meta.FlowCode, meta.BudgetCode, meta.Currency,
                    meta.PaymentDate, meta.Amount, meta.CntrvAmount, meta.QuotationPlace, meta.RateDate,
                    meta.Description, entity.GeneralInfo.Reference);
                // Links the fee to the flow just created.
                flatFee.CashFlow = flow;
                result.Add(flow);
            }

            foreach (TPenalty penalty in penalties)
            {
                // A single penalty can yield several metadata entries, and each one becomes a
                // separate flow in the result.
                foreach (OtherFlowMeta meta in GetPenaltyFlowsMeta(penalty, entity))
                {
                    CashFlow cf = CreateFlow(meta.Account, meta.FlowCode, meta.BudgetCode, meta.Currency,
                        meta.PaymentDate, meta.Amount, meta.CntrvAmount, meta.QuotationPlace, meta.RateDate,
                        meta.Description, entity.GeneralInfo.Reference);

                    penalty.CashFlow = cf;
                    result.Add(cf);
                }
            }

            return result;
        }

        #endregion
    }
}

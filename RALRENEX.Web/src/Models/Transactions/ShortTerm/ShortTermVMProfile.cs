/*
 * AutoMapper profile for two-way mapping between a short-term transaction entity and its view
 * model. MapEntitytoVM and MapVMtoEntity come from the base profile. The entity-to-VM map ignores
 * display-only members, then fills several of them in an AfterMap from the schedule, a
 * next-version lookup and transaction amounts. The VM-to-entity map ignores audit fields and child
 * collections. Its AfterMap then merges the schedule, taxes, fees, files and penalties through
 * base-class helpers, writes back the direction and previous-currency amounts, and recalculates
 * the number of payments except for early redemptions.
 */
using BRADEREX.GeneralSetup.BL;
using AutoMapper;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using MiroLin.BL;
using MiroLin.Tech.BL;
using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Schedule;
using RALRENEX.Web.Models.Schedule;
using System.Linq;

namespace RALRENEX.Web.Models.Transactions.ShortTerm {
    using SR = RALRENEX.BL.SR;

    /// <summary>
    /// The constraints make TTransactionVM derive from TTransaction, so members with the same name
    /// map by convention. Only the members listed below need explicit rules.
    /// </summary>
    public class ShortTermVMProfile<TTransaction, TTransactionVM, TTax, TFee, TPenalty, TSchedule, TScheduleModel, TFileStore>
        : BaseTransactionVMProfile<TTransaction, TTransactionVM, TTax, TFee, TPenalty, TSchedule, TFileStore>
        where TTransaction : ShortTermTransaction<TTransaction, TSchedule, TTax, TFee, TPenalty>, IEntityWithAttachments<TFileStore>, new()
        where TTransactionVM : TTransaction, IShortTermTransactionVM<TScheduleModel>, ICashFlowsGeneratorVM<TTransactionVM>
        where TTax : TaxBase<TTransaction>
        where TFee : FlatFeeBase<TTransaction>
        where TPenalty : PenaltyBase<TTransaction>
        where TSchedule : BaseShortTermSchedule<TSchedule, TTransaction>, new()
        where TScheduleModel : ShortTermScheduleModel
        where TFileStore : BaseFileStore<TTransaction> {

        /// <summary>
        /// Both maps are configured once here, when AutoMapper instantiates the profile.
        /// </summary>
        public ShortTermVMProfile() {

            #region Entity To VM
            // Ignored members have no matching source value. Without Ignore, AutoMapper
            // configuration validation would report them as unmapped. Some are computed in the
            // AfterMap below; the account currency fields are left unset by this profile.
            MapEntitytoVM.ForMember(dest => dest.Schedule, opts => opts.Ignore())
                .ForMember(dest => dest.GlobalSchedule, opts => opts.Ignore())
                .ForMember(dest => dest.InitialFlowIsActual, opts => opts.Ignore())
                .ForMember(dest => dest.AmortizationFlowIsActual, opts => opts.Ignore())
                .ForMember(dest => dest.AmortizationPaymentDate, opts => opts.Ignore())
                .ForMember(dest => dest.HasNextVersion, opts => opts.Ignore())
                .ForMember(dest => dest.TotalRedemptionOP, opts => opts.Ignore())
                .ForMember(dest => dest.CarryForwardPaymentCcy, opts => opts.Ignore())
                .ForMember(dest => dest.ValidateCounterparty, opts => opts.Ignore())
                .ForMember(dest => dest.FinLineAmount, opts => opts.Ignore())
                .ForMember(dest => dest.FinLineCcy, opts => opts.Ignore())
                // Prev Currency
                .ForMember(dest => dest.PrevCcyAmount, opts => opts.MapFrom(src => src.Setup.PrevCcyAmount))
                .ForMember(dest => dest.PrevCcyRegulatedAmount, opts => opts.MapFrom(src => src.RegulatedInterests.PrevCcyAmount))
                .ForMember(dest => dest.PrevVersionCcy, opts => opts.MapFrom(src => BaseTransactionDIValidator.IsChangeCurrency(src) ? src.PrevVersion.Properties.TrnCcy : src.Properties.TrnCcy))
                // Change Currency
                .ForMember(dest => dest.ChangeCcyRegulatedCcy, opts => opts.MapFrom(src => BaseTransactionDIValidator.IsChangeCurrency(src) ? src.PrevVersion.Properties.TrnCcy : src.Properties.TrnCcy))
                .ForMember(dest => dest.PrevTrnIsPrepaid, opts => opts.MapFrom(src => BaseTransactionDIValidator.IsChangeCurrency(src) && src.PrevVersion.Interests.MaturityDates.Prepaid))
                .ForMember(dest => dest.RegulatedDirection, opts => opts.MapFrom(src => src.RegulatedInterests.IsDebit ? SR.Paid : SR.Received))
                .ForMember(dest => dest.SideBPartyType, opts => opts.Ignore())
                // Initial Accounts
                .ForMember(dest => dest.InitialBnkAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.InitialIntCmpAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.InitialIntCntrAccCcy, opts => opts.Ignore())
                //InterestAccounts
                .ForMember(dest => dest.InterestBnkAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.InterestIntCmpAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.InterestIntCntrAccCcy, opts => opts.Ignore())
                // Amortization Accounts
                .ForMember(dest => dest.AmortizationBnkAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.AmortizationIntCmpAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.AmortizationIntCntrAccCcy, opts => opts.Ignore())
                // Taxes
                .ForMember(dest => dest.TaxBnkAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.TaxIntCmpAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.TaxIntCntrAccCcy, opts => opts.Ignore())
                // FeeAccounts
                .ForMember(dest => dest.FeeBnkAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.FeeIntCmpAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.FeeIntCntrAccCcy, opts => opts.Ignore())
                // RedemptionAccounts
                .ForMember(dest => dest.RedemptionBnkAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.RedemptionIntCmpAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.RedemptionIntCntrAccCcy, opts => opts.Ignore())
                // PenaltiesAccounts
                .ForMember(dest => dest.PenaltyBnkAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.PenaltyIntCmpAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.PenaltyIntCntrAccCcy, opts => opts.Ignore())
                .AfterMap((e, vm) => {
                    // Picks schedule items with a positive Initial amount and flattens their cash
                    // flows. The sequence is lazy and is evaluated only by the Any call that
                    // follows.
                    var initialSchedule = e.Schedule.Where(x => x.Initial > 0).SelectMany(x => x.CashFlows);
                    // True when at least one initial cash flow already has Actual status.
                    vm.InitialFlowIsActual = initialSchedule.Any(x => x.Status == CashFlowStatus.Actual);

                    // Materialized because the list is used three times, for SelectMany, Count and
                    // Min, so the filter runs only once.
                    var amortizationSchedules = e.Schedule.Where(x => x.Amortization > 0).ToList();
                    // Flattens the cash flows of the amortization items for the actual-status
                    // check below.
                    var amortizationSchedule = amortizationSchedules.SelectMany(x => x.CashFlows);
                    // True when at least one amortization cash flow already has Actual status.
                    vm.AmortizationFlowIsActual = amortizationSchedule.Any(x => x.Status == CashFlowStatus.Actual);

                    // Uses the earliest payment date among the amortization items and falls back
                    // to the transaction end date when none exist. For example, items paying on
                    // day 10 and day 40 give day 10. Min would throw on an empty list, hence the
                    // Count guard.
                    vm.AmortizationPaymentDate = amortizationSchedules.Count > 0
                        ? amortizationSchedules.Min(x => x.PaymentDate)
                        : e.Properties.EndDate;

                    // True only for an early-redemption renegotiation on a setup that uses
                    // intercompany accounts.
                    vm.ValidateCounterparty = e.RenegotiationType == RenegotiationType.EarlyRedemption && e.Setup.IntercoAccounts;

                    // The repository is resolved from the IoC container on every mapping, so each
                    // entity-to-VM mapping performs a next-version lookup.
                    TTransaction nextVersion = IocContainer.Get<IDITransactionBaseRepository<TTransaction>>().GetNextVersion(e);
                    // A null result means this entity is the latest version.
                    vm.HasNextVersion = nextVersion != null;

                    // Total redemption is the transaction amount plus the setup redemption amount,
                    // for example 1000 + 200 = 1200.
                    vm.TotalRedemptionOP = e.Properties.TrnAmount + e.Setup.RedemptionAmount;

                    // Null when there is no financial line. If a financial line is present, its
                    // Currency must be set, since that access is not null-guarded.
                    vm.FinLineCcy = e.FinancialLine?.Currency.Id;
                    // Computed even when FinancialLine is null, for example 1000 × 0.5 = 500.
                    vm.FinLineAmount = e.Properties.TrnAmount * e.Properties.FinLineRate;
                    
                    // Update conversion data
                    if (e.Id != 0) {
                        // Runs only for entities that already have an Id. A new entity with Id 0
                        // skips the fee conversion update.
                        UpdateFlatFeesConversionData(e.Fees, vm);
                    }
             
                });
            #endregion

            #region VM To Entity
            // Audit fields and child collections are ignored so the automatic pass does not
            // overwrite them. The children are merged into trn by the helpers in the AfterMap
            // instead.
            MapVMtoEntity
                .ForMember(dest => dest.CreationDateTime, opts => opts.Ignore())
                .ForMember(dest => dest.ModificationDateTime, opts => opts.Ignore())
                .ForMember(dest => dest.ModifiedBy, opts => opts.Ignore())
                .ForMember(dest => dest.Schedule, opts => opts.Ignore())
                .ForMember(dest => dest.GlobalSchedule, opts => opts.Ignore())  
                .ForMember(dest => dest.Files, opts => opts.Ignore())
                .ForMember(dest => dest.Taxes, opts => opts.Ignore())
                .ForMember(dest => dest.Fees, opts => opts.Ignore())
                .ForMember(dest => dest.Penalties, opts => opts.Ignore())
                .AfterMap((vm, trn) => {

                    // The global mapper is passed to the helpers so they can map child items with
                    // their own type maps.
                    var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;

                    // Map Schedule
                    MapVmSchedule<TScheduleModel, ShortTermScheduleItem>(mapper, vm.ScheduleModel, trn);

                    // Map Taxes/Fees/Penalties
                    MapVMTaxes(mapper, vm.Taxes, trn);
                    // Fees are merged into trn by the helper, because the automatic mapping of
                    // Fees is ignored.
                    MapVMFees(mapper, vm.Fees, trn);
                    // Unlike the other helpers, this one receives the target file collection
                    // rather than the transaction.
                    MapVmFiles(mapper, vm.Files, trn.Files);

                    // Penalties are mapped only for early redemption. In every other case the
                    // entity's existing penalties are not touched.
                    if (vm.RenegotiationType == RenegotiationType.EarlyRedemption) {
                        // Merges the VM penalties into trn through the helper.
                        MapVMPenalties(mapper, vm.Penalties, trn);
                    }

                    // Map Regulated Interest Direction
                    trn.RegulatedInterests.IsDebit = vm.RegulatedDirection == SR.Paid;

                    // Map Prev Currency Amount
                    trn.Setup.PrevCcyAmount = vm.PrevCcyAmount;

                    // Map Prev Currency Regulated Amount
                    trn.RegulatedInterests.PrevCcyAmount = vm.PrevCcyRegulatedAmount;

                    // Calc Number of Payments
                    if (vm.RenegotiationType != RenegotiationType.EarlyRedemption) {
                        // Runs last, after the schedule and the other fields have been copied onto
                        // trn. Early redemptions skip this recalculation.
                        IocContainer.Get<IDITransactionBaseBL<TTransaction, TSchedule>>().CalcNumberOfPayments(trn);
                    }
                });
            #endregion
        }
    }
}

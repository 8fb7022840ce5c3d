/*
 * Defines AutoMapper rules in both directions between the MovableLeasing entity and its view
 * model, extending the maps inherited from the generic transaction profile. Entity to view model
 * copies nested flow and currency values, skips members that are filled in later, then in AfterMap
 * derives cash-flow flags, checks for a later version through the IoC container and computes
 * financial line figures. View model to entity skips audit fields and child collections, rebuilds
 * schedule, taxes, fees, files and penalties through inherited helpers, writes back every flow QP,
 * and finally recalculates the number of payments.
 */
using System.Linq;
using AutoMapper;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Transaction;
using MiroLin.BL;
using MiroLin.Tech.BL.Users;
using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Schedule;
using RALRENEX.Web.Models.Schedule;
using ALRIMEX.Web.Main;
using BRADEREX.GeneralSetup.BL;

namespace RALRENEX.Web.Models.Transactions
{
    using SR = RALRENEX.BL.SR;

    public class MovableLeasingVMProfile : BaseTransactionVMProfile<MovableLeasing, MovableLeasingVM,
        MovableLeasingTax, MovableLeasingFee, MovableLeasingPenalty, MovableLeasingSchedule, MovableLeasingFileStore>
    {
        /// <summary>
        /// AutoMapper runs this constructor once, when the mapping configuration is built, so every
        /// rule for this transaction type is registered here.
        /// </summary>
        public MovableLeasingVMProfile()
        {
            // Ignored members are set in AfterMap or not taken from the entity at all; ignoring
            // them stops AutoMapper from filling them by name. PrevVersionCcy and
            // ChangeCcyRegulatedCcy take the previous version's currency only on a currency change
            // and the current one otherwise, while PrevTrnIsPrepaid is always false on a currency
            // change.
            MapEntitytoVM
                .ForMember(dest => dest.Schedule, opts => opts.Ignore())
                .ForMember(dest => dest.GlobalSchedule, opts => opts.Ignore())
                .ForMember(dest => dest.InitialFlowIsActual, opts => opts.Ignore())
                .ForMember(dest => dest.AmortizationFlowIsActual, opts => opts.Ignore())
                .ForMember(dest => dest.FirstRedemptionCcy, opts => opts.Ignore())
                .ForMember(dest => dest.HasNextVersion, opts => opts.Ignore())
                .ForMember(dest => dest.ValidateCounterparty, opts => opts.Ignore())
                .ForMember(dest => dest.FinLineAmount, opts => opts.Ignore())
                .ForMember(dest => dest.FinLineCcy, opts => opts.Ignore())
                .ForMember(dest => dest.ScheduleModel, opts => opts.MapFrom(src => src.ToScheduleModel()))
                .ForMember(dest => dest.FlowsRentBankQP, opts =>
                    opts.MapFrom(src => src.Flows.Rent.Bank.QP))
                .ForMember(dest => dest.FlowsRentIntercoCmpQP, opts =>
                    opts.MapFrom(src => src.Flows.Rent.IntercoCmp.QP))
                .ForMember(dest => dest.FlowsRentIntercoCntrpQP, opts =>
                    opts.MapFrom(src => src.Flows.Rent.IntercoCntrp.QP))
                .ForMember(dest => dest.PrevCcyAmount, opts =>
                    opts.MapFrom(src => src.Setup.PrevCcyAmount))
                .ForMember(dest => dest.PrevCcyRegulatedAmount, opts =>
                    opts.MapFrom(src => src.RegulatedInterests.PrevCcyAmount))
                .ForMember(dest => dest.PrevVersionCcy, opts =>
                    opts.MapFrom(src => src.IsChangeCurrency()
                        ? src.PrevVersion.Properties.TrnCcy
                        : src.Properties.TrnCcy))
                .ForMember(dest => dest.ChangeCcyRegulatedCcy, opts =>
                    opts.MapFrom(src => src.IsChangeCurrency()
                        ? src.PrevVersion.Properties.TrnCcy
                        : src.Properties.TrnCcy))
                .ForMember(dest => dest.PrevTrnIsPrepaid, opts =>
                    opts.MapFrom(src =>
                        !src.IsChangeCurrency() && src.PrevVersion.Interests.MaturityDates.Prepaid))
                .ForMember(dest => dest.RegulatedDirection, opts => 
                    opts.MapFrom(src => src.RegulatedInterests.IsDebit ? SR.Paid : SR.Received))

                .ForMember(dest => dest.RentBnkAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.RentIntCmpAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.RentIntCntrAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.PaymentBnkAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.PaymentIntCmpAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.PaymentIntCntrAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.RepaymentBnkAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.RepaymentIntCmpAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.RepaymentIntCntrAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.TaxBnkAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.TaxIntCmpAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.TaxIntCntrAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.FeeBnkAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.FeeIntCmpAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.FeeIntCntrAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.PenaltyBnkAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.PenaltyIntCmpAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.PenaltyIntCntrAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.SideBPartyType, opts => opts.Ignore())
                .AfterMap((e, vm) =>
                {
                    // Only schedule items with a positive Initial amount count, and their cash
                    // flows are flattened into one sequence.
                    var initialFlows = e.Schedule.Where(x => x.Initial > 0).SelectMany(x => x.CashFlows);
                    // True if at least one of those flows is Actual; an empty schedule or no
                    // matching items gives false.
                    vm.InitialFlowIsActual = initialFlows.Any(x => x.Status == CashFlowStatus.Actual);

                    // Same test as above, applied to items with a positive Amortization amount.
                    var amortFlows = e.Schedule.Where(x => x.Amortization > 0).SelectMany(x => x.CashFlows);
                    vm.AmortizationFlowIsActual = amortFlows.Any(x => x.Status == CashFlowStatus.Actual);

                    // Counterparty validation is requested only for an early redemption on a setup
                    // with interco accounts.
                    vm.ValidateCounterparty = e.RenegotiationType == RenegotiationType.EarlyRedemption
                        && e.Setup.IntercoAccounts;

                    // The repository is resolved from the container on every mapping call, and the
                    // view model records only whether a later version exists.
                    var nextVersion = IocContainer.Get<IDITransactionBaseRepository<MovableLeasing>>().GetNextVersion(e);
                    vm.HasNextVersion = nextVersion != null;

                    // A transaction without a financial line yields a null currency id instead of
                    // throwing.
                    vm.FinLineCcy = e.FinancialLine?.Currency.Id;
                    // Converts the transaction amount at the financial line rate, for example 1000
                    // at rate 1.2 gives 1200.
                    vm.FinLineAmount = (e.Properties.TrnAmount) * e.Properties.FinLineRate;
                    // Flat fee conversion data is updated only for a transaction that already has
                    // a non-zero Id.
                    if (e.Id != 0)
                        UpdateFlatFeesConversionData(e.Fees, vm);
                });

            // Audit timestamps and author are ignored so the view model cannot overwrite them, and
            // child collections are ignored because AfterMap merges them with dedicated helpers.
            MapVMtoEntity
                .ForMember(dest => dest.CreationDateTime, opt => opt.Ignore())
                .ForMember(dest => dest.ModificationDateTime, opt => opt.Ignore())
                .ForMember(dest => dest.ModifiedBy, opt => opt.Ignore())
                .ForMember(dest => dest.Schedule, opts => opts.Ignore())
                .ForMember(dest => dest.GlobalSchedule, opts => opts.Ignore())
                .ForMember(dest => dest.Files, opts => opts.Ignore())
                .ForMember(dest => dest.Taxes, opts => opts.Ignore())
                .ForMember(dest => dest.Fees, opts => opts.Ignore())
                .ForMember(dest => dest.Penalties, opts => opts.Ignore())
                .AfterMap((vm, trn) =>
                {
                    // The shared global mapper is passed to the helpers so that nested items use
                    // the application-wide mapping configuration.
                    var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;

                    // The schedule model is turned back into schedule entries, using the
                    // leasing-specific model and item types.
                    MapVmSchedule<MovableLeasingScheduleModel, MovableLeasingScheduleItem>(mapper, vm.ScheduleModel, trn);
                    
                    // QP values are copied by hand for each flow kind and each party (bank,
                    // company, counterparty), mirroring the nested paths read on the
                    // entity-to-view-model side.
                    trn.Flows.Rent.Bank.QP = vm.FlowsRentBankQP;
                    trn.Flows.Rent.IntercoCmp.QP = vm.FlowsRentIntercoCmpQP;
                    trn.Flows.Rent.IntercoCntrp.QP = vm.FlowsRentIntercoCntrpQP;

                    trn.Flows.Tax.Bank.QP = vm.FlowsTaxBankQP;
                    trn.Flows.Tax.IntercoCmp.QP = vm.FlowsTaxIntercoCmpQP;
                    trn.Flows.Tax.IntercoCntrp.QP = vm.FlowsTaxIntercoCntrpQP;

                    trn.Flows.Fee.Bank.QP = vm.FlowsFeeBankQP;
                    trn.Flows.Fee.IntercoCmp.QP = vm.FlowsFeeIntercoCmpQP;
                    trn.Flows.Fee.IntercoCntrp.QP = vm.FlowsFeeIntercoCntrpQP;

                    trn.Flows.Payment.Bank.QP = vm.FlowsPaymentBankQP;
                    trn.Flows.Payment.IntercoCmp.QP = vm.FlowsPaymentIntercoCmpQP;
                    trn.Flows.Payment.IntercoCntrp.QP = vm.FlowsPaymentIntercoCntrpQP;

                    trn.Flows.Repayment.Bank.QP = vm.FlowsRepaymentBankQP;
                    trn.Flows.Repayment.IntercoCmp.QP = vm.FlowsRepaymentIntercoCmpQP;
                    trn.Flows.Repayment.IntercoCntrp.QP = vm.FlowsRepaymentIntercoCntrpQP;

                    // Taxes, fees and files are merged into the entity's own collections rather
                    // than replaced wholesale.
                    MapVMTaxes(mapper, vm.Taxes, trn);
                    MapVMFees(mapper, vm.Fees, trn);
                    MapVmFiles(mapper, vm.Files, trn.Files);

                    // Penalties are taken from the view model only for an early redemption;
                    // otherwise the entity's penalties are left untouched.
                    if (vm.RenegotiationType == RenegotiationType.EarlyRedemption)
                        MapVMPenalties(mapper, vm.Penalties, trn);

                    // Reverses the direction mapping: only the exact SR.Paid value sets IsDebit,
                    // and any other text clears it.
                    trn.RegulatedInterests.IsDebit = vm.RegulatedDirection == SR.Paid;
                    // Restores the two previous-currency amounts that the entity-to-view-model map
                    // reads from Setup and RegulatedInterests.
                    trn.Setup.PrevCcyAmount = vm.PrevCcyAmount;
                    trn.RegulatedInterests.PrevCcyAmount = vm.PrevCcyRegulatedAmount;

                    // The payment count is recalculated only after every field above has been
                    // written, because the calculation reads the updated entity; a ChangeOnDate
                    // renegotiation skips this step.
                    if (vm.RenegotiationType != RenegotiationType.ChangeOnDate)
                    {
                        var calculation = IocContainer.Get<IDITransactionBaseBL<MovableLeasing, MovableLeasingSchedule>>();
                        calculation.CalcNumberOfPayments(trn);
                    }
                });
        }

    }
}

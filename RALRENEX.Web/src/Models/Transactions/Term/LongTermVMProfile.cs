/*
 * AutoMapper profile that converts a long-term term transaction entity to its view model and back.
 * The entity-to-VM map fills prices and flags from nested setup, regulated-interest and
 * previous-version data, then an after-map step derives schedule status flags, next-version
 * presence and totals. The VM-to-entity map leaves audit stamps and child collections to an
 * after-map step, which rebuilds the schedule, payments, taxes, fees, files and penalties through
 * helper methods, copies previous-currency amounts back, and finally recalculates the number of
 * payments. MapVMPaymentModel reconciles the setup's payment list with the rows posted in the
 * payment model.
 */
using BRADEREX.GeneralSetup.BL;
using AutoMapper;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using MiroLin.BL;
using MiroLin.Tech.BL;
using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.Term;
using RALRENEX.BL.Schedule;
using RALRENEX.Web.Models.Schedule;
using RALRENEX.Web.Models.Schedule.Payments;
using System.Collections.Generic;
using System.Linq;

namespace RALRENEX.Web.Models.Transactions.Term
{
    using SR = RALRENEX.BL.SR;

    /// <summary>
    /// The generic constraints tie one transaction entity to its own view model, schedule, tax,
    /// fee, penalty, setup, payment and file-store types, so one profile serves every long-term
    /// transaction kind.
    /// </summary>
    public class LongTermVMProfile
        <TTrn, TTrnVM, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment, TScheduleModel, TPaymentModel, TFileStore>
        : BaseTransactionVMProfile<TTrn, TTrnVM, TTax, TFee, TPenalty, TSchedule, TFileStore>
        where TTrn : TermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment>, IEntityWithAttachments<TFileStore>, new()
        where TTrnVM : TTrn, ITermTransactionVM<TScheduleModel, TPaymentModel>, ICashFlowsGeneratorVM<TTrnVM>
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
        where TSetup : LongTermTransactionSetup<TTrn, TPayment>, new()
        where TPayment : TermTrnPayment<TTrn>
        where TScheduleModel : LongTermScheduleModel
        where TPaymentModel : TermTrnPaymentModel
        where TFileStore : BaseFileStore<TTrn>
    {

        public LongTermVMProfile() : base()
        {
            // Members set in AfterMap below are ignored here so AutoMapper does not fill them by
            // name first; the previous-currency members read the previous version only when
            // IsChangeCurrency() is true, and the && in PrevTrnIsPrepaid keeps PrevVersion
            // untouched otherwise.
            MapEntitytoVM
                .ForMember(dest => dest.Schedule, opts => opts.Ignore())
                .ForMember(dest => dest.GlobalSchedule, opts => opts.Ignore())
                .ForMember(dest => dest.InitialFlowIsActual, opts => opts.Ignore())
                .ForMember(dest => dest.AmortizationFlowIsActual, opts => opts.Ignore())
                .ForMember(dest => dest.FirstRedemptionCcy, opts => opts.Ignore())
                .ForMember(dest => dest.HasNextVersion, opts => opts.Ignore())
                .ForMember(dest => dest.TotalRedemptionOP, opts => opts.Ignore())
                .ForMember(dest => dest.CarryForwardPaymentCcy, opts => opts.Ignore())
                .ForMember(dest => dest.ValidateCounterparty, opts => opts.Ignore())
                .ForMember(dest => dest.FinLineAmount, opts => opts.Ignore())
                .ForMember(dest => dest.FinLineCcy, opts => opts.Ignore())
                .ForMember(dest => dest.PrevCcyAmount, opts => opts.MapFrom(src => src.Setup.PrevCcyAmount))
                .ForMember(dest => dest.PrevCcyRegulatedAmount, opts => opts.MapFrom(src => src.RegulatedInterests.PrevCcyAmount))
                .ForMember(dest => dest.PrevVersionCcy, opts => opts.MapFrom(src => src.IsChangeCurrency() ? src.PrevVersion.Properties.TrnCcy : src.Properties.TrnCcy))
                .ForMember(dest => dest.ChangeCcyRegulatedCcy, opts => opts.MapFrom(src => src.IsChangeCurrency() ? src.PrevVersion.Properties.TrnCcy : src.Properties.TrnCcy))
                .ForMember(dest => dest.PrevTrnIsPrepaid,
                    opts => opts.MapFrom(src => src.IsChangeCurrency() && src.PrevVersion.Interests.MaturityDates.Prepaid))
                .ForMember(dest => dest.RegulatedDirection,
                    opts => opts.MapFrom(src => src.RegulatedInterests.IsDebit ? SR.Paid : SR.Received))
                .ForMember(dest => dest.SideBPartyType, opts => opts.Ignore())
                .ForMember(dest => dest.InitialBnkAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.InitialIntCmpAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.InitialIntCntrAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.InterestBnkAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.InterestIntCmpAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.InterestIntCntrAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.AmortizationBnkAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.AmortizationIntCmpAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.AmortizationIntCntrAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.TaxBnkAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.TaxIntCmpAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.TaxIntCntrAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.FeeBnkAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.FeeIntCmpAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.FeeIntCntrAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.RedemptionBnkAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.RedemptionIntCmpAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.RedemptionIntCntrAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.PenaltyBnkAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.PenaltyIntCmpAccCcy, opts => opts.Ignore())
                .ForMember(dest => dest.PenaltyIntCntrAccCcy, opts => opts.Ignore())
                .AfterMap((trn, vm) =>
                {
                    // Only schedule lines with a positive Initial contribute; the lazy query runs
                    // inside Any, which stops at the first Actual cash flow.
                    var cashFlows = trn.Schedule
                        .Where(x => x.Initial > 0)
                        .SelectMany(x => x.CashFlows);

                    vm.InitialFlowIsActual = cashFlows.Any(x => x.Status == CashFlowStatus.Actual);

                    var amortizationFlows = trn.Schedule
                        .Where(x => x.Amortization > 0)
                        .SelectMany(x => x.CashFlows);

                    vm.AmortizationFlowIsActual = amortizationFlows.Any(x => x.Status == CashFlowStatus.Actual);

                    // Counterparty validation is requested only for early redemptions whose setup
                    // uses intercompany accounts.
                    vm.ValidateCounterparty = trn.RenegotiationType == RenegotiationType.EarlyRedemption &&
                                                   trn.Setup.IntercoAccounts;

                    // Each mapping queries the repository, so HasNextVersion reflects stored data
                    // at mapping time rather than anything on the entity.
                    var nextVersion = IocContainer.Get<IDITransactionBaseRepository<TTrn>>().GetNextVersion(trn);
                    vm.HasNextVersion = nextVersion != null;

                    // For example, a transaction amount of 1000 and a redemption amount of 200
                    // give a total of 1200.
                    vm.TotalRedemptionOP = trn.Properties.TrnAmount + trn.Setup.RedemptionAmount;
                    // Yields null when the transaction has no financial line.
                    vm.FinLineCcy = trn.FinancialLine?.Currency.Id;
                    // For example, 1000 at a financial-line rate of 0.5 gives 500.
                    vm.FinLineAmount = trn.Properties.TrnAmount * trn.Properties.FinLineRate;

                    // Fee conversion data is computed only for transactions that already have an
                    // Id, not for new ones.
                    if (trn.Id != 0)
                    {
                        UpdateFlatFeesConversionData(trn.Fees, vm);
                    }
                })
                ;

            // Audit stamps and child collections are not copied by name; the collections are
            // handled by the helper calls in AfterMap.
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
                    // The global mapper is passed to every helper so item-level maps come from the
                    // application-wide configuration.
                    var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;

                    #region model properties

                    MapVmSchedule<TScheduleModel, LongTermScheduleItem>(mapper, vm.ScheduleModel, trn);

                    // When the VM has no initials, the setup's payment list is left exactly as
                    // loaded.
                    if (!vm.IsWithoutInitials())
                    {
                        MapVMPaymentModel(mapper, vm.PaymentModel, trn);
                    }

                    #endregion

                    #region entities

                    MapVMTaxes(mapper, vm.Taxes, trn);
                    MapVMFees(mapper, vm.Fees, trn);
                    MapVmFiles(mapper, vm.Files, trn.Files);

                    // Penalties are mapped only for early redemptions; otherwise the entity keeps
                    // its loaded penalties.
                    if (vm.RenegotiationType == RenegotiationType.EarlyRedemption)
                    {
                        MapVMPenalties(mapper, vm.Penalties, trn);
                    }

                    // This mirrors the forward map: only SR.Paid sets IsDebit, and any other
                    // value, including null, makes the regulated interest a credit.
                    trn.RegulatedInterests.IsDebit = vm.RegulatedDirection == SR.Paid;
                    // These two amounts come from nested paths in the forward map, so they must be
                    // written back by hand.
                    trn.Setup.PrevCcyAmount = vm.PrevCcyAmount;
                    trn.RegulatedInterests.PrevCcyAmount = vm.PrevCcyRegulatedAmount;

                    #endregion

                    // This runs last so the count is computed from the schedule and payments
                    // mapped above; early redemptions keep their existing count.
                    if (vm.RenegotiationType != RenegotiationType.EarlyRedemption)
                    {
                        IocContainer.Get<IDITransactionBaseBL<TTrn, TSchedule>>().CalcNumberOfPayments(trn);
                    }
                });

            // Self-maps for copying setups and payments; Payments, Id and Owner are ignored so a
            // copy keeps the destination's own collection, identity and owner.
            CreateMap<TSetup, TSetup>().ForMember(x => x.Payments, opt => opt.Ignore());
            CreateMap<TPayment, TPayment>()
                .ForMember(x => x.Id, opt => opt.Ignore())
                .ForMember(x => x.Owner, opt => opt.Ignore());
        }

        /// <summary>
        /// Each posted row is matched to an existing payment by parsed Id or becomes a new
        /// template; existing payments not matched are then removed, and new ones appended.
        /// </summary>
        private static void MapVMPaymentModel(
            IMapper mapper,
            TPaymentModel model,
            TTrn transaction)
        {
            var repository = IocContainer.Get<IRepository<TPayment, long>>();
            // Ids of existing payments that were updated; anything absent from this list is
            // removed at the end.
            var toUpdate = new List<long>();
            var toAdd = new List<TPayment>();

            foreach (var item in model.Data)
            {
                // With a positive transaction amount, rows with zero or negative amounts are
                // skipped, and because they never reach toUpdate, a matching existing payment is
                // deleted below.
                if ((transaction.Properties.TrnAmount > 0 && item.Amount <= 0))
                {
                    continue;
                }

                // A failed parse leaves id at 0, so an empty or non-numeric Id is treated as a new
                // payment.
                long.TryParse(item.Id, out var id);
                var newLine = transaction.Setup.Payments.FirstOrDefault(x => x.Id == id);

                // An Id not found among current payments also yields a new template, so the stale
                // Id is not reused.
                if (id == 0 || newLine == null)
                {
                    newLine = repository.CreateNewTemplate();
                    toAdd.Add(newLine);
                }
                else
                {
                    toUpdate.Add(newLine.Id);
                }

                // If two rows carry the same Id, both map onto the same payment and the later row
                // wins.
                mapper.Map(item, newLine);

                // Rows without a currency default to the transaction currency.
                if (newLine.Ccy == null)
                {
                    newLine.Ccy = transaction.Properties.TrnCcy;
                }
            }

            // ToList snapshots the stale payments so the collection is not modified while being
            // enumerated; removal runs before additions so new templates, whose Ids are not in
            // toUpdate, are not removed.
            foreach (var transactionPayment in transaction.Setup.Payments.Where(x => !toUpdate.Contains(x.Id)).ToList())
            {
                transaction.Setup.Payments.Remove(transactionPayment);
            }

            foreach (var payment in toAdd)
            {
                transaction.Setup.Payments.Add(payment);
            }

        }
    }
}

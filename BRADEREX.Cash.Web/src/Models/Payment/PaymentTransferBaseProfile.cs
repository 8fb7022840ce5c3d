/*
 * AutoMapper profile for both directions between a payment or transfer entity and its view model,
 * set up on the base profile's MapEntitytoVM and MapVMtoEntity expressions. Going to the view
 * model, many members are ignored and then filled in AfterMap, which loads the fee account from
 * the IoC repository and puts empty banking batch and file objects in place of nulls. Going back,
 * banking, audit, warning and setup members are ignored so the entity keeps its own values. Its
 * AfterMap may then detach a batch that has errors, gives new entities a manual origin, and copies
 * economic type and country.
 */
using AutoMapper;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using FastEnumUtility;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Cash.Web.Models.Payment
{
    /// <summary>
    /// TViewModel must derive from TEntity, so each view model is also a full entity and shares its
    /// members.
    /// </summary>
    public class PaymentTransferBaseProfile<TEntity, TParticipants, TProperties, TViewModel> : EditableCashFlowsGeneratorProfile<TEntity, TViewModel>
        where TEntity : PaymentTransferBase<TParticipants, TProperties>, BRADEREX.Cash.BL.Data.Payment.EntityLifecycleMessages.IEntityLifecycle
        where TParticipants : PaymentTransferBaseParticipants, new()
        where TProperties : PaymentTransferBaseProperties, new()
        where TViewModel : TEntity, IViewModel, IPaymentTransferBaseVM, IPaymentTransferPropertiesBase, IEditableCashFlowsGeneratorVM, IPaymentTransferBaseOriginVM, IVMWithConversion
    {
        public PaymentTransferBaseProfile()
        {
            // Members ignored here are skipped by AutoMapper; the AfterMap below sets several of
            // them by hand.
            MapEntitytoVM
                .ForMember(vm => vm.DebIDFilterId, opts => opts.Ignore())
                .ForMember(vm => vm.CreIDFilterId, opts => opts.Ignore())
                .ForMember(vm => vm.FeeAccIDFilterId, opts => opts.Ignore())

                .ForMember(vm => vm.BankingBatch, opts => opts.Ignore())
                .ForMember(vm => vm.BankingFile, opts => opts.Ignore())

                .ForMember(vm => vm.CfOriginDescription, opts => opts.Ignore())
                .ForMember(vm => vm.TrnAmount, opts => opts.Ignore())
                .ForMember(vm => vm.TrnCcy, opts => opts.Ignore())
                .ForMember(vm => vm.TrnDate, opts => opts.Ignore())

                .ForMember(vm => vm.QP, opts => opts.Ignore())
                .ForMember(vm => vm.AppliedRate, opts => opts.Ignore())
                .ForMember(vm => vm.RateDate, opts => opts.Ignore())

                .ForMember(vm => vm.TrnIsDebit, opts => opts.Ignore())
                .ForMember(vm => vm.CntrvIsDebit, opts => opts.Ignore())
                .ForMember(vm => vm.TrnDirection, opts => opts.Ignore())
                .ForMember(vm => vm.CntrvDirection, opts => opts.Ignore())
                .ForMember(vm => vm.Origin, opts => opts.MapFrom(e => e.Id == 0L
                    ? new PaymentTransferCashFlowOrigin(new MiroLin.Tech.BL.RecEngine.ManualCreatedOrigin())
                    : e.Properties.Origin))
                .ForMember(vm => vm.TransactionTypeDescription, opts => opts.Ignore())
                .ForMember(vm => vm.CntrvAmount, opts => opts.Ignore())
                .ForMember(vm => vm.InstructionPriority, opts => opts.Ignore())
                .ForMember(vm => vm.Reasons, opts => opts.Ignore())
                .ForMember(vm => vm.Reference, opts => opts.Ignore())
                .ForMember(vm => vm.EconomicType, opts => opts.Ignore())
                .ForMember(vm => vm.Country, opts => opts.Ignore())
                .ForMember(vm => vm.AllocationOfFees, opts => opts.Ignore())
                .ForMember(vm => vm.FeeAccID, opts => opts.Ignore())
                .ForMember(vm => vm.FeeAcc, opts => opts.Ignore())
                .AfterMap((e, vm) =>
                {
                    // The null checks stop only at Participants or AccToDb, either of which gives
                    // 0; Master is read without a check.
                    vm.DebIDFilterId = e.Participants?.AccToDb?.Master.Id ?? default;
                    // The fee account is loaded again from its owner's id without eager loading; a
                    // null FeeAccID gives a null FeeAcc.
                    vm.FeeAcc = e.Properties.FeeAccID == null
                        ? null
                        : IocContainer.Get<IRepository<BRADEREX.Cash.BL.Setup.Account2Cash, long>>().Get(e.Properties.FeeAccID.Owner.Id, EagerLoadingMode.None);
                    // This line reads the FeeAcc set just above, so it must stay after that
                    // assignment.
                    vm.FeeAccIDFilterId = vm.FeeAcc?.Master.Id ?? default;
                    // A new empty batch stands in for null so the view model never holds a null
                    // batch or file.
                    vm.BankingBatch = e.BankingBatch ?? new BankingBatch();
                    vm.BankingFile = e.BankingFile ?? new BankingFile();
                    // A reference that parses as an unsigned integer, such as "12345", shows as
                    // empty; "ABC-1" is kept, and a null reference stays null because TryParse
                    // fails.
                    vm.Reference = uint.TryParse(e.Properties.Reference, out uint _) ? string.Empty : e.Properties.Reference;
                    vm.Warnings = e.Warnings ?? string.Empty;
                    vm.CfOriginDescription = e.Properties.Origin?.Description;
                    vm.EconomicType = e.Properties.EconomicType;
                    vm.Country = e.Properties.Country;
                    // The setup is unproxied and cast to the base setup type; a null setup stays
                    // null.
                    vm.Setup = (PaymentTransferBaseSetup)vm.Setup?.UnProxy();
                });

            // DoNotValidate keeps these view-model-only members from being reported as unmapped
            // when the configuration is validated.
            MapVMtoEntity
                .ForSourceMember(vm => vm.DebIDFilterId, opt => opt.DoNotValidate())
                .ForSourceMember(vm => vm.CreIDFilterId, opt => opt.DoNotValidate())
                .ForSourceMember(vm => vm.FeeAccIDFilterId, opt => opt.DoNotValidate())

                .ForMember(e => e.BankingBatch, opt => opt.Ignore())
                .ForMember(e => e.BankingFile, opt => opt.Ignore())
                .ForMember(e => e.BankingStatus, opt => opt.Ignore())

                .ForSourceMember(vm => vm.Origin, opt => opt.DoNotValidate())
                .ForSourceMember(vm => vm.CfOriginDescription, opt => opt.DoNotValidate())
                .ForSourceMember(vm => vm.TransactionTypeDescription, opt => opt.DoNotValidate())

                .ForMember(e => e.CreationDateTime, opt => opt.Ignore())
                .ForMember(e => e.ModificationDateTime, opt => opt.Ignore())
                .ForMember(e => e.ModifiedBy, opt => opt.Ignore())
                .ForMember(e => e.Warnings, opt => opt.Ignore())
                .ForMember(e => e.Setup, opt => opt.Ignore())
                .AfterMap((vm, e) =>
                {
                    // The batch is detached only when the status is ToComplete or Ready and its
                    // warnings match the error text exactly, by ordinal comparison.
                    if ((e.LifecycleStatus == PaymentTransactionStatus.ToComplete || e.LifecycleStatus == PaymentTransactionStatus.Ready) &&
                        e.BankingBatch != null && string.CompareOrdinal(e.BankingBatch.Warnings, SR.ErrAtLeastOneTransactionHasError) == 0)
                    {
                        // The batch number moves into Reference; if it is all digits, the
                        // entity-to-view-model map later shows it as empty.
                        e.Properties.Reference = e.BankingBatch.Number;
                        e.BankingBatch = null;
                    }

                    // New entities (Id 0) get a manual origin, the same one the
                    // entity-to-view-model map shows for them.
                    if (e.Id == 0L)
                        e.Properties.Origin = new PaymentTransferCashFlowOrigin(new MiroLin.Tech.BL.RecEngine.ManualCreatedOrigin());

                    // Economic type and country are copied by hand into Properties, matching how
                    // the reverse map reads them.
                    e.Properties.EconomicType = vm.EconomicType;
                    e.Properties.Country = vm.Country;
                });
        }
    }
}

/*
 * Sets up two-way AutoMapper mappings between a balancing transfer template entity and its view
 * model. Entity to view model lifts the values nested under Properties into flat view model
 * members, then copies GeneralInfo and derives the debit and credit filter ids from the
 * participant accounts. View model to entity ignores Properties and refills it member by member
 * after mapping, filling missing currencies from the participant accounts.
 */
using AutoMapper;
using BRADEREX.Cash.BL.Data.Payment;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Cash.Web.Models.Payment
{
    public class BalancingTransferTemplateVMProfile : BaseViewModelProfile<BalancingTransferTemplate, int, BalancingTransferEntityTemplateVm>
    {
        public BalancingTransferTemplateVMProfile()
            : base()
        {
            #region MapEntitytoVM

            MapEntitytoVM
                .ForMember(vm => vm.DebIDFilterId, opt => opt.Ignore())
                .ForMember(vm => vm.CreIDFilterId, opt => opt.Ignore())
                .ForMember(vm => vm.Properties, opt => opt.Ignore())
                 .ForMember(vm => vm.TrnAmount, opt => opt.MapFrom(e => e.Properties.TrnAmount))
                .ForMember(vm => vm.TrnCcy, opt => opt.MapFrom(e => e.Properties.TrnCcy))
                .ForMember(vm => vm.TrnDate, opt => opt.MapFrom(e => e.Properties.TrnDate))
                .ForMember(vm => vm.CntrvAmount, opt => opt.MapFrom(e => e.Properties.CntrvAmount))
                .ForMember(vm => vm.CntrvCcy, opt => opt.MapFrom(e => e.Properties.CntrvCcy))
                .ForMember(vm => vm.InstructionPriority, opt => opt.MapFrom(e => e.Properties.InstructionPriority))
                .ForMember(vm => vm.Reasons, opt => opt.MapFrom(e => e.Properties.Reasons))
                .ForMember(vm => vm.EconomicType, opt => opt.MapFrom(e => e.Properties.EconomicType))
                .ForMember(vm => vm.Country, opt => opt.MapFrom(e => e.Properties.Country))
                .ForMember(vm => vm.Purpose, opt => opt.MapFrom(e => e.Properties.Purpose))

                .AfterMap((e, vm) =>
                {
                    vm.GeneralInfo = e.GeneralInfo;
                    // With no debit account the filter id is 0; otherwise it takes the Id of that
                    // account's Master.
                    vm.DebIDFilterId = e.Participants.AccToDb != null ? e.Participants.AccToDb.Master.Id : 0;
                    vm.CreIDFilterId = e.Participants.AccToCr != null ? e.Participants.AccToCr.Master.Id : 0;



                });


            #endregion


            #region MapVMtoEntity

            // The two filter ids have no entity counterpart, so they are left out of source-member
            // validation.
            MapVMtoEntity
                .ForSourceMember(vm => vm.DebIDFilterId, opt => opt.DoNotValidate())
                .ForSourceMember(vm => vm.CreIDFilterId, opt => opt.DoNotValidate())
                .ForMember(e => e.Properties, opt => opt.Ignore())
                .AfterMap((vm, e) =>
                {
                    e.GeneralInfo = vm.GeneralInfo;
                    e.Properties.CntrvAmount = vm.CntrvAmount;
                    e.Properties.TrnAmount = vm.TrnAmount;
                    // A null TrnCcy falls back to the debit account's currency: no currency
                    // entered and a debit account in EUR gives EUR, while no debit account leaves
                    // it null.
                    e.Properties.TrnCcy = vm.TrnCcy ?? vm.Participants.AccToDb?.Master?.Currency;
                    e.Properties.TrnDate = vm.TrnDate;
                    // Same fallback for the counter-value currency, taken from the credit account
                    // instead.
                    e.Properties.CntrvCcy = vm.CntrvCcy ?? vm.Participants.AccToCr?.Master?.Currency;
                    e.Properties.InstructionPriority = vm.InstructionPriority;
                    e.Properties.Reasons = vm.Reasons;
                    e.Properties.Purpose = vm.Purpose;
                    e.Properties.EconomicType = vm.EconomicType;
                    e.Properties.Country = vm.Country;
                });
            #endregion
        }



    }
}

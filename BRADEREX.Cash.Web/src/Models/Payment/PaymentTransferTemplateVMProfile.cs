/*
 * Maps a payment transfer template entity to its view model and back with AutoMapper, flattening
 * the entity's nested Properties object into flat view-model fields and rebuilding it on the
 * return trip. The base profile supplies both mapping expressions, and the constructor customizes
 * them. AfterMap steps copy GeneralInfo, derive the filter ids and fill in default currencies.
 */
using AutoMapper;
using BRADEREX.Cash.BL.Data.Payment;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Cash.Web.Models.Payment
{
    public class PaymentTransferTemplateVMProfile : BaseViewModelProfile<PaymentTransferTemplate, int, PaymentTransferEntityTemplateVm>
    {
        public PaymentTransferTemplateVMProfile()
                : base()
        {

            // Properties and the two filter ids are ignored so AutoMapper does not map them by
            // name. The ids are computed in AfterMap instead.
            base.MapEntitytoVM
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
                .ForMember(vm => vm.Purpose, opt => opt.MapFrom(e => e.Properties.Purpose))
                .ForMember(vm => vm.EconomicType, opt => opt.MapFrom(e => e.Properties.EconomicType))
                .ForMember(vm => vm.Country, opt => opt.MapFrom(e => e.Properties.Country))
                .AfterMap((e, vm) =>
                {
                    vm.GeneralInfo = e.GeneralInfo;
                    // A missing debit account or master yields 0. For example, an absent AccToDb
                    // gives DebIDFilterId 0. The credit id below follows the same rule.
                    vm.DebIDFilterId = e.Participants.AccToDb?.Master?.Id ?? 0;
                    vm.CreIDFilterId = e.Participants.AccToCr?.Master?.Id ?? 0;
                });

            // The filter ids exist only on the view model, so DoNotValidate keeps configuration
            // validation from reporting them as unmapped. Properties is written field by field
            // into the entity's existing Properties object.
            base.MapVMtoEntity
                .ForSourceMember(vm => vm.DebIDFilterId, opt => opt.DoNotValidate())
                .ForSourceMember(vm => vm.CreIDFilterId, opt => opt.DoNotValidate())
                .ForMember(e => e.Properties, opt => opt.Ignore())
                .AfterMap((vm, e) =>
                {
                    e.GeneralInfo = vm.GeneralInfo;
                    e.Properties.CntrvAmount = vm.CntrvAmount;
                    e.Properties.TrnAmount = vm.TrnAmount;
                    // If no transaction currency is given, the debit account master's currency is
                    // used. CntrvCcy falls back to the credit account's currency the same way.
                    e.Properties.TrnCcy = vm.TrnCcy?? vm.Participants.AccToDb?.Master?.Currency;
                    e.Properties.TrnDate = vm.TrnDate;
                    e.Properties.CntrvCcy = vm.CntrvCcy?? vm.Participants.AccToCr?.Master?.Currency;
                    e.Properties.InstructionPriority = vm.InstructionPriority;
                    e.Properties.Reasons = vm.Reasons;
                    e.Properties.Purpose = vm.Purpose;
                    e.Properties.EconomicType = vm.EconomicType;
                    e.Properties.Country = vm.Country; 
                });
        }
    }
}

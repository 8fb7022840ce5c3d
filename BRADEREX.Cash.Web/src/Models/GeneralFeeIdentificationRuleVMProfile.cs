/*
 * Extends the base entity-to-view-model mapping for general fee identification rules so that the
 * view model's FlowSubcategoryId is read from the rule's Fee.FlowSubcategory.Id.
 */
using AutoMapper;
using AutoMapper.Configuration;
using BRADEREX.Cash.BL.Setup;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Cash.Web.Models
{
    public class GeneralFeeIdentificationRuleVMProfile : BaseViewModelProfile<GeneralFeeIdentificationRule, int, GeneralFeeIdentificationRuleVM>
    {
        public GeneralFeeIdentificationRuleVMProfile()
        {
            MapEntitytoVM.ForMember(e => e.FlowSubcategoryId,
                opt => opt.MapFrom(src => src.Fee.FlowSubcategory.Id));
        }
    }
}

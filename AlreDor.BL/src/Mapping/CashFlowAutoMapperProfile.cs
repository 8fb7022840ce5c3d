/*
 * Configures AutoMapper to turn a cash flow record from the cash flow service into a FlowCode. The
 * code is copied from FlowCode, and Id and FlowSubcategory are left unset.
 */
using AutoMapper;
using AlreDor.BL.CashFlowServiceReference;
using AlreDor.BL.ODataService.BRADEREX.Cash.BL.Setup;

namespace AlreDor.BL.Mapping
{

    /// <summary>
    /// Профиль маппинга объектов типа <see cref="CashFlow"/>.
    /// </summary>
    public class CashFlowAutoMapperProfile : Profile
    {
        /// <summary>
        /// Создаёт объект типа <see cref="CashFlowAutoMapperProfile"/>.
        /// </summary>
        public CashFlowAutoMapperProfile()
        {
            // When Description is null or whitespace, FlowCode is used instead, so FlowCode "F01"
            // with Description " " maps to Description "F01".
            CreateMap<CashFlowServiceReference.CashFlow, FlowCode>()
                .AddStandardMappingOptions<CashFlowServiceReference.CashFlow, FlowCode, int>()
                .ForMember(dest => dest.Id, opt => opt.Ignore())
                .ForMember(dest => dest.Code, opt => opt.MapFrom(s => s.FlowCode))
                .ForMember(dest => dest.Description, opt => opt.MapFrom(s => string.IsNullOrWhiteSpace(s.Description) ? s.FlowCode : s.Description))
                .ForMember(dest => dest.FlowSubcategory, opt => opt.Ignore())
                ;
        }
    }
}

/*
 * Configures AutoMapper to turn a budget code from the budget code service into the OData
 * BudgetCode. The code is taken from Budget_Code, and Id and Category are left unset.
 */
using AutoMapper;
using AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL;

namespace AlreDor.BL.Mapping
{
    /// <summary>
    /// Профиль маппинга объектов типа <see cref="BudgetCode"/>.
    /// </summary>
    public class BudgetCodeAutoMapperProfile : Profile
    {
        /// <summary>
        /// Создаёт объект типа <see cref="BudgetCodeAutoMapperProfile"/>.
        /// </summary>
        public BudgetCodeAutoMapperProfile()
        {
            // A blank Description is replaced by Budget_Code, so Budget_Code "BC10" with an empty
            // Description yields Description "BC10".
            CreateMap<BudgetCodeServiceReference.BudgetCode, BudgetCode>()
                .AddStandardMappingOptions<BudgetCodeServiceReference.BudgetCode, BudgetCode, int>()
                .ForMember(dest => dest.Id, opt => opt.Ignore())
                .ForMember(dest => dest.Code, opt => opt.MapFrom(s => s.Budget_Code))
                .ForMember(dest => dest.Description, opt => opt.MapFrom(s => string.IsNullOrWhiteSpace(s.Description) ? s.Budget_Code : s.Description))
                .ForMember(dest => dest.Category, opt => opt.Ignore());
        }
    }

}

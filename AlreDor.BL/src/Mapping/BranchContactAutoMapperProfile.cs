using AutoMapper;
using AlreDor.BL.BranchServiceReference;
using AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.OData.DTO;

namespace AlreDor.BL.Mapping
{

    /// <summary>
    /// Профиль маппинга объектов типа <see cref="BankBranchContactDto"/>.
    /// </summary>
    public class BranchContactAutoMapperProfile : Profile
    {
        /// <summary>
        /// Создаёт объект типа <see cref="BranchContactAutoMapperProfile"/>.
        /// </summary>
        public BranchContactAutoMapperProfile()
        {
            // The whole contact object is built by the helper from the branch's contact and code
            // rather than member by member.
            CreateMap<Branch, BankBranchContactDto>().
                ConvertUsing(s => EntityMappingHelper.GetBankBranchContact(s.Contact, s.Code, true));
        }
    }
}

/*
 * Registers an AutoMapper map from the country service's Country to the OData Country, applying
 * the shared entity options before mapping Code to Id.
 */
using AutoMapper;
using AlreDor.BL.CountryServiceReference;
using AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL;

namespace AlreDor.BL.Mapping
{
    public class CountryAutoMapperProfile : Profile
    {
        public CountryAutoMapperProfile()
        {
            this.CreateMap<CountryServiceReference.Country, AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Country>()
                .AddStandardMappingOptions<CountryServiceReference.Country, AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Country, string>()
                .ForMember(dest => dest.Id, opt => opt.MapFrom(s => s.Code))
                .ForMember(dest => dest.Description, opt => opt.MapFrom(s => !string.IsNullOrWhiteSpace(s.CountryName) ? s.CountryName : s.Code))
                .ForMember(dest => dest.Currency, opt => opt.MapFrom(s => new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency { Id = s.CurrencyCode }));

        }
    }
}

/*
 * Registers an AutoMapper map from the currency service's Currency to the OData Currency, applying
 * the shared entity options and using Code as Id.
 */
using AutoMapper;
using AlreDor.BL.CurrencyServiceReference;
using AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL;

namespace AlreDor.BL.Mapping
{
    public class CurrencyAutoMapperProfile : Profile
    {

        public CurrencyAutoMapperProfile()
        {
            CreateMap<CurrencyServiceReference.Currency, AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency>()
                .AddStandardMappingOptions<CurrencyServiceReference.Currency, AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Currency, string>()
                .ForMember(dest => dest.Id, opt => opt.MapFrom(s => s.Code))
                .ForMember(dest => dest.Description, opt => opt.MapFrom(s => !string.IsNullOrWhiteSpace(s.Description) ? s.Description : s.Code))
                .ForMember(dest => dest.DecimalsNumber, opt => opt.MapFrom(s => s.DecimalPlaces));

        }
    }
}

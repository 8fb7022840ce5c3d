/*
 * Configures AutoMapper to turn BafFormatN records into OData AccountFormat entities, wrapping the
 * map in AddStandardMappingOptions and then overriding members one by one.
 */
using System.Collections.Concurrent;
using AutoMapper;
using AlreDor.BL.BankAccountServiceReference;

namespace AlreDor.BL.Mapping
{
	public class AccountFormatAutoMapperProfile : Profile
	{
		public AccountFormatAutoMapperProfile()
		{
			// Country becomes a stub carrying only CountryCode as its Id, or null when that code
			// is blank or whitespace.
			EntityAutoMapperExtension.AddStandardMappingOptions<BafFormatN, ODataService.BRADEREX.GeneralSetup.BL.AccountFormat, short>(
				 this.CreateMap<BafFormatN, ODataService.BRADEREX.GeneralSetup.BL.AccountFormat>())
				.ForMember(dest => dest.Id, opt => { opt.Ignore(); })
				.ForMember(d => d.DefaultForCountry, opt =>
				{
					// A format with code DEF-FREE is never the country default, whatever the
					// source flag says.
					opt.MapFrom(s => s.Code != "DEF-FREE" && s.DefaultForCountry);
				})
				.ForMember(d => d.Country, opt =>
					opt.MapFrom(s => !string.IsNullOrWhiteSpace(s.CountryCode) ?
						new AlreDor.BL.ODataService.BRADEREX.GeneralSetup.BL.Country() { Id = s.CountryCode } : null))
				.ForMember(d => d.Notes, opt =>
				{
					opt.Ignore();
				})
				.ForMember(d => d.Description, opt =>
				{
					// A blank Description falls back to Code, so Code "NL01" with Description " "
					// gives "NL01".
					opt.MapFrom(s => !string.IsNullOrWhiteSpace(s.Description) ? s.Description : s.Code);
				})
				.ForMember(d => d.IBANFormat, opt =>
				{
					opt.Ignore();
				})
				.ForMember(d => d.BBANFormat, opt =>
				{
					opt.Ignore();
				})
				.ForMember(d => d.FreeFormat, opt =>
				{
					opt.Ignore();
				})
				.ForMember(d => d.IbanIndependent, opt =>
				{
					opt.Ignore();
				})
				.ForMember(d => d.FreeFormSupported, opt =>
				{
					opt.Ignore();
				})
				.ForMember(d => d.Priority, opt =>
				{
					opt.Ignore();
				});
		}
	}
}

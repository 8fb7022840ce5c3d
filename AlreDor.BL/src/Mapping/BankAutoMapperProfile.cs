/*
 * Configures AutoMapper to turn bank-service Bank records into OData Bank entities, wrapping the
 * map in AddStandardMappingOptions with int as its third type argument and then overriding
 * members.
 */
using System.Collections.Concurrent;
using AutoMapper;
using AlreDor.BL.BankServiceReference;

namespace AlreDor.BL.Mapping
{
	public class BankAutoMapperProfile : Profile
	{
		public BankAutoMapperProfile()
		{
			EntityAutoMapperExtension.AddStandardMappingOptions<BankServiceReference.Bank, ODataService.BRADEREX.GeneralSetup.BL.Bank, int>(this.CreateMap<BankServiceReference.Bank, ODataService.BRADEREX.GeneralSetup.BL.Bank>())
				.ForMember(dest => dest.Id, opt => { opt.Ignore(); })
				.ForMember(dest => dest.Notes, opt => { opt.Ignore(); })
				.ForMember(dest => dest.Code, opt => { opt.MapFrom(s => s.Code); })
				.ForMember(d => d.Description, opt =>
				{
					// An empty or whitespace-only Description falls back to Code, so the result is
					// blank only when Code is blank too.
					opt.MapFrom(s => !string.IsNullOrWhiteSpace(s.Description) ? s.Description : s.Code);
				})
				.ForMember(d => d.Groups, opt =>
				{
					opt.Ignore();
				})
				.ForMember(d => d.Identifiers, opt =>
				{
					opt.Ignore();
				})
				.ForMember(d => d.Addresses, opt =>
				{
					opt.Ignore();
				})
				.ForMember(d => d.NetAddresses, opt =>
				{
					opt.Ignore();
				})
				.ForMember(d => d.Country, opt =>
				{
					opt.Ignore();
				});
		}
	}
}

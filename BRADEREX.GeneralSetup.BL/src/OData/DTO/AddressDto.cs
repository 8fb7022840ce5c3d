using AutoMapper;

namespace BRADEREX.GeneralSetup.BL.OData.DTO
{
    /// <summary>
    /// The parts of an address the OData service carries; its country travels on the owning
    /// address DTO (see OrganizationAddressDtoProfile).
    /// </summary>
    public class AddressDto
    {
        public string Street { get; set; }
        public string Line1 { get; set; }
        public string City { get; set; }
        public string Zip { get; set; }
        public string Province { get; set; }
    }

    public class AddressDtoProfile : Profile
    {
        public AddressDtoProfile()
        {
            CreateMap<Address, AddressDto>().ReverseMap();
        }
    }
}

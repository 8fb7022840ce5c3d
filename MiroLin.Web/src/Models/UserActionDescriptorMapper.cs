/*
 * AutoMapper profile that maps UserActionDescriptor onto itself, so a mapper can copy descriptors.
 */
using AutoMapper;
using MiroLin.BL;

namespace MiroLin.Web.Models
{
    public class UserActionDescriptorMapper : Profile
    {
        public UserActionDescriptorMapper()
        {
            CreateMap<UserActionDescriptor, UserActionDescriptor>();
        }
    }
}

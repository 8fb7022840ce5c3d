/*
 * An AutoMapper profile with three maps. DiCreditLineDto and CreditLinesPortletModel convert both
 * ways by member name. The third map copies a CreditLineReportFilterModel onto another
 * CreditLineReportFilterModel.
 */
using System.Web;
using AutoMapper;
using Castle.Windsor.Installer;
using MiroLin.BL;
using RALRENEX.BL;
using RALRENEX.BL.Data.Portlets.CreditLineReport;


namespace RALRENEX.Web.Models.Portlets
{
    public class CreditLinePortletMapper : Profile
    {
        public CreditLinePortletMapper()
        {
            CreateMap<DiCreditLineDto, CreditLinesPortletModel>();
            CreateMap<CreditLinesPortletModel, DiCreditLineDto>();

            // The condition tests each source member, so a null source value leaves the
            // destination's value as it is. Mapping a partly filled model onto an existing one
            // only overwrites the members it actually carries.
            CreateMap<CreditLineReportFilterModel, CreditLineReportFilterModel>()
                .ForMember(src => src.QuotationPlace, opt => opt.MapFrom(x => x.QuotationPlace))
                .ForMember(src => src.ReferenceCcy, opt => opt.MapFrom(x => x.ReferenceCcy))
                .ForMember(src => src.ReportCcy, opt => opt.MapFrom(x => x.ReportCcy))
                .ForAllMembers(o => o.Condition((_, __, value) => value != null));
        }
    }
}

/*
 * An AutoMapper profile with two-way mappings between the notes DTO and model and between entity
 * date steps and their DTOs, plus a self-map for the filter model.
 */
using AutoMapper;
using RALRENEX.BL.Data.Portlets.BalanceSheetNotes;

namespace RALRENEX.Web.Models.Portlets
{
    public class BalanceSheetNotesPortletMapper : Profile
    {
        public BalanceSheetNotesPortletMapper()
        {
            CreateMap<BalanceSheetNotesDto, BalanceSheetNotesModel>();
            CreateMap<BalanceSheetNotesModel, BalanceSheetNotesDto>();
        
            CreateMap<BalanceSheetNotesDateStape, DateStepsDto>();
            // Owner is ignored here, so FillFilterEntity assigns it after mapping.
            CreateMap<DateStepsDto, BalanceSheetNotesDateStape>()
                .ForMember(x => x.Owner, t =>
                {
                    t.Ignore();
                });

            // The self-map copies only non-null source values, so merging a partial model keeps
            // the destination's existing values.
            CreateMap<BalanceSheetNotesFilterModel, BalanceSheetNotesFilterModel>()
                .ForMember(src => src.QuotationPlace, opt => opt.MapFrom(x => x.QuotationPlace))
                .ForMember(src => src.ReferenceCcy, opt => opt.MapFrom(x => x.ReferenceCcy))
                .ForMember(src => src.ReportCcy, opt => opt.MapFrom(x => x.ReportCcy))
                .ForAllMembers(o => o.Condition((_, __, value) => value != null));
        }
    }
}

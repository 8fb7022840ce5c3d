/*
 * Reuses the generic financial line mapping profile for credit lines and adds one rule: when
 * mapping entity to view model, the schedule model is built from the entity through
 * ToScheduleModel.
 */
using AutoMapper;
using RALRENEX.BL.Data.FinLines.Schedule;
using RALRENEX.BL.Setup;
using RALRENEX.Web.Models.Schedule;

namespace RALRENEX.Web.Models.CreditLines
{
    public class CreditLineVMProfile : BaseFinLineProfile<CreditLine, CreditLineVM, CreditLineSchedule, CreditLineScheduleModel, CreditLineDetailVM>
    {
        public CreditLineVMProfile()
        {
            MapEntitytoVM.ForMember(dest => dest.ScheduleModel, opts => opts.MapFrom(src => src.ToScheduleModel()));
        }
    }
}

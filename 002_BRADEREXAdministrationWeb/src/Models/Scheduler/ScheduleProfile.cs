using AutoMapper;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.DateAndTime;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Administration.Web.Models.Scheduler
{
    public class ScheduleProfile : BaseViewModelProfile<Schedule, int, ScheduleVM>
    {
        public ScheduleProfile()
        {
            // Owner and the scheduler input are not filled from the entity.
            MapEntitytoVM.ForMember(e => e.Owner, opt => opt.Ignore());
            MapEntitytoVM.ForMember(e => e.KendoSchedulerInput, opt => opt.Ignore());

            // The automatic mapping of the rule collection is turned off, so it is mapped once,
            // into the entity's existing collection, after the other members.
            MapVMtoEntity.ForMember(e => e.DateConditions, opt => opt.Ignore());
            MapVMtoEntity.AfterMap((src, dest) =>
            {
                ViewModelHelper.Mapper.Map(src.DateConditions, dest.DateConditions);
            });


        }
    }
}

using AutoMapper;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.DateAndTime;
using MiroLin.Web.Automapper;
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
            // Each row onto the stored row of its Id: the card's rows are the stored schedule's, which the binder evicted.
            MapVMtoEntity.ForMember(e => e.DateConditions, opt => opt.Ignore());
            MapVMtoEntity.AfterMap((src, dest) =>
            {
                MapperExtensions.MapCmpPseudoOwned<ScheduleDateCondition, long, Schedule>(IocContainer.Get<IMapperHelper>().GlobalMapper, src.DateConditions, dest.DateConditions);
            });
            // A matched row keeps its own owner.
            CreateMap<ScheduleDateCondition, ScheduleDateCondition>().ForMember(e => e.Owner, opt => opt.Ignore());


        }
    }
}

/*
 * AutoMapper profile that maps heavy-job DTOs to portlet grid models and back, and copies one
 * filter model onto another.
 */
using AutoMapper;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tools;
using ALRIMEX.Web.Main;

using BRADEREX.Administration.Web.Models.HeavyJobPortlet;

namespace BRADEREX.Administration.Web.Controllers
{
  public class HeavyJobPortletMapper : Profile
  {
    public HeavyJobPortletMapper()
    {
      // State and LastRunState become enum captions from the localization helper, looked up by the
      // enum value's name for the culture returned by GetDefaultCultureInfo.
      CreateMap<HeavyJobDto, HeavyJobPortletModel>()
        .ForMember(model => model.State, o => o.MapFrom(
            x => MiroLin.BL.Localization.LocalizationHelper.GetEnumElementCaptionForCult(x.State.ToString(), typeof(JobState), MiroLin.Tech.BL.Localization.UserCultureLocalizationHelper.GetDefaultCultureInfo()))
        ).ForMember(model => model.LastRunState, o => o.MapFrom(
            x => MiroLin.BL.Localization.LocalizationHelper.GetEnumElementCaptionForCult(x.LastRunState.ToString(), typeof(JobRunState), MiroLin.Tech.BL.Localization.UserCultureLocalizationHelper.GetDefaultCultureInfo()))
        );

      CreateMap<HeavyJobPortletModel, HeavyJobDto>();

      // The condition skips null source members, so merging one filter model into another keeps
      // the destination's value wherever the source member is null.
      CreateMap<HeavyJobPortletFilterModel, HeavyJobPortletFilterModel>().ForAllMembers(o => o.Condition((source, destination, value) => value != null));
    }
  }
}

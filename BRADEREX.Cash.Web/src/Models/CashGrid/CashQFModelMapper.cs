/*
 * Maps CashQFModel onto itself, copying only non-null source members so that null ones keep the
 * destination's values.
 */
using AutoMapper;

namespace BRADEREX.Cash.Web.Models.CashGrid
{
  public class CashQFModelMapper : Profile
  {
    public CashQFModelMapper()
    {
      CreateMap<CashQFModel, CashQFModel>()
        .ForAllMembers(o => o.Condition((source, destination, value) => value != null));
    }
  }
}

/*
 * AutoMapper profile between Company2Rec and its view model that overrides only the RecDirection
 * value when mapping entity to view model.
 */
using AutoMapper;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Reconciliation.Web.Models.Setup
{
    public class Company2RecProfile : BaseViewModelProfile<Company2Rec, int, Company2RecVm>
    {
        public Company2RecProfile()
        {
            MapEntitytoVM.ForMember(e => e.RecDirection, opt =>
            {
                // If redefinition is not allowed, the view model shows the global
                // RecDirectionSetting value and ignores the value stored on the entity.
                opt.MapFrom(e => IocContainer.Get<RecDirectionCanBeRedefinedSetting>().Value ? e.RecDirection : IocContainer.Get<RecDirectionSetting>().Value);
            });
        }
    }
}

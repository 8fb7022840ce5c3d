/*
 * An AutoMapper profile for cash flows. It maps the view model to the entity, the entity to the
 * view model, the extended type to the entity and the extended type to the view model. Every one
 * of these maps skips Fees and Results during member mapping. It then maps those two from source
 * to destination in AfterMap through ViewModelHelper.Mapper. RcnBnkFlow2Flow also gets a self-map
 * that matches items by Id.
 */
using AutoMapper;
using AutoMapper.EquivalencyExpression;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.Web.Models.Accounts;
using BRADEREX.Cash.Web.Models.ManualReconciliation;
using MiroLin.BL;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Cash.Web.Models.Mappers
{
    public class CashFlowMapper : Profile
    {
        public CashFlowMapper() : base()
        {
            //Cash Flow
            CreateMap<RcnBnkFlow2Flow, RcnBnkFlow2Flow>().EqualityComparison((s, t) => s.Id == t.Id);
           
            #region vm to e
            CreateMap<RcnByCreationCashFlowVM, CashFlow>()
                .ForMember(t => t.Fees, config => { config.Ignore(); })
                .ForMember(t => t.Results, config => { config.Ignore(); })
                .AfterMap((e, vm) => {
                    ViewModelHelper.Mapper.Map(e.Results, vm.Results);
                    ViewModelHelper.Mapper.Map(e.Fees, vm.Fees);
                });
            #endregion

            #region e to vm
            CreateMap<CashFlow, RcnByCreationCashFlowVM>()
                .IgnoreAllNonExistingDestProps()
                .ForMember(t => t.Fees, config => { config.Ignore(); })
                .ForMember(t => t.Results, config => { config.Ignore(); })
                .AfterMap((e, vm) => {
                    ViewModelHelper.Mapper.Map(e.Results, vm.Results);
                    ViewModelHelper.Mapper.Map(e.Fees, vm.Fees);
                });
            #endregion

            #region ex to e
            CreateMap<RcnByCreationCashFlowExtended, CashFlow>()
                .ForMember(t => t.Fees, config => { config.Ignore(); })
                .ForMember(t => t.Results, config => { config.Ignore(); })
                .AfterMap((e, vm) => {
                    ViewModelHelper.Mapper.Map(e.Results, vm.Results);
                    ViewModelHelper.Mapper.Map(e.Fees, vm.Fees);
                });
            #endregion

            #region ex to vm
            CreateMap<RcnByCreationCashFlowExtended, RcnByCreationCashFlowVM>()
                .IgnoreAllNonExistingDestProps()
                .ForMember(t => t.Fees, config => { config.Ignore(); })
                .ForMember(t => t.Results, config => { config.Ignore(); })
                .AfterMap((e, vm) => {
                    ViewModelHelper.Mapper.Map(e.Results, vm.Results);
                    ViewModelHelper.Mapper.Map(e.Fees, vm.Fees);
                });
            #endregion

        }
    }
}

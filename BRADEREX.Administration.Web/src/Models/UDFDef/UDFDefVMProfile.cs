/*
 * Sets up AutoMapper mappings both ways between the UDF definition entity and its view model, plus
 * a self-map for condition values. Entity to view model fills the view model's condition set in
 * place and re-sorts it by Order. View model to entity rebuilds EntityPath from ClassId and merges
 * conditions into the entity's existing collection.
 */
using AutoMapper;
using AutoMapper.EquivalencyExpression;
using MiroLin.Tech.BL.UDF;
using MiroLin.Web.ViewModels;
using System.Linq;
using MiroLin.Web.Automapper;
using MiroLin.BL;

namespace BRADEREX.Administration.Web.Models.UDFDef {

    public class UDFDefVMProfile : BaseViewModelProfile<MiroLin.Tech.BL.UDF.UDFDef, int, UDFDefVM> {

        public UDFDefVMProfile() {

            MapEntitytoVM.ForMember(e => e.Owner, opt => opt.Ignore())
                .ForMember(e => e.ClassId, opt => opt.Ignore())
                .ForMember(e => e.Condition2Values, opt => opt.Ignore())
                .AfterMap((e, vm) => {
                    // ClassId is ignored above, so it is filled only when EntityPath is non-null
                    // and otherwise keeps its default.
                    if(e.EntityPath != null) {
                        vm.ClassId = e.GetEntityClassId();
                        vm.EntityPath = e.EntityPath;
                    }
                    // A target set must exist so the next Map call fills it in place.
                    vm.Condition2Values = vm.Condition2Values ?? new System.Collections.Generic.HashSet<UdfDefValueByCondition>();
                    ViewModelHelper.Mapper.Map(e.Condition2Values, vm.Condition2Values);
                    vm.Condition2Values = vm.Condition2Values.OrderBy(x => x.Order).ToHashSet();
                });

            MapVMtoEntity.ForMember(e => e.Condition2Values, opt => opt.Ignore())
                .ForMember(e => e.CalculatedVal, opt => opt.Ignore())
                .AfterMap((vm, e) => {
                    // This runs unconditionally, so EntityPath always becomes the text of ClassId.
                    e.EntityPath = vm.ClassId.ToString();
                    IocContainer.Get<IMapperHelper>().GlobalMapper.MapCmpPseudoOwned<UdfDefValueByCondition, long, MiroLin.Tech.BL.UDF.UDFDef>(vm.Condition2Values, e.Condition2Values);
                    e.CalculatedVal = vm.CalculatedVal;
                });

            CreateMap<UdfDefValueByCondition, UdfDefValueByCondition>()
                .ForMember(e => e.Owner, opt => opt.Ignore())
                .ForMember(e => e.Condition, opt => opt.Ignore())
                .EqualityComparison((s, t) => s.Id == t.Id)
                .AfterMap((a, b) => b.Condition = a.Condition);
        }
    }
}

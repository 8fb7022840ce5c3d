using AutoMapper;
using AutoMapper.EquivalencyExpression;
using MiroLin.Web.ViewModels;
using MiroLin.Tech.BL.XEye;
using MiroLin.BL;
using MiroLin.Web.Automapper;
using System.Collections.Generic;
using System.Web;

namespace BRADEREX.Administration.Web.Models.XEyePolicy
{
    public class XEyePolicyVMProfile : BaseViewModelProfile<MiroLin.Tech.BL.XEye.XEyePolicy, XEyePolicyVM>
    {
        public XEyePolicyVMProfile()
        {
            // Rights are copied into the view model only after the main map has run. A missing set
            // is replaced by an empty one first, because the items are mapped into an existing
            // collection.
            MapEntitytoVM.AfterMap((e, vm) =>
            {
                vm.Rights = vm.Rights ?? new HashSet<XEyePolicyFuncRight>();
                ViewModelHelper.Mapper.Map(e.Rights, vm.Rights);
            });

            // Rights are left out of the member map so the entity's collection is not simply
            // replaced. They are then merged into e.Rights through MapCmpPseudoOwned, and a new
            // item (its Owner is not mapped) belongs to the policy.
            MapVMtoEntity.ForMember(e => e.Rights, opt => opt.Ignore()).AfterMap((vm, e) => { MapperExtensions.MapCmpPseudoOwned<XEyePolicyFuncRight, long, MiroLin.Tech.BL.XEye.XEyePolicy>(IocContainer.Get<IMapperHelper>().GlobalMapper, vm.Rights, e.Rights); foreach (var r in e.Rights) r.Owner = e; });

            // Item-to-item map used when rights are merged. Owner is ignored, so an existing item
            // keeps its owner. Right, Code and Tag are set in that order; the conditions taken over
            // belong to the target item. Items with equal Id count as the same item.
            CreateMap<MiroLin.Tech.BL.XEye.XEyePolicyFuncRight, MiroLin.Tech.BL.XEye.XEyePolicyFuncRight>()
                .ForMember(e => e.Owner, opt => opt.Ignore())
                .ForMember(e => e.Right, opt => opt.SetMappingOrder(0))
                .ForMember(e => e.Code, opt => opt.SetMappingOrder(1))
                .ForMember(e => e.Tag, opt => opt.SetMappingOrder(2))
                .AfterMap((s, t) => { foreach (var c in t.Conds) c.Owner = t; })
                .EqualityComparison((s, t) => s.Id == t.Id);
        }
    }

    public class XEyePolicyVM : MiroLin.Tech.BL.XEye.XEyePolicy, IViewModel<MiroLin.Tech.BL.XEye.XEyePolicy>
    {
        public bool Default { get; set; } = true;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public XEyePolicyVM()
        {
        }

        public MiroLin.BL.IEntity Owner { get; set; }

        public bool UseVMValidationOnModelBind { get; set; }

        /// <summary>
        /// The entity must be an XEyePolicy; otherwise the cast yields null.
        /// </summary>
        public void Initialize(MiroLin.BL.IEntity entity)
        {
            ViewModelHelper.Mapper.Map(entity as MiroLin.Tech.BL.XEye.XEyePolicy, this);
        }

        /// <summary>
        /// Owner must already hold the XEyePolicy to update. Changes are written into that
        /// instance.
        /// </summary>
        public void MapToModel()
        {
            ViewModelHelper.Mapper.Map(this, Owner as MiroLin.Tech.BL.XEye.XEyePolicy);
        }

        public bool WithExtenders { get; set; }
    }
}

/*
 * Maps between process definitions and their view models. Steps are kept out of the automatic
 * member mapping and copied in AfterMap instead. The two self-maps match items by Id when
 * collections are merged, and they leave nested collections and owners untouched.
 */
using AutoMapper;
using AutoMapper.EquivalencyExpression;
using MiroLin.BL;
using MiroLin.Tech.BL.XEye;
using MiroLin.Web.Automapper;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Administration.Web.Models.XEyeProcess
{
	public class XEyeProcessDefinitionVMProfile : BaseViewModelProfile<XEyeProcessDefinition, XEyeProcessDefinitionVM>
	{
		public XEyeProcessDefinitionVMProfile()
			: base()
		{
			MapEntitytoVM.ForMember(vm => vm.Steps, opt => opt.Ignore())
				.AfterMap((e, vm) =>
				{
					// Makes sure the target set exists before the step collection is mapped into
					// it.
					vm.Steps = vm.Steps ?? new System.Collections.Generic.HashSet<XEyeProcessOneStep>();
					ViewModelHelper.Mapper.Map(e.Steps, vm.Steps);
				});

			MapVMtoEntity
		.ForMember(e => e.Steps, opt => opt.Ignore())
				.AfterMap((vm, e) =>
				{
					// Merges the view model's steps into the entity's step collection through the
					// global mapper.
					MapperExtensions.MapCmpPseudoOwned<XEyeProcessOneStep, long, XEyeProcessDefinition>(IocContainer.Get<IMapperHelper>().GlobalMapper, vm.Steps, e.Steps);
					// A new step (its Owner is not mapped) belongs to the process.
					foreach (var step in e.Steps)
						step.Owner = e;
				});

			// Self-map with Id equality, so collection mapping updates the item with the same Id
			// instead of replacing it.
			CreateMap<XEyeProcessDefinition, XEyeProcessDefinition>()
				.ForMember(e => e.Steps, opt => opt.Ignore())
				.EqualityComparison((s, t) => s.Id == t.Id);

			// Owner is ignored so that copying one step onto another keeps the target's owner.
			CreateMap<XEyeProcessOneStep, XEyeProcessOneStep>()
				.ForMember(e => e.Owner, opt => opt.Ignore())
				.EqualityComparison((s, t) => s.Id == t.Id);
		}
	}
}

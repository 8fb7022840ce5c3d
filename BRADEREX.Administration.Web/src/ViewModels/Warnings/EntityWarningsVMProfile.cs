/*
 * Maps between warnings and their view models in both directions. The Entity member is excluded
 * from each direction, so the referenced entity is never copied.
 */
using AutoMapper;
using MiroLin.BL;
using MiroLin.Tech.BL.Warnings;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Administration.Web.ViewModels.Warnings
{
	public class EntityWarningsVMProfile : BaseViewModelProfile<EntityWarning, EntityWarningsVM>
	{
		public EntityWarningsVMProfile()
			: base()
		{
			this.MapEntitytoVM.ForMember(dest => dest.Entity, conf =>
			{
				conf.Ignore();
			});


			this.MapVMtoEntity.ForMember<IEntity>(dest => dest.Entity, conf =>
			{
				conf.Ignore();
			});
		}
	}
}

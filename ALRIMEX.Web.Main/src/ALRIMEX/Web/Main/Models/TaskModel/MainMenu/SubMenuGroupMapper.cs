/*
 * Copies a SubMenuGroup with AutoMapper without its parent, action metadata or submenus, then sets
 * the action metadata through SetActionMd and gives the copy its own AdditionalValues dictionary,
 * keeping null as null.
 */
using System.Collections.Generic;
using AutoMapper;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu.XmlTypes;

namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu {
	public class SubMenuGroupMapper : Profile {
		public SubMenuGroupMapper() {
			CreateMap<SubMenuGroup, SubMenuGroup>()
				.ConstructUsing(_ => new SubMenuGroup(null, null, (string)null))
				.ForMember(t => t.ParentMenu, (o => { o.Ignore(); }))
				.ForMember(t => t.ActionMd, (o => { o.Ignore(); }))
				.ForMember(t => t.SubMenus, (o => { o.Ignore(); }))
				.AfterMap((src, dest) => dest.SetActionMd(src.ActionMd))
				.AfterMap((src, dest) => dest.AdditionalValues = src.AdditionalValues == null ? null : new Dictionary<string, string>(src.AdditionalValues));
		}
	}
}

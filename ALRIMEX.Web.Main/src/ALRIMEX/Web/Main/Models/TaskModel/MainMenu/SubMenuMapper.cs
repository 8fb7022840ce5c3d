/*
 * Defines AutoMapper self-copies: a SubMenu is copied without parent or children, with action
 * metadata set through SetActionMd and its own AdditionalValues copy, and a SubMenuBtn gets a
 * fresh RouteValueDictionary.
 */
using System.Collections.Generic;
using AutoMapper;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu.XmlTypes;

namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu {
	public class SubMenuMapper : Profile {
		public SubMenuMapper() {
			CreateMap<SubMenu, SubMenu>()
				.ConstructUsing(_ => new SubMenu(null, null, null, null, null))
				.ForMember(t => t.ParentMenu, (o => { o.Ignore(); }))
				.ForMember(t => t.ActionMd, (o => { o.Ignore(); }))
				.ForMember(t => t.SubMenus, (o => { o.Ignore(); }))
				.AfterMap((src, dest) => dest.SetActionMd(src.ActionMd))
				.AfterMap((src, dest) => dest.AdditionalValues = src.AdditionalValues == null ? null : new Dictionary<string, string>(src.AdditionalValues));


			CreateMap<SubMenuBtn, SubMenuBtn>()
				.ForMember(t => t.RouteData, (o => { o.Ignore(); }))
				.AfterMap((old, cur) => { cur.SetRouteData(new System.Web.Routing.RouteValueDictionary(old.RouteData)); });
		}
	}
}

/*
 * Copies a VirtualModuleMenu with AutoMapper, leaving CategoryMenus out so the copy's category
 * menus are not taken from the source.
 */
using AutoMapper;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu.XmlTypes;

namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu {
	public class VirtualModuleMenuMapper : Profile {
		public VirtualModuleMenuMapper() {
			CreateMap<VirtualModuleMenu, VirtualModuleMenu>()
				.ForMember(t => t.CategoryMenus, (o => { o.Ignore(); }));
		}
	}
}

using System.Collections.Generic;

namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu
{
	/// <summary> Additional menu entries </summary>
	public interface IContextMenu
	{
		/// <summary>
		/// Module menus keyed by module code.
		/// </summary>
		IDictionary<string, VirtualModuleMenu> ModuleMenus { get; }

		/// <summary> Append actions to the listed submenu, based on list path
		/// Path common format: [moduleCode] -> [categoryCode] -> [... submenu category code]
		/// </summary>
		void FillContextMenu(UserMenuRoot userMenu, SubMenu subMenuToAppend, string moduleCode, string categoryCode, params string[] path);
		/// <summary>
		/// Same as the overload above, without a user menu.
		/// </summary>
		void FillContextMenu(SubMenu subMenuToAppend, string moduleCode, string categoryCode, params string[] path);
	}
}

/*
 * Gives views the current user's menu tree, read from CacheOfTaskItems for the session resolved
 * from IocContainer, and forwards cache clearing for all users or for one user name.
 */
using System.Security.Principal;
using MiroLin.BL;
using MiroLin.Tech.BL.Users;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu;

namespace ALRIMEX.Web.Main.Models.TaskModel {
	public class MenuModel {
		public UserMenuRoot MenuRoot {
			get;
			set;
		}


		public MenuModel(IPrincipal p) {
			var us = IocContainer.Get<IUserSession>();
			MenuRoot = CacheOfTaskItems.GetUserMenu(us);
		}


		public static void ClearUserMenusCache() {
			CacheOfTaskItems.ClearUserMenusCache();
		}


		public static void ClearUserMenusCache(string userName) {
			CacheOfTaskItems.ClearUserMenusCache(userName);
		}
	}
}

using BRADEREX.Administration.Web.Controllers;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.Extenders;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Routing;

namespace BRADEREX.Administration.Web.Models.SecurityPolicyModels
{
    using User = global::MiroLin.Tech.BL.Users.User;
    using UserRole = global::MiroLin.Tech.BL.Users.UserRole;
	/// <summary>
	/// Модель для просмотра разрешений безопасности размещения для сборки
	/// </summary>
	public class SecurityViewerModel
	{
        /// <summary>
        /// Маршруты получения данных для дерева
        /// </summary>
        public RouteValueDictionary TreeRoutes { get; set; }

        /// <summary>
        /// Маршруты для лукапа пользователей
        /// </summary>
        public RouteValueDictionary UserLookupRoutes { get; set; }

        /// <summary>
        /// Путь до поля id для пользователей
        /// </summary>
        public string UserIdPath { get; set; }

        /// <summary>
        /// Путь до поля code для пользователей
        /// </summary>
        public string UserCodePath { get; set; }

        /// <summary>
        /// Маршруты для лукапа ролей
        /// </summary>
        public RouteValueDictionary RoleLookupRoutes { get; set; }


        /// <summary>
        /// Путь до поля id для ролей
        /// </summary>
        public string RoleIdPath { get; set; }

        /// <summary>
        /// Путь до поля code для ролей
        /// </summary>
        public string RoleCodePath { get; set; }

        /// <summary>
        /// Url экспорта в excel
        /// </summary>
        public RouteValueDictionary ExcelUrl { get; set; }

        /// <summary>
        /// Модель ли размещения разрешений для SBy
        /// </summary>
        public bool IsSByModel { get; set; }

        /// <summary>
        /// Список SBy
        /// </summary>
        public IEnumerable<(string code, string name)> SByDefs { get; set; }

        /// <summary>
		/// Конструктор
		/// </summary>
		public SecurityViewerModel(Type controllerType, bool isSByModel)
		{
			// A null controller type is rejected at once, because its name later builds both the
			// tree route and the Excel route.
			if (controllerType == null)
				throw new ArgumentNullException(nameof(controllerType));

			IsSByModel = isSByModel;

            // The tree is read from whichever controller this model was built for, with the action
            // name of the rights viewers' tree.
            TreeRoutes = new RouteValueDictionary
            {
                ["controller"] = MiroLin.Web.Extenders.TypeExtension.UnsuffixControllerName(controllerType.Name),
                ["action"] = nameof(FunctionalRightsViewerController.SecurityViewerTree),
            };

            // The user lookup always goes to the user controller, whichever controller shows the
            // viewer; takeAll asks the lookup for every row instead of a single page.
            UserLookupRoutes = new RouteValueDictionary
            {
                ["controller"] = MiroLin.Web.Extenders.TypeExtension.UnsuffixControllerName(nameof(UserController)),
                ["action"] = nameof(UserController._ListLookup),
                ["takeAll"] = true
            };
            // The field names are built from the User property expressions, so renaming Id or Code
            // there changes these paths along with it.
            UserIdPath = PropertyPathInfo.New<User>(t => t.Id).PropertyPath_AsFieldName;
            UserCodePath = PropertyPathInfo.New<User>(t => t.Code).PropertyPath_AsFieldName;

            RoleLookupRoutes = new RouteValueDictionary
            {
                ["controller"] = MiroLin.Web.Extenders.TypeExtension.UnsuffixControllerName(nameof(UserRoleController)),
                ["action"] = nameof(UserRoleController._ListLookup),
                ["takeAll"] = true
            };
            RoleIdPath = PropertyPathInfo.New<UserRole>(t => t.Id).PropertyPath_AsFieldName;
            RoleCodePath = PropertyPathInfo.New<UserRole>(t => t.Code).PropertyPath_AsFieldName;

            // Export uses the same controller as the tree, so a controller that hosts the viewer
            // must also provide the Excel action.
            ExcelUrl = new RouteValueDictionary
            {
                ["controller"] = MiroLin.Web.Extenders.TypeExtension.UnsuffixControllerName(controllerType.Name),
                ["action"] = nameof(FunctionalRightsViewerController.Excel),
            };

            // The query is deferred, so GetDefs runs each time SByDefs is enumerated rather than
            // once here; every definition becomes a pair of its code and its name.
            SByDefs = SecurityManagerEx.GetDefs().Select(t => (t.Item1, t.Item2.Name));
        }
    }
}

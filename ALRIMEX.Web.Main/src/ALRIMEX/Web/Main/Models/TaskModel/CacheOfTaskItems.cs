/*
 * Collects, once for the whole application, the controller actions that appear in the menu, and
 * derives per-user data from that list. The shared list is built by reflecting over the registered
 * controller handlers and is indexed by lower-cased area, controller and action. Each session's
 * allowed actions are found by running every action's CheckSecurity against a security context
 * built from the session's granted rights. That list is then kept in MVC session storage under
 * "TASKS_ALLOWED". Menus are cached per user code in a static cache, and the Clear methods drop
 * entries so that the next call rebuilds them.
 */
using System.Collections.Generic;
using System.Web;
using Castle.MicroKernel;
using FluentSecurity;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.WindsorTools;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Extensions;
using ALRIMEX.Web.Main.Localization;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu;
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;

namespace ALRIMEX.Web.Main.Models.TaskModel
{
    public static class CacheOfTaskItems
    {
        /// <summary>
        /// The shared, ordered action list stays null until InitOrGetNotSecureTasks first runs. It
        /// is assigned after the route index, so once it is non-null the index is already set.
        /// </summary>
        private static IList<ControllerActionMd> _tasksCache;
        /// <summary>
        /// Keys are stored lower-cased and lookups lower-case their inputs, so ("Admin", "Users",
        /// "Index") is found under ("admin", "users", "index").
        /// </summary>
        private static IDictionary<(string area, string controller, string action), ControllerActionMd> _tasksByRouteCache;

        /// <summary>
        /// Wraps the allowed-action list that InitOrGetUserTasks stores in session storage under
        /// "TASKS_ALLOWED".
        /// </summary>
        [Serializable]
        private class TasksContainerForCache
        {
            public List<ControllerActionMd> ActionsMd { get; set; } = new List<ControllerActionMd>();
        }

        /// <summary>
        /// A null session throws here, and a session without a user code throws ArgumentException
        /// from InitOrGetUserMenu.
        /// </summary>
        public static UserMenuRoot GetUserMenu(IUserSession userSession)
        {
            if (userSession == null)
                throw new ArgumentNullException(nameof(userSession));
            return InitOrGetUserMenu(userSession);
        }

        /// <summary>
        /// This is an iterator, so the session list is not read until enumeration starts. It keeps
        /// only items whose runtime type is TActionMd, so asking for EntityControllerActionMd
        /// yields only the entity actions.
        /// </summary>
        public static IEnumerable<TActionMd> GetUserTasksAllowed<TActionMd>(IUserSession userSession) where TActionMd : ControllerActionMd
        {
            foreach (var item in InitOrGetUserTasks(userSession))
            {
                if (item is TActionMd actMd)
                    yield return actMd;
            }
        }

        /// <summary>
        /// Drops both per-user caches for the session's current user while holding the session
        /// storage lock that InitOrGetUserTasks also takes. When there is no user code, only the
        /// session entry is removed.
        /// </summary>
        public static void ClearUserTasks()
        {
            var mvcStorage = IocContainer.Get<IMvcSessionStorage>();
            lock (mvcStorage.SyncRoot)
            {
                var userCode = IocContainer.Get<IUserSession>()?.CurrentUser?.Entity?.Code;
                if (!string.IsNullOrEmpty(userCode))
                {
                    // Only this user's menu is dropped, and the menus of other users stay cached.
                    _userMenuCache.TryRemove(userCode, out var val);
                }
                mvcStorage.Remove("TASKS_ALLOWED");
            }
        }

        /// <summary>
        /// The name must match the user code that InitOrGetUserMenu uses as the cache key, or
        /// nothing is removed.
        /// </summary>
        public static void ClearUserMenusCache(string userName)
        {
            _userMenuCache.TryRemove(userName, out var val);
        }

        /// <summary>
        /// Clears every user's menu, but leaves the allowed-action lists that are stored in each
        /// session untouched.
        /// </summary>
        public static void ClearUserMenusCache()
        {
            _userMenuCache.Clear();
        }

        private static readonly object _tasksLock = new object();
        /// <summary>
        /// Keyed by user code and static, so one entry serves every session and request of that
        /// user.
        /// </summary>
        private static readonly SimpleCache<string, UserMenuRoot> _userMenuCache = new SimpleCache<string, UserMenuRoot>(nameof(CacheOfTaskItems) + "#" + nameof(_userMenuCache), true);

        /// <summary>
        /// Lets the security checks run without an HTTP request. It always reports an authenticated
        /// user, takes its roles from the session's granted right IDs, and gets a new Id on each
        /// construction.
        /// </summary>
        private class FakeSecurityContext : ISecurityContext
        {
            private readonly IUserSession _userSess;

            public FakeSecurityContext(IUserSession userSess)
            {
                _userSess = userSess;
                Id = Guid.NewGuid();
                // Reads the current security configuration, so security must be configured before
                // any context is built.
                Runtime = SecurityConfiguration.Current.Runtime;
            }

            public Guid Id { get; }
            public object Data { get => null; }
            public ISecurityRuntime Runtime { get; }

            public bool CurrentUserIsAuthenticated()
            {
                // Authentication is assumed, so only the granted rights decide whether an action
                // passes.
                return true;
            }

            public IEnumerable<object> CurrentUserRoles()
            {
                return _userSess.GrantedRightIDsAsObj();
            }
        }

        public static IList<ControllerActionMd> GetNotSecureTasks()
        {
            return InitOrGetNotSecureTasks();
        }

        /// <summary>
        /// All three route parts are required. The lookup ignores case, and the method returns null
        /// when no action matches.
        /// </summary>
        public static ControllerActionMd GetNotSecureTask(string area, string controller, string action)
        {
            if (area == null)
                throw new ArgumentNullException(nameof(area));
            if (controller == null)
                throw new ArgumentNullException(nameof(controller));
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            // The route index is filled as a side effect of building the shared list.
            if (_tasksByRouteCache == null)
                InitOrGetNotSecureTasks();

            if (!_tasksByRouteCache.TryGetValue((area.ToLowerInvariant(), controller.ToLowerInvariant(), action.ToLowerInvariant()), out var task))
            {
                return null;
            }
            return task;
        }

        /// <summary>
        /// Area and controller come from the controller's registered component name, not its type
        /// name. The result is null when the route is unknown or the action is not a TActionMd.
        /// </summary>
        public static TActionMd GetNotSecureTask<TActionMd>(Type controllerType, string action = "index") where TActionMd : ControllerActionMd
        {
            var com = ControllerTools.GetCachedControllerHandlerInfo(controllerType);
            var info = new UrlPathInfo(com.ComponentName, true);
            return GetNotSecureTask(info.Area, info.Controller, action) as TActionMd;
        }

        public static TActionMd GetNotSecureTaskByEntity<TActionMd>(Type entityType, string action = "index") where TActionMd : ControllerActionMd
        {
            if (entityType == null)
                throw new ArgumentNullException(nameof(entityType));

            var area = ControllerTools.GetEntityAreaName(entityType);
            // The entity type's name becomes the controller name with any trailing "Controller"
            // removed, so "OrderController" gives "Order" and "Order" stays "Order".
            var controller = MiroLin.Tools.StringExtentions.TrimEnd(entityType.Name, "Controller");
            return GetNotSecureTask(area, controller, action) as TActionMd;
        }

        private static UserMenuRoot InitOrGetUserMenu(IUserSession userSession)
        {
            var uc = userSession.CurrentUser?.Entity?.Code;
            if (string.IsNullOrEmpty(uc))
            {
                throw new ArgumentException("User session has no user!", nameof(userSession));
            }
            // Check and add are not under a common lock, so two first calls can both build a menu;
            // TryAdd keeps one and the caller still gets the menu it built. The menu's entries are kept in the session that
            // built it: a session of the user that holds none builds them too (another session of his built the cached menu).
            if (!_userMenuCache.TryGetValue(uc, out var menu) || CacheOfMenuItems.GetUserMenuEntriesByModule() == null)
            {
                var builder = new UserMenuBuilder(uc);
                var fsc = new FakeSecurityContext(userSession);
                var umr = builder.GetMenuCopyForUser(fsc);
                _userMenuCache.TryAdd(uc, umr);
                return umr;
            }
            return menu;
        }

        /// <summary>
        /// Check, build and store all happen under the session storage lock, so concurrent requests
        /// of one session compute the list only once.
        /// </summary>
        private static IList<ControllerActionMd> InitOrGetUserTasks(IUserSession userSession)
        {
            var mvcStorage = IocContainer.Get<IMvcSessionStorage>();
            MvcSessionManager.WriteDbg("GetTasksAllowed");
            lock (mvcStorage.SyncRoot)
            {
                if ((TasksContainerForCache)mvcStorage["TASKS_ALLOWED"] == null)
                {
                    var plt = new List<ControllerActionMd>(128);
                    var tbs = GetNotSecureTasks();
                    var fsc = new FakeSecurityContext(userSession);
                    foreach (var a in tbs)
                    {
                        // Kept actions stay in the shared list's order, which is sorted by
                        // category EntityOrder.
                        if (a.CheckSecurity(fsc, null))
                        {
                            plt.Add(a);
                        }
                    }

                    // Outside an HTTP request nothing is stored, so every such call filters the
                    // shared list again.
                    if (HttpContext.Current == null)
                    {
                        return plt;
                    }

                    MvcSessionManager.WriteDbg($"GetTasksAllowed Set Count={plt.Count}");
                    mvcStorage["TASKS_ALLOWED"] = new TasksContainerForCache() { ActionsMd = plt };
                    return plt;
                }

                // Every call in the session returns the same stored list instance, so changing it
                // changes the cached data.
                return ((TasksContainerForCache)mvcStorage["TASKS_ALLOWED"]).ActionsMd;
            }
        }

        /// <summary>
        /// Получить все задачи, которые не проверяют безопасность, а потому одинаковы для всех.
        /// </summary>
        private static IList<ControllerActionMd> InitOrGetNotSecureTasks()
        {
            // The unlocked check is a fast path, and the second check inside the lock ensures the
            // list is built only once.
            if (_tasksCache != null)
                return _tasksCache;

            lock (_tasksLock)
            {
                if (_tasksCache == null)
                {
                    var list = InternalGetNotSecureTasks();
                    var byRoute = new Dictionary<(string area, string controller, string action), ControllerActionMd>();

                    foreach (var task in list)
                    {
                        // Dictionary.Add throws on a repeated lower-cased route, for example two
                        // menu methods with the same name. Both caches then stay null and the next
                        // call tries again.
                        byRoute.Add((task.AreaName.ToLowerInvariant(), task.ControllerName.ToLowerInvariant(), task.ActionName.ToLowerInvariant()), task);
                    }

                    _tasksByRouteCache = byRoute;
                    _tasksCache = list;
                }
            }
            return _tasksCache;
        }

        private static IList<ControllerActionMd> InternalGetNotSecureTasks()
        {
            var handlrs = IocContainerExt.GetControllerHandlers();
            var plt = new List<ControllerActionMd>();
            foreach (var handler in handlrs)
            {
                var conType = handler.ComponentModel.Implementation.UnderlyingSystemType;
                var itc = ControllersMetadata.GetTaskCategory(conType);
                // This compares the exact type, so a subclass of HiddenCategory is not skipped.
                if (itc.GetType() == typeof(HiddenCategory))
                    continue;
                if (conType.IsSubclassOfRawGeneric(typeof(BaseReadOnlyWithExtentionsController<,,,,>)) ||
                    conType.IsSubclassOfRawGeneric(typeof(BaseEditController<,,,,,>)) ||
                    conType.IsSubclassOfRawGeneric(typeof(CustomTaskController)))
                {

                    // Takes public instance methods, inherited ones included. It skips property
                    // accessors and methods marked NonAction or HttpPost, and requires
                    // MenuEntryAttribute.
                    foreach (var method
                        in conType.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                            .Where(m => !m.IsSpecialName
                                          && !m.IsDefined(typeof(NonActionAttribute), inherit: true)
                                          && !m.IsDefined(typeof(HttpPostAttribute), inherit: true)
                                          && m.IsDefined(typeof(MenuEntryAttribute))))
                    {
                        plt.Add(MapActionFromMethod(handler, conType, method));
                    }
                }
            }
            // OrderBy is stable, so actions with equal EntityOrder keep their discovery order.
            return plt.OrderBy(m => m.TaskControl.Category.EntityOrder).ToList();
        }

        /// <summary>
        /// Controllers derived from BaseFilterController get the entity variant, which also carries
        /// the entity type, its id type and the filter parameters type. All other controllers get
        /// the plain metadata.
        /// </summary>
        private static ControllerActionMd MapActionFromMethod(IHandler handler, Type controllerType, MethodInfo method)
        {
            var menuAttr = method.GetCustomAttribute<MenuEntryAttribute>();
            var routeInfo = new UrlPathInfo(handler.ComponentModel.Name, true);
            var area = routeInfo.Area;
            var controllerName = routeInfo.Controller;
            var catAttr = ControllersMetadata.GetTaskControl(controllerType);
            var parameters = method.GetParameters();

            // The caption for each language is the action's own caption, falling back to the
            // controller caption when the action has none.
            var locs = UserCultureLocalizationHelper.GetResInAllLangs((CultureInfo c) =>
                LocalizationHelper.GetActionCaption(method, c) ??
                WebLocalizationHelper.GetControllerCaptionForCult(controllerType, c));

            if (controllerType.IsSubclassOfRawGeneric(typeof(BaseFilterController<,,,,>)))
            {
                var entityType = controllerType.GetControllerBusinessEntityType();

                var entt = new EntityControllerActionMd(
                    area,
                    controllerName,
                    method.Name,
                    menuAttr.IsVisibleByDefault,
                    menuAttr.HasFilters,
                    controllerType,
                    catAttr,
                    entityType,
                    MappingConvention.GetIdType(entityType),
                    controllerType.GetControllerFilterParametersType(),
                    new MenuEntryLocalization(locs));
                return entt.SetParameters(parameters);
            }

            return new ControllerActionMd(area, controllerName, method.Name, menuAttr.IsVisibleByDefault, menuAttr.HasFilters, controllerType, catAttr, new MenuEntryLocalization(locs))
                .SetParameters(parameters);
        }
    }
}

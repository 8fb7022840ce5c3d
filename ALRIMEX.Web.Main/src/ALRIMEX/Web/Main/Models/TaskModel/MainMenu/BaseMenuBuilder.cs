/*
 * Builds the main menu tree in MenuRoot. It starts from the merged XML definitions held by
 * FileMenu, then adds registered web areas and controller actions unless the file configuration
 * turns those steps off. Modules missing from the license's allowed list are skipped while
 * CheckLicense returns true. Hidden entries recorded while reading the files suppress matching
 * automatic entries later. Each entry with a handler is registered in CacheOfMenuItems, which is
 * sealed at the end, and any failure while building replaces the whole tree with a single error
 * menu.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using MiroLin.BL;
using MiroLin.BL.Logging;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Licenses;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu.XmlTypes;
using ALRIMEX.Web.Main.UI;
using FastEnumUtility;
using AutoMapper;

namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu
{
    public class BaseMenuBuilder : IBaseMenuBuilder
    {
        private readonly IMapperHelper _mapper;
        /// <summary>
        /// Module codes allowed by the license; each fill step compares them against lowercased
        /// module codes and skips any code not found here while CheckLicense returns true.
        /// </summary>
        private readonly IEnumerable<string> _allowedModules;
        /// <summary>
        /// Per lowercased module code, the codes of entries marked hidden in the menu files;
        /// TryGetHiddenSubMenu fills it and FillDefaultControllerMenuMembers reads it to drop
        /// automatic entries whose controller name or category code matches.
        /// </summary>
        private readonly IDictionary<string, ISet<string>> _hiddenTasks;

        public MenuRoot MenuRoot { get; } = new MenuRoot();

        /// <summary>
        /// Resolves its services from the container and builds the menu at once, so a new instance
        /// holds either the full menu or the error menu.
        /// </summary>
        public BaseMenuBuilder()
        {
            _mapper = IocContainer.Get<IMapperHelper>();
            var license = IocContainer.Get<SXALicense>();
            _allowedModules = license.AllowedModules;

            _hiddenTasks = new Dictionary<string, ISet<string>>();

            try
            {
                Init();
            }
            catch (Exception exc)
            {
                // Any exception from Init, including NotImplementedException or BLException raised
                // for bad menu data, is logged, and SetupErrorMenu's Clear then discards the
                // partly built tree.
                LogTools.GetLogger(typeof(BaseMenuBuilder)).Error("Failed to build main menu.", exc);
                SetupErrorMenu();
            }
        }

        /// <summary>
        /// Order matters: file entries go first because FillMenuEntriesFromFile throws when a
        /// module already exists. The file step also fills _hiddenTasks and creates the modules
        /// that FillDefaultControllerMenuMembers requires before it can add actions to them.
        /// </summary>
        protected void Init()
        {
            if (!FileMenu.IsLoadedSuccesfully)
            {
                SetupErrorMenu();
            }
            else
            {
                FillMenuEntriesFromFile();
                if (!FileMenu.MenuConfig.IsAutoFillPrevented(AutoFillFlags.Areas))
                {
                    FillDefaultAreas();
                }
                if (!FileMenu.MenuConfig.IsAutoFillPrevented(AutoFillFlags.Actions))
                {
                    FillDefaultControllerMenuMembers();
                }
            }

            // Sealing runs after every fill step, so all actions and filters are registered first;
            // it also runs after the error menu when the files failed to load.
            CacheOfMenuItems.Seal();
        }

        /// <summary>
        /// Gate for license filtering in both fill steps; an override returning false lets every
        /// module and area through.
        /// </summary>
        protected virtual bool CheckLicense()
        {
            return true;
        }

        /// <summary>
        /// Rewrites in place each filter value equal, ignoring case, to %current_module_entities%
        /// into a comma-joined list of the entity keys licensed for the module of the filter's menu
        /// entry. For example, keys A and B give "A,B". An empty or unmapped module code sets the
        /// value to empty, and a mapped key without module info leaves it unchanged. It works on
        /// filters registered by OnCategoryOrActionAdded, so it has effect only after the menu is
        /// built.
        /// </summary>
        public void ReplaceFiltersMacrosValue()
        {
            foreach (var filter in CacheOfMenuItems.MenuFilters)
            {
                var moduleCode = filter.Value.Parent.GetModuleCode();
                foreach (var f in filter.Value.Filters)
                {
                    if (string.Equals(f.FilterPropertyValue, "%current_module_entities%", StringComparison.OrdinalIgnoreCase))
                    {
                        if (!String.IsNullOrEmpty(moduleCode) && SXALicense.Module2LicenseModuleMap.TryGetValue(moduleCode, out var modLicenseKey))
                        {
                            if (!String.IsNullOrEmpty(modLicenseKey) && ClassesByIdRegistry.LicenseModuleInfo.TryGetValue(modLicenseKey.ToLowerInvariant(), out var licenseModuleInfo))
                            {
                                f.FilterPropertyValue = String.Join(",", licenseModuleInfo.Entities.Select(t => t.Key));
                            }
                        }
                        else
                        {
                            f.FilterPropertyValue = "";
                        }
                    }
                }
            }
        }

        public void Clear()
        {
            MenuRoot.Clear();
        }

        /// <summary>
        /// Replaces the whole tree with one module, stored under "error" with client code "errorm",
        /// holding a single Error log entry bound to the administration log index action.
        /// </summary>
        private void SetupErrorMenu()
        {
            Clear();
            var virtualMenu = new VirtualModuleMenu(MenuRoot, "errorm", new MenuEntryLocalization("Error"));
            var errLogAction = CacheOfTaskItems.GetNotSecureTask("administration", "log", "index");
            virtualMenu.CategoryMenus.Add("errorlog", new SubMenu(virtualMenu, "errorlog", new MenuEntryLocalization("Error log"), errLogAction)
            {
                UrlParameters = new UrlConfig(new { menu = "errorm" })
            });

            MenuRoot.ModuleMenus.Add("error", virtualMenu);
        }

        /// <summary>
        /// Adds a module menu for each registered web repository's area, mapped to its module code,
        /// unless the license excludes it. A module already created from the files keeps its
        /// localization and receives the area's GUI names only if it had none. Several areas
        /// mapping to one module produce one module menu.
        /// </summary>
        private void FillDefaultAreas()
        {
            var registeredWebRepositories = IocContainer.GetAll<IWebRepository>();
            foreach (var webRepository in registeredWebRepositories)
            {
                var moduleByArea = GetModuleByArea(webRepository.AreaName.ToLowerInvariant());
                var areaNotRelatedToLicensedModules = CheckLicense() && !_allowedModules.Contains(moduleByArea);
                if (areaNotRelatedToLicensedModules)
                {
                    continue;
                }

                var menuEntryLocalization = new MenuEntryLocalization(webRepository.GuiAreaNames);
                if (!MenuRoot.ModuleMenus.TryGetValue(moduleByArea, out var moduleMenu))
                {
                    var virtualMenu = new VirtualModuleMenu(MenuRoot, moduleByArea, menuEntryLocalization);
                    MenuRoot.ModuleMenus.Add(moduleByArea, virtualMenu);
                    OnModuleAdded(virtualMenu);
                }
                else if (moduleMenu.Localization == null)
                {
                    moduleMenu.Localization = menuEntryLocalization;
                }
            }
        }

        /// <summary>
        /// Adds each menu-visible task as a default entry under its module's category, creating the
        /// category on first use. A task is skipped when the earlier steps did not create its
        /// module, for example because it is unlicensed, or when the module's hidden set from the
        /// files names its controller or category.
        /// </summary>
        private void FillDefaultControllerMenuMembers()
        {
            var tasks = CacheOfTaskItems.GetNotSecureTasks();
            foreach (var task in tasks)
            {
                var entityActionMd = task as EntityControllerActionMd;
                var actionMd = task as ControllerActionMd;
                var mainTask = entityActionMd ?? actionMd;
                // Only the two controller action metadata types are handled; any other task type
                // stops the build, and the constructor then shows the error menu.
                if (mainTask == null)
                {
                    throw new NotImplementedException();
                }
                if (!mainTask.IsVisibleInMenu)
                {
                    continue;
                }

                var areaName = GetModuleByArea(mainTask.AreaName.ToLowerInvariant());

                if (!MenuRoot.ModuleMenus.TryGetValue(areaName, out var virtualModule))
                {
                    continue;
                }
                // Lowercased so the key matches categories created from the files, whose codes are
                // lowercased too.
                var category = mainTask.TaskControl.Category.CategoryCode.ToLowerInvariant();
                if (_hiddenTasks.ContainsKey(virtualModule.ClientModuleCode) &&
                        (_hiddenTasks[virtualModule.ClientModuleCode].Contains(mainTask.ControllerName) ||
                        _hiddenTasks[virtualModule.ClientModuleCode].Contains(category)))
                {
                    continue;
                }

                var menuEntryLocalization = MenuEntryLocalization.GetLocalizationForTaskCategory(mainTask.TaskControl.Category);
                if (!virtualModule.CategoryMenus.TryGetValue(category, out var categoryMenu))
                {
                    categoryMenu = new SubMenu(virtualModule, category, menuEntryLocalization);
                    virtualModule.CategoryMenus.Add(category, categoryMenu);
                    OnCategoryOrActionAdded(categoryMenu, areaName);
                }
                else if (categoryMenu.Localization == null)
                {
                    // This fills the localization of an existing category only when it has none,
                    // so one taken from a file is kept.
                    categoryMenu.Localization = menuEntryLocalization;
                }

                // Automatic entries are marked default, are not shown automatically, and take
                // their order from the category's EntityOrder; the menu URL parameter is the area
                // name followed by "m".
                var indexSubMenu = new SubMenu(categoryMenu, mainTask.Code.ToLowerInvariant(), mainTask.Localization,
                    mainTask, null, mainTask.TaskControl.Category.EntityOrder)
                {
                    UrlParameters = new UrlConfig(new { menu = mainTask.AreaName + "m" }),
                    IsDefault = true,
                    AutoShow = false
                };

                // Keeps SubMenus sorted by Order: the new entry goes before the first entry with a
                // greater Order, after any equal ones. E.g. orders 1, 3, 5 and a new order 4: the
                // first greater is 5 at index 2, giving 1, 3, 4, 5; a new order 6 finds none (-1)
                // and is appended.
                var indexOfLastIndexSubMenu = categoryMenu.SubMenus.IndexOf(categoryMenu.SubMenus.FirstOrDefault(s => s.Order > indexSubMenu.Order));
                if (indexOfLastIndexSubMenu != -1)
                {
                    categoryMenu.SubMenus.Insert(indexOfLastIndexSubMenu, indexSubMenu);
                }
                else
                {
                    categoryMenu.SubMenus.Add(indexSubMenu);
                }
                OnCategoryOrActionAdded(indexSubMenu, areaName);
            }
        }

        /// <summary>
        /// Turns each licensed module from FileMenu into a module menu in ascending Order, its
        /// first-level entries into categories and deeper entries into nested submenus. A module's
        /// localization comes from a localization function when one is found, otherwise from
        /// AutoMapper's mapping of the file localization.
        /// </summary>
        private void FillMenuEntriesFromFile()
        {
            foreach (var module in FileMenu.MenuRoot.Modules.OrderBy(m => m.Order))
            {
                var moduleCode = module.Code.ToLowerInvariant();

                var areaNotRelatedToLicensedModules = CheckLicense() && !_allowedModules.Contains(moduleCode);
                if (areaNotRelatedToLicensedModules)
                {
                    continue;
                }

                VirtualModuleMenu menu;
                if (!MenuRoot.ModuleMenus.TryGetValue(moduleCode, out menu))
                {
                    MenuEntryLocalization localization;
                    if (module.MenuLocalization != null && MenuEntryLocalization.TryGetMenuEntryLocalizationFunc(module.MenuLocalization, out var localFunc))
                    {
                        localization = localFunc;
                    }
                    else
                    {
                        localization = _mapper.GlobalMapper.Map<MenuEntryLocalization>(module.MenuLocalization);
                    }

                    menu = new VirtualModuleMenu(MenuRoot, moduleCode, localization);
                    MenuRoot.ModuleMenus.Add(menu.ClientModuleCode, menu);
                    OnModuleAdded(menu);
                }
                else
                {
                    // FileMenu merges modules by code ignoring case, so each lowercase code
                    // arrives once; this branch is reached only when MenuRoot already held the
                    // module, such as when Init runs again without Clear.
                    throw new NotImplementedException("Unexpected usage FillMenuEntriesFromFile()");
                }

                foreach (var subXmlMenu in module.SubMenus.OrderBy(m => m.Order))
                {
                    var catCode = subXmlMenu.Code.ToLowerInvariant();
                    if (!menu.CategoryMenus.TryGetValue(catCode, out var catMenu))
                    {
                        // A hidden category is recorded in _hiddenTasks and skipped together with
                        // all its children.
                        if (TryGetHiddenSubMenu(subXmlMenu, moduleCode))
                            continue;
                        var routeDict = new RouteValueDictionary();
                        var menuAction = GetActionMetadataFromFile(subXmlMenu, routeDict, moduleCode);
                        // For categories, the default category localization for this code and
                        // module is tried before the action's own localization.
                        var catMenuLoc = GetMenuLocalization(catCode, moduleCode, subXmlMenu.MenuLocalization, null, menuAction as ControllerActionMd,  true);
                        // File categories are shown automatically, and their URL carries the route
                        // values collected for their action.
                        catMenu = new SubMenu(menu, catCode, catMenuLoc, menuAction, subXmlMenu.AdditionalValues)
                        {
                            AutoShow = true,
                            UrlParameters = new UrlConfig(routeDict)
                        };
                        menu.CategoryMenus.Add(catMenu.Code, catMenu);
                        OnCategoryOrActionAdded(catMenu, module.Code);
                    }
                    else
                    {
                        // Reached when one module lists a category code twice, ignoring case; a
                        // non-empty existing localization is kept, otherwise the later entry's
                        // file localization and fallbacks apply.
                        catMenu.Localization = GetMenuLocalization(catMenu.Code, moduleCode, subXmlMenu.MenuLocalization, catMenu.Localization, catMenu.ActionMd as ControllerActionMd, false);
                    }

                    AddMenuEntryRecursive(catMenu, subXmlMenu.SubMenus, module.Code);
                }
            }
        }

        /// <summary>
        /// Adds file entries below existingMenu depth-first in ascending Order, marking each as
        /// default. Hidden entries are skipped together with their children, and a null or empty
        /// list ends the recursion.
        /// </summary>
        private void AddMenuEntryRecursive(SubMenu existingMenu, IReadOnlyCollection<XmlSubMenu> toAdd, string currentModule)
        {
            if (toAdd.IsNullOrEmpty())
            {
                return;
            }

            foreach (var xmlMenu in toAdd.OrderBy(a => a.Order))
            {
                if (TryGetHiddenSubMenu(xmlMenu, currentModule))
                    continue;

                var subMenu = MapXmlMenuToSubMenu(xmlMenu, existingMenu, currentModule);
                subMenu.IsDefault = true;
                existingMenu.SubMenus.Add(subMenu);
                OnCategoryOrActionAdded(subMenu, currentModule);

                AddMenuEntryRecursive(subMenu, xmlMenu.SubMenus, currentModule);
            }
        }

        /// <summary>
        /// Returns true for an entry flagged hidden after adding its code to the lowercased
        /// module's hidden set, creating the set on first use; the HashSet keeps a repeated code
        /// once.
        /// </summary>
        private bool TryGetHiddenSubMenu(XmlSubMenu menu, string moduleName)
        {
            if (!menu.Hidden)
            {
                return false;
            }

            moduleName = moduleName.ToLowerInvariant();
            if (!_hiddenTasks.ContainsKey(moduleName))
            {
                _hiddenTasks.Add(moduleName, new HashSet<string>());
            }

            _hiddenTasks[moduleName].Add(menu.Code);
            return true;
        }

        /// <summary>
        /// Builds one submenu from a file entry: it resolves the action and route values, picks a
        /// localization without the category fallback, and attaches a filter when the entry has a
        /// filter expression.
        /// </summary>
        private SubMenu MapXmlMenuToSubMenu(XmlSubMenu xmlMenu, SubMenu existingMenu, string currentModule)
        {
            var routeDict = new RouteValueDictionary();

            var code = xmlMenu.Code;
            if (code.IsNullOrEmpty())
            {
                throw new BLException($"Menu code is null in module {currentModule}.");
            }

            var menuAction = GetActionMetadataFromFile(xmlMenu, routeDict, currentModule);
            var localization = GetMenuLocalization(code, currentModule, xmlMenu.MenuLocalization, null, menuAction as ControllerActionMd, false);

            TagBuilder tb = null;
            string jsHandler = null;
            var a = menuAction as ControllerActionMd;
            if (a != null)
            {
                // RouterController's RouteBlank action, which external links with a blank target
                // resolve to, gets a hyperlink icon before the name and a client handler that
                // opens the entry in a new tab.
                var isRouteBlank = a.ControllerType.Name == nameof(ALRIMEX.Web.Main.Controllers.RouterController)
                    && a.ActionName == "RouteBlank".ToLowerInvariant();
                if (isRouteBlank)
                {
                    tb = new TagBuilder("span");
                    tb.AddCssClass("k-icon k-i-hyperlink-open");
                }
                jsHandler = isRouteBlank ? "braderex.moduleData['braderex.mainMenu'].instance.onOpenActionInNewTab(event)" : null;
            }

            var menu = new SubMenu(existingMenu, code, localization, menuAction,
                xmlMenu.AdditionalValues, xmlMenu.Order)
            {
                AutoShow = xmlMenu.AutoShow,
                UrlParameters = new UrlConfig(routeDict),
                JsHandler = jsHandler,
                NamePrefixTag = tb,
            };
            if (xmlMenu.MenuFilter?.Expression == null)
            {
                return menu;
            }

            // The flattened filter is stored under the entry's code, and OnCategoryOrActionAdded
            // later registers it in CacheOfMenuItems.
            var entityFilterList = new ReadOnlyCollection<EntityFilterParameter>(MapFiltersFromFile(xmlMenu.MenuFilter.Expression));
            menu.SetFilter(code, entityFilterList);
            return menu;
        }

        private IList<EntityFilterParameter> MapFiltersFromFile(Expression exp)
        {
            var list = new List<EntityFilterParameter>();
            ScanFilterRecursive(exp, list, false, 0);

            return list;
        }

        /// <summary>
        /// Flattens the expression tree depth-first, left part before right. A literal directly
        /// under an Or is marked as in an Or group, with OrGroupNumber equal to the number of Or
        /// nodes above it; an And passes isOr as false but keeps the count. E.g. (A or B) and C
        /// gives A and B in group 1 and C in group 0, while A or (B and C) gives A in group 1 and B
        /// and C in no group. Other expression types add nothing.
        /// </summary>
        private void ScanFilterRecursive(Expression currentExpression, List<EntityFilterParameter> filters, bool isOr, int orDepth)
        {
            switch (currentExpression)
            {
                case LiteralExpression literal:
                    filters.Add(new EntityFilterParameter
                    {
                        PropertyPath = literal.PropertyPath,
                        Operator = FastEnum.Parse<FilterOperator>(literal.Operator),
                        FilterPropertyValue = literal.Value,
                        IsNot = false,
                        IsInOrGroup = isOr,
                        OrGroupNumber = isOr ? orDepth : 0
                    });
                    break;
                case AndExpression andExpression:
                    ScanFilterRecursive(andExpression.LeftPart, filters, false, orDepth);
                    ScanFilterRecursive(andExpression.RightPart, filters, false, orDepth);
                    break;
                case OrExpression orExpression:
                    ScanFilterRecursive(orExpression.LeftPart, filters, true, orDepth + 1);
                    ScanFilterRecursive(orExpression.RightPart, filters, true, orDepth + 1);
                    break;
            }
        }

        /// <summary>
        /// Resolves the action a file entry points to and fills routeDict with its route values; an
        /// entry with no action, or of another kind, returns null and leaves routeDict empty.
        /// </summary>
        private static BasicActionMetaData GetActionMetadataFromFile(XmlSubMenu xmlMenu, RouteValueDictionary routeDict, string moduleCode)
        {
            BasicActionMetaData menuAction = null;

            if (xmlMenu.Action is ActionLink actionLink)
            {
                // "module" is set first, so a link parameter with that key cannot replace it, and
                // a later duplicate parameter key is ignored too.
                routeDict["module"] = moduleCode;
                menuAction = CacheOfTaskItems.GetNotSecureTask(actionLink.Area, actionLink.Controller, actionLink.Action);
                foreach (var parameter in actionLink.Params)
                {
                    if (!routeDict.ContainsKey(parameter.Key))
                    {
                        routeDict.Add(parameter.Key, parameter.Value);
                    }
                }
            }
            else if (xmlMenu.Action is ExternalLink externalLink)
            {
                // The URL is registered under its key, and the entry routes through the router
                // controller with only that key in the URL; a malformed URL makes new Uri throw
                // UriFormatException, which ends the build.
                routeDict["urlKey"] = externalLink.Key;
                ExternalLinksHelper.AddLink(externalLink.Key, new Uri(externalLink.Url));
                var actionName = externalLink.Target == XmlTypes.UrlTarget.Blank
                    ? "RouteBlank"
                    : "Route";
                menuAction = CacheOfTaskItems.GetNotSecureTask(string.Empty, "RouterController".ToLowerInvariant().TrimEnd("controller"), actionName);
            }
            else if (xmlMenu.Action is DTSWidgetLink dtsWidget)
            {
                routeDict["name"] = dtsWidget.Name;
                menuAction = CacheOfTaskItems.GetNotSecureTask(string.Empty, "DTSWidgetsController".ToLowerInvariant().TrimEnd("controller"), "Embed");
            }

            return menuAction;
        }

        private static void OnModuleAdded(VirtualModuleMenu added)
        {
        }

        /// <summary>
        /// Entries without a handler get no menuId and are not registered. The others get menuId
        /// set to their code and are registered per module, and filtered ones also get a MenuFilter
        /// keyed by code, which ReplaceFiltersMacrosValue later rewrites.
        /// </summary>
        private static void OnCategoryOrActionAdded(SubMenu added, string moduleCode)
        {
            if (!added.HasHandler())
            {
                return;
            }

            added.UrlParameters.AddRoute("menuId", added.Code);

            CacheOfMenuItems.AddAction(moduleCode, added.Code, added);
            if (added.Filters != null)
            {
                CacheOfMenuItems.AddFilter(added.Code, new MenuFilter(added, added.Filters));
            }
        }

        /// <summary>
        /// An empty area name maps to the home module "homem"; any other name is looked up in the
        /// license's area-to-module map.
        /// </summary>
        private static string GetModuleByArea(string areaName)
        {
            return !string.IsNullOrEmpty(areaName) ? SXALicense.Area2ModuleMap[areaName] : "homem";
        }

        /// <summary>
        /// Picks a localization in priority order: an existing one with values, then the file's
        /// locales mapped by AutoMapper, then a localization function named by the file, then the
        /// default for this category and module (categories only), then the action's own
        /// localization. Returns null when none applies.
        /// </summary>
        private MenuEntryLocalization GetMenuLocalization(string menuCode, string moduleCode, MenuLocalization fileLocalization,
            MenuEntryLocalization existingLocalization, ControllerActionMd actionMd, bool forCategory)
        {
            MenuEntryLocalization localization = null;
            if (existingLocalization != null && !existingLocalization.LocalizedValues.IsNullOrEmpty())
            {
                localization = existingLocalization;
            }
            else if (fileLocalization != null && !fileLocalization.Locales.IsNullOrEmpty())
            {
                localization = _mapper.GlobalMapper.Map<MenuEntryLocalization>(fileLocalization);
            }
            else if (fileLocalization != null && MenuEntryLocalization.TryGetMenuEntryLocalizationFunc(fileLocalization, out var localFunc))
            {
                localization = localFunc;
            }
            else if (actionMd != null | forCategory)
            {
                if (forCategory)
                {
                    localization = MenuEntryLocalization.GetLocalizationForTaskCategory(menuCode, moduleCode);
                }

                if (actionMd != null && localization == null)
                {
                    localization = actionMd.Localization;
                }
            }

            return localization;
        }
    }

    /// <summary>
    /// Pairs a menu entry with its flattened filter parameters; Parent supplies the module code
    /// when ReplaceFiltersMacrosValue rewrites placeholder values.
    /// </summary>
    public class MenuFilter
    {
        public SubMenu Parent { get; }

        public IReadOnlyCollection<EntityFilterParameter> Filters { get; }

        public MenuFilter(SubMenu parent, IReadOnlyCollection<EntityFilterParameter> filters)
        {
            Parent = parent;
            Filters = filters;
        }
    }
}

/*
 * Holds two kinds of menu data. The first is an application-wide registry of filters and
 * sub-menus, filled through the internal Add methods and frozen by Seal. The second is a
 * per-session dictionary of menu entries by module, kept in MVC session storage under
 * "MENU_ENTRIES_BY_MODULE" and read and written under the storage's SyncRoot. Every sub-menu is
 * indexed twice, once in a flat map by action code and once under its module, and codes must be
 * unique across all modules.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.WindsorTools;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Extensions;

namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu
{
    public static class CacheOfMenuItems
    {
        private static readonly object _syncRoot = new object();
        //не секьюр
        private static readonly Dictionary<string, MenuFilter> _filters = new Dictionary<string, MenuFilter>();
        /// <summary>
        /// Maps a module to its action codes, holding the same SubMenu objects as the flat map.
        /// </summary>
        private static readonly Dictionary<string, IDictionary<string, SubMenu>> _menuActionsByModule = new Dictionary<string, IDictionary<string, SubMenu>>();
        private static readonly Dictionary<string, SubMenu> _menuActions = new Dictionary<string, SubMenu>();
        /// <summary>
        /// Each property exposes the live dictionary as a read-only view, and in the code shown
        /// writes to it are possible only before Seal.
        /// </summary>
        public static IReadOnlyDictionary<string, MenuFilter> MenuFilters { get { return _filters; } }
        //всё конфигурится при старте, потом секьюрноть меняется (плавает)
        public static IReadOnlyDictionary<string, IDictionary<string, SubMenu>> MenuActionsByModuleNotSecure { get { return _menuActionsByModule; } }
        public static IReadOnlyDictionary<string, SubMenu> MenuActionsNotSecure { get { return _menuActions; } }

        /// <summary>
        /// Only Seal sets this, and nothing resets it.
        /// </summary>
        public static bool IsSealed { get; private set; }

        /// <summary>
        /// A null actionCode makes the dictionary lookup throw ArgumentNullException, while an
        /// unknown code returns null.
        /// </summary>
        public static SubMenu GetActionNotSecure(string module, string actionCode)
        {
            if (module == null || !_menuActionsByModule.TryGetValue(module, out var plt)) // no module in the route: the caller looks the action up in all modules
                return null;
            plt.TryGetValue(actionCode, out var res);
            return res;
        }

        /// <summary>
        /// Searches the flat map across all modules, and a null actionCode throws
        /// ArgumentNullException.
        /// </summary>
        public static SubMenu GetActionNotSecure(string actionCode)
        {
            if (!_menuActions.TryGetValue(actionCode, out var res))
                return null;
            return res;
        }

        /// <summary>
        /// Throws InvalidOperationException after Seal, and ArgumentException for a key that was
        /// already added.
        /// </summary>
        internal static void AddFilter(string key, MenuFilter filter)
        {
            if (IsSealed) throw new InvalidOperationException();
            if (_filters.ContainsKey(key))
                throw new ArgumentException("Filter with key \"" + key + "\" already added.");
            _filters.Add(key, filter);
        }

        internal static void AddAction(string module, string key, SubMenu subMenu)
        {
            if (IsSealed) throw new InvalidOperationException();
            // The module dictionary is created before the duplicate check, so a rejected key can
            // still leave a new, empty module behind.
            if (!_menuActionsByModule.ContainsKey(module))
            {
                _menuActionsByModule.Add(module, new Dictionary<string, SubMenu>());
            }
            // Uniqueness is checked across modules, so registering "orders" in module A and then
            // again in module B throws BLException.
            if (_menuActions.ContainsKey(key))
                throw new BLException("Multiple menus with code \"" + key + "\" found.");
            // Keys reach a module dictionary only through this method, after the flat check has
            // passed, so the module add cannot meet a duplicate.
            _menuActions.Add(key, subMenu);
            _menuActionsByModule[module].Add(key, subMenu);
        }

        internal static void Seal()
        {
            IsSealed = true;
        }

        /// <summary>
        /// Returns the session's dictionary cast from storage, and InitOrGetUserMenu treats a null
        /// result as "no entries yet".
        /// </summary>
        public static IDictionary<string, Dictionary<string, ModuleAction>> GetUserMenuEntriesByModule()
        {
            var entriesByModule = IocContainer.Get<IMvcSessionStorage>();
            lock (entriesByModule.SyncRoot)
            {
                return (IDictionary<string, Dictionary<string, ModuleAction>>)entriesByModule["MENU_ENTRIES_BY_MODULE"];
            }
        }

        /// <summary>
        /// Searches the modules in dictionary enumeration order and returns the first entry found,
        /// or null if no module holds the code.
        /// </summary>
        public static ModuleAction GetUserMenuEntry(string actionCode)
        {
            if (actionCode == null)
                throw new ArgumentNullException(nameof(actionCode));
            var entriesByModule = IocContainer.Get<IMvcSessionStorage>();
            lock (entriesByModule.SyncRoot)
            {
                foreach (var module in ((IDictionary<string, Dictionary<string, ModuleAction>>)entriesByModule["MENU_ENTRIES_BY_MODULE"]).Values)
                {
                    if (module.TryGetValue(actionCode, out var res))
                        return res;
                }
            }
            return null;
        }

        /// <summary>
        /// Both arguments are required, and the result is null when either the module or the code
        /// is missing.
        /// </summary>
        public static ModuleAction GetUserMenuEntry(string module, string actionCode)
        {
            if (module == null)
                throw new ArgumentNullException(nameof(module));
            if (actionCode == null)
                throw new ArgumentNullException(nameof(actionCode));
            var entriesByModule = IocContainer.Get<IMvcSessionStorage>();
            lock (entriesByModule.SyncRoot)
            {
                var byModule = (IDictionary<string, Dictionary<string, ModuleAction>>)entriesByModule["MENU_ENTRIES_BY_MODULE"];
                if (byModule.TryGetValue(module, out var res2))
                {
                    if (res2.TryGetValue(actionCode, out var res))
                        return res;
                }

            }
            return null;
        }

        /// <summary>
        /// Replaces the session's whole dictionary, and later readers in that session see the new
        /// one.
        /// </summary>
        internal static void SetUserMenuActionsByModule(IDictionary<string, Dictionary<string, ModuleAction>> menuEntriesByModule)
        {
            var entriesByModule = IocContainer.Get<IMvcSessionStorage>();
            lock (entriesByModule.SyncRoot)
            {
                entriesByModule["MENU_ENTRIES_BY_MODULE"] = menuEntriesByModule;
            }
        }
    }
}

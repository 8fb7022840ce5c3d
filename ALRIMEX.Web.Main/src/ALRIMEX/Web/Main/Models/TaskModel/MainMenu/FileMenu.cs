/*
 * Holds in static state the menu definitions read from XML files in a MenuXmls/Custom folder
 * beside the executing assembly, merged into one XmlMenuRoot, together with the menu
 * configuration. LoadMenu must run before BaseMenuBuilder reads MenuRoot, MenuConfig and
 * IsLoadedSuccesfully. Until then, the static constructor's Clear leaves an empty root, a default
 * configuration and a false flag, which makes the builder show its error menu.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Xml.Serialization;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu.XmlTypes;
using ALRIMEX.Web.Main.UI;

namespace ALRIMEX.Web.Main.Models.TaskModel.MainMenu
{
    public static class FileMenu
    {
        /// <summary>
        /// Ends with a separator so that path + fileName below forms a full file path.
        /// </summary>
        private static readonly string _relativePath = Path.Combine("MenuXmls", "Custom") + Path.DirectorySeparatorChar;
        private const string _menuConfigFileName = "_MenuConfiguration";

        static FileMenu()
        {
            Clear();
        }

        public static XmlMenuRoot MenuRoot { get; private set; }

        public static MenuConfig MenuConfig { get; private set; }

        public static bool IsLoadedSuccesfully { get; private set; }

        public static void Clear()
        {
            MenuRoot = new XmlMenuRoot();
            MenuConfig = new MenuConfig();
            IsLoadedSuccesfully = false;
        }

        /// <summary>
        /// A missing folder, or one with no .xml files, counts as a successful load of nothing. A
        /// file that fails to open or deserialize throws before the flag is set, so after a Clear
        /// the flag stays false.
        /// </summary>
        public static void LoadMenu()
        {
            // CodeBase is a URI; LocalPath turns it into a file-system path.
            var assembly = Assembly.GetExecutingAssembly().CodeBase;
            var location = Path.GetDirectoryName(new Uri(assembly).LocalPath);

            var path = Path.Combine(location, _relativePath);
            if (!Directory.Exists(path))
            {
                IsLoadedSuccesfully = true; // there are no menu files
                return;
            }

            var dir = new DirectoryInfo(path);
            var files = dir.GetFiles("*.xml");
            if (files.Length == 0)
            {
                IsLoadedSuccesfully = true; // there are no menu files
                return;
            }

            var fileNames = files.Select(f => f.Name);
            foreach (var fileName in fileNames)
            {
                // Only _MenuConfiguration.xml, matched ignoring case, is read as configuration;
                // every other .xml file is read as a menu root.
                var isMenuConfigFile = string.Equals(fileName, _menuConfigFileName + ".xml", StringComparison.OrdinalIgnoreCase);

                var deserializer =
                    new XmlSerializer(isMenuConfigFile ? typeof(MenuConfig) : typeof(XmlMenuRoot));

                object loadedType;
                using (var filestream = File.Open(path + fileName, FileMode.Open, FileAccess.Read))
                {
                    loadedType = deserializer.Deserialize(filestream);
                }

                if (loadedType == null)
                {
                    throw new InvalidOperationException($"Deserialized type is null for file {fileName}.");
                }

                if (isMenuConfigFile)
                {
                    HandleMenuConfigFile(loadedType as MenuConfig);
                }
                else
                {
                    HandleModuleFile(loadedType as XmlMenuRoot);
                }
            }

            IsLoadedSuccesfully = true;
        }

        private static void HandleMenuConfigFile(MenuConfig menuConfig)
        {
            MenuConfig = menuConfig ?? new MenuConfig();
        }

        /// <summary>
        /// Merges modules by code ignoring case: a new code is added as loaded, while a known code
        /// merges only its submenus, so the first-loaded module's other properties win.
        /// </summary>
        private static void HandleModuleFile(XmlMenuRoot loadedRoot)
        {
            foreach (var loadedModule in loadedRoot.Modules)
            {
                if (MenuRoot.Modules == null)
                {
                    MenuRoot.Modules = new List<XmlSubMenu>();
                }

                var existingModule = MenuRoot.Modules.Find(t => string.Equals(t.Code, loadedModule.Code, StringComparison.OrdinalIgnoreCase));
                if (existingModule == null)
                {
                    MenuRoot.Modules.Add(loadedModule);
                }
                else
                {
                    AddRecursive(existingModule, loadedModule.SubMenus);
                }
            }
        }

        /// <summary>
        /// Merges toAdd into current's children by code ignoring case, recursively; an unmatched
        /// entry is appended with its whole subtree.
        /// </summary>
        private static void AddRecursive(XmlSubMenu current, IReadOnlyCollection<XmlSubMenu> toAdd)
        {
            if (toAdd.IsNullOrEmpty())
            {
                return;
            }

            foreach (var fileMenu in toAdd)
            {
                var existingMenu = current.SubMenus.Find(t => string.Equals(t.Code, fileMenu.Code, StringComparison.OrdinalIgnoreCase));
                if (existingMenu == null)
                {
                    current.SubMenus.Add(fileMenu);
                }
                else
                {
                    AddRecursive(existingMenu, fileMenu.SubMenus);
                }
            }
        }
    }
}

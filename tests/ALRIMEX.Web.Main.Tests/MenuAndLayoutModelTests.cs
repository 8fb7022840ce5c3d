using System.Collections.Generic;
using System.Linq;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace ALRIMEX.Web.Main.Tests
{
    /// <summary>The context menu's entries and a layout's conditional formats, as the models keep them.</summary>
    [TestClass]
    public class MenuAndLayoutModelTests
    {
        /// <summary>Entries filled into a context menu are the ones its menu root renders and clears.</summary>
        [TestMethod]
        public void ContextMenu_ItsEntriesAreTheMenuRootsEntries()
        {
            var menu = new ContextMenuRoot();
            menu.ModuleMenus.Add("cashm", new VirtualModuleMenu(menu, "cashm", new MenuEntryLocalization("Cash")));
            MenuRoot root = menu;

            Assert.AreEqual(1, root.ModuleMenus.Count);
            root.Clear();
            Assert.AreEqual(0, menu.ModuleMenus.Count);
        }
    }
}

/*
 * Checks how SettingModel keeps a requested definition level against the levels a setting allows,
 * using a fake setting.
 */
using System;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.Tech.BL.Settings;
using MiroLin.Web.Models;

namespace MiroLin.Web.Tests
{
    [TestClass]
    public class SettingModelTests
    {
        /// <summary>
        /// Fake setting: only DefinitionLevels varies, and every other member returns a constant.
        /// </summary>
        private sealed class Setting : IAppSetting
        {
            public Guid SettingId => Guid.Empty;
            public SettingDefLevel DefinitionLevels { get; set; }
            public bool IsInternal => false;
            public string Name => "S";
            public string NodePath => "";
            public int GuiOrder => 0;
            public string Description => "";
            public AppSettingType AppSettingType => AppSettingType.Default;
        }

        /// <summary>A redefinition level is offered only where the setting may be defined on it.</summary>
        [TestMethod]
        public void LevelIsKeptOnlyWhereTheSettingAllowsIt()
        {
            var setting = new Setting { DefinitionLevels = SettingDefLevel.Global | SettingDefLevel.Department };
            // Department is among the allowed flags Global and Department, so it is kept; Employee
            // is not, so the model falls back to None.
            Assert.AreEqual(SettingDefLevel.Department, new SettingModel(setting, false, SettingDefLevel.Department).SettingDefLevel);
            Assert.AreEqual(SettingDefLevel.None, new SettingModel(setting, false, SettingDefLevel.Employee).SettingDefLevel);
        }
    }
}

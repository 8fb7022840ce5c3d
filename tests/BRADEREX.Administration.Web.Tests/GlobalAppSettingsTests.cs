using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Web.Mvc;
using BRADEREX.Administration.Web.Controllers;
using Kendo.Mvc.UI.Fluent;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.Binders;
using MiroLin.Web.Models;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>The global settings page (GlobalAppSettings/Index) lists a tenant-level setting's field on the public profile, and
        /// the page's post of that field, bound as the action's binder binds it, saves the value the setting then reads.</summary>
        [TestMethod]
        public void GlobalAppSettings_PostedTenantSetting_IsSaved()
        {
            var value = "I" + DateTime.Now.Ticks;
            // The encoder the site's Web.config gives: outside a web server System.Web would look it up in a web configuration
            // of its own on the first encoding (the tree's), and the test's settings would be lost (as CashGridTests).
            System.Web.Util.HttpEncoder.Current = new System.Web.Util.HttpEncoder();
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var profiles = IocContainer.Get<IUserProfileRepository>();
                if (profiles.GetPublicProfile() == null)
                    profiles.Update(new UserProfile { Code = "PUBLIC", Type = UserProfileType.Public });
                var publicId = profiles.GetPublicProfile().Id;
                var field = "settings[" + AppSettingConstant.DirectionGuids[DirecitonEnum.Income] + "][" + publicId + "]";
                var page = (MiroLin.Web.Controllers.Tools.IxnedorViewResultFasade)((GlobalAppSettingsController)CreateController("Administration", "GlobalAppSettings", "Index")).Index((long?)null);
                StringAssert.Contains(new TreeViewBuilder(null).Items(((SettingsModel)page.Model).AddItems).ToHtmlString(), "name=\"" + field + "\"");

                var form = new NameValueCollection { { field, value }, { "settings[" + AppSettingConstant.ProductLogoSettingGUID + "][" + publicId + "]", "" } };
                var controller = (GlobalAppSettingsController)CreateController("Administration", "GlobalAppSettings", "Index", form);
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                var settings = new NestedDictionaryBinder().BindModel(controller.ControllerContext, new ModelBindingContext
                    { ModelName = "settings", ModelState = controller.ModelState, ValueProvider = new ValueProviderCollection { new FormValueProvider(controller.ControllerContext) } });
                controller.Index((SettingWithFileModel)settings);
            }
            using (IocContainer.BeginScope())
            {
                var income = IocContainer.Get<DefaultDirectionIncomeSettings>();
                Assert.AreEqual(value, income.GetValueFor(IocContainer.Get<IUserProfileRepository>().GetPublicProfile()));
                income.SetValueFor(income.DefaultValue, SettingDefLevel.Tenant); // the symbol the other tests' pages show
            }
        }
    }
}

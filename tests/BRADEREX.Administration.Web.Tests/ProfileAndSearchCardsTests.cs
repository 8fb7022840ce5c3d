using System;
using System.Collections.Specialized;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.Administration.Web.Controllers;
using BRADEREX.Administration.Web.Models.UserProfile;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        private static long SaveProfile(UserProfileType type)
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                return IocContainer.Get<IRepository<UserProfile, long>>().Update(new UserProfile { Code = "P" + DateTime.Now.Ticks.ToString().Substring(8), Type = type }).Id;
        }

        private static UserProfile StoredProfile(long id)
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                return IocContainer.Get<IRepository<UserProfile, long>>().Get(id);
        }

        /// <summary>A group profile's edit card posted back as drawn (its kind a disabled select, not posted) is bound with the profile's kind
        /// (the controller maps the bound card onto the stored profile).</summary>
        [TestMethod]
        public void UserProfileCard_PostedUnchanged_KeepsItsKind()
        {
            var id = SaveProfile(UserProfileType.Group);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = CreateController("Administration", "UserProfile", "Edit", new NameValueCollection { { "id", id.ToString() },
                    { "Entity.Id", id.ToString() }, { "Entity.Ver", "0" }, { "Entity.Code", StoredProfile(id).Code }, { "Entity.Description", "Group" } });
                Assert.AreEqual(UserProfileType.Group, BindCard<UserProfileVM, long>(controller).Entity.Type);
            }
        }

        /// <summary>A group profile's clone card, drawn and posted as drawn with a new code (its kind a disabled select, not posted), stores
        /// the clone as a group profile (it was stored personal: the card drew no hidden input with the select's value).</summary>
        [TestMethod]
        public void UserProfileCloneCard_PostedAsDrawn_StoresAGroupProfile()
        {
            RegisterSessionStorage(); // the save clears the user's menus in his session
            var id = SaveProfile(UserProfileType.Group);
            var code = "CL" + DateTime.Now.Ticks.ToString().Substring(8);
            var form = new NameValueCollection { { "id", id.ToString() } };
            var metadata = ModelMetadataProviders.Current;
            ModelMetadataProviders.Current = new MiroLin.Web.ViewModelConfiguration.Metadata.EntityModelMetadataProvider(); // the site's (Global.asax): the card as its configurator draws it
            try
            {
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    var controller = (UserProfileController)CreateController("Administration", "UserProfile", "Clone");
                    typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the test's App.config kept once System.Web starts
                    System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Administration/UserProfile/Clone", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));
                    var routes = new System.Web.Routing.RouteCollection();
                    ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(routes);
                    controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, routes);
                    ViewEngines.Engines.Clear(); // the site's views, its editor templates precompiled or in Views/Shared
                    ViewEngines.Engines.Add(new ALRIMEX.Web.Tests.SiteViews());
                    ViewEngines.Engines.Add(new RazorGenerator.Mvc.CompositePrecompiledMvcEngine(new RazorGenerator.Mvc.PrecompiledViewAssembly(typeof(ALRIMEX.Web.Main.Startup).Assembly)) { ViewLocationCache = DefaultViewLocationCache.Null });
                    IocContainer.Get<MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.IHtmlHelperContainer>().HtmlHelper = null; // a card drawn before on this thread left its helper (one a request on the site)
                    FluentSecurity.SecurityConfigurator.Configure(c => c.Advanced.IgnoreMissingConfiguration()); // the card's links (its modules' list): every action allowed, as in CashGridTests
                    var drawn = new System.IO.StringWriter();
                    controller.HttpContext.Response.Output = drawn;
                    try { controller.Clone(id).ExecuteResult(controller.ControllerContext); }
                    finally
                    {
                        System.Web.HttpContext.Current = null;
                        typeof(FluentSecurity.SecurityConfiguration).GetField("_current", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null); // unconfigured again, as the other tests find it
                    }
                    foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(drawn.ToString(), "name=\"(Entity\\.[^\"]*)\" type=\"(?:hidden|text|number)\" value=\"([^\"]*)\""))
                        form[m.Groups[1].Value] = m.Groups[2].Value;
                }
                form["Entity.Code"] = code;
                PostCard<UserProfileVM, long, UserProfileController>("UserProfile", form, (c, e) => c.Clone(id, e));
            }
            finally { ModelMetadataProviders.Current = metadata; }

            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.AreEqual(UserProfileType.Group, IocContainer.Get<IRepository<UserProfile, long>>().Queryable.Single(p => p.Code == code).Type);
        }

        /// <summary>The profile card's check, handed the stored profile as the card's edit and delete hand it: the public profile is not
        /// modifiable, a personal profile's delete is refused (its user's pages read it).</summary>
        [TestMethod]
        public void UserProfileCard_RefusesThePublicProfilesEditAndAPersonalProfilesDelete()
        {
            var personal = SaveProfile(UserProfileType.Personal);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var profiles = IocContainer.Get<IRepository<UserProfile, long>>();
                var publicProfile = profiles.Queryable.FirstOrDefault(p => p.Code == "Public") ?? profiles.Update(new UserProfile { Code = "Public", Type = UserProfileType.Group });
                var controller = CreateController("Administration", "UserProfile", "DeleteSingle");
                int? Availability(long id, string action) => (int?)typeof(UserProfileController).GetMethod("GetActionsAvailability", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(controller, new object[] { profiles.GetWithExtenders(id, EagerLoadingMode.FirstLevelRelations), null, action });
                Assert.AreEqual(8, Availability(publicProfile.Id, "Edit"));
                Assert.AreEqual(16, Availability(personal, "DeleteSingle"));
            }
        }

        /// <summary>A layout the profile editor no longer lists, the profile saved, is handed to the public profile (it was kept on the
        /// user's profile, only no longer his default).</summary>
        [TestMethod]
        public void UserProfileCard_LayoutRemovedInTheEditor_MovesToThePublicProfile()
        {
            long id, layoutId, publicId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var profiles = IocContainer.Get<IUserProfileRepository>();
                publicId = (profiles.GetPublicProfile() ?? profiles.Update(new UserProfile { Code = "PUBLIC", Type = UserProfileType.Public })).Id;
                var profile = new UserProfile { Code = "P" + DateTime.Now.Ticks.ToString().Substring(8), Type = UserProfileType.Personal };
                var layout = new EntityViewParameters { Code = "L" + profile.Code, Profile = profile, IsDefault = true };
                profile.Layouts.Add(layout); // as the profile's layouts are added (UserProfileMappingProfile)
                id = profiles.Update(profile).Id;
                layoutId = IocContainer.Get<IEntityProjectionSettingsRepository<EntityViewParameters>>().Update(layout).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var vm = new UserProfileVM();
                IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
                {
                    var profile = IocContainer.Get<IRepository<UserProfile, long>>().Get(id);
                    vm.Initialize(profile);
                    vm.Layouts = new System.Collections.Generic.HashSet<EntityViewParameters>();
                    vm.Owner = profile;
                    vm.MapToModel();
                });
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.AreEqual(publicId, IocContainer.Get<IEntityProjectionSettingsRepository<EntityViewParameters>>().Get(layoutId).Profile.Id);
        }

        /// <summary>The search configuration's card, opened from its list and posted back as drawn (its read-only IsActive not posted), keeps it active.</summary>
        [TestMethod]
        public void SearchConfigurationCard_PostedAsDrawn_StaysActive()
        {
            string url;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var configs = IocContainer.Get<ISearchConfigurationRepository>();
                configs.SynchronizeDefaultConfigsWithDB();
                var config = configs.GetAll().First();
                config.IsActive = true;
                configs.Update(config);
                url = ((RedirectResult)((SearchConfigurationController)CreateController("Administration", "SearchConfiguration", "Index")).Index(null, null)).Url;
            }
            var id = url.Split('?')[0].Split('/').Last();
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var config = IocContainer.Get<ISearchConfigurationRepository>().GetAll().First();
                var controller = (SearchConfigurationController)CreateController("Administration", "SearchConfiguration", "EditSearchConfig", new NameValueCollection { { "id", id },
                    { "Entity.Id", config.Id.ToString() }, { "Entity.Code", config.Code }, { "Entity.Description", config.Description } });
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                IocContainer.Get<ISessionHelper>().Evict(config);
                controller.EditSearchConfig(BindCard<SearchConfiguration, int>(controller));
            }
            using (IocContainer.BeginScope())
                Assert.IsTrue(IocContainer.Get<ISearchConfigurationRepository>().GetAll().First().IsActive);
        }

        /// <summary>A second attachment type with the name of another is refused with the program's message (the cards with attachments
        /// know the types by their name).</summary>
        [TestMethod]
        public void AttachmentType_WithTheNameOfAnother_IsRefused()
        {
            var name = "AT" + DateTime.Now.Ticks.ToString().Substring(8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var types = IocContainer.Get<IRepository<MiroLin.Tech.BL.Attachments.AttachmentType, short>>();
                types.Update(new MiroLin.Tech.BL.Attachments.AttachmentType { Name = name, Extension = "pdf" });
                var refused = Assert.ThrowsException<ValidationException>(() => types.Update(new MiroLin.Tech.BL.Attachments.AttachmentType { Name = name, Extension = "txt" }));
                StringAssert.Contains(refused.Message, "Name");
            }
        }
    }
}

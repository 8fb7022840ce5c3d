/*
 * These tests drive the banks' configuration and list actions in-process, the way a browser
 * request would. A test first saves banks whose codes carry a per-run tag. It then reads the
 * page's model through ConfigurationPage and posts a layout or filter as JSON through
 * SaveConfiguration, which returns the stored id. Finally it reads grid rows from _List through
 * Rows, passing that id. Saving and reading run inside a container scope with functional-right
 * checks switched off. The first test reads in a second scope after clearing the NHibernate
 * session, so the rows come from what was actually stored.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Controllers;
using Kendo.Mvc;
using Kendo.Mvc.UI;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using Newtonsoft.Json.Linq;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    /// <summary>The banks' configuration page (Common area): a layout and a filter saved through its actions are stored and shape the grid's rows.</summary>
    public partial class GridTests
    {
        /// <summary>The banks' controller on the area's route (which names its controllers' namespace, as the site's area routes do).</summary>
        private static BankController BankPage(string action)
        {
            var controller = (BankController)CreateController("Common", "Bank", action);
            controller.ControllerContext.RouteData.DataTokens["Namespaces"] = new[] { typeof(BankController).Namespace };
            return controller;
        }

        /// <summary>The page as its action gives it; the partials its actions render for their dialogs are empty (no web server renders views here).</summary>
        private static FilterGridTaskModel ConfigurationPage()
        {
            // The view engine collection is global, and OnRequest fills it with the site's
            // engines, so it is reset on every call; otherwise the outcome would depend on which
            // test ran before.
            ViewEngines.Engines.Clear();
            ViewEngines.Engines.Add(new EmptyPartials());
            // Both arguments are null, so the page opens with no filter and no view chosen. If the
            // action returns any other result type, the casts throw and the test fails.
            return (FilterGridTaskModel)((MiroLin.Web.Controllers.Tools.IxnedorViewResultFasade)BankPage("Configuration").Configuration(null, null)).Model;
        }

        /// <summary>
        /// The delegate picks the action method from a fresh controller routed under
        /// controllerAction. The anonymous model is serialised to a JSON string, which is the form
        /// the action takes. A stored save answers with the fixed message and the new record's id.
        /// </summary>
        private static long SaveConfiguration(Func<BankController, Func<string, ActionResult>> save, string controllerAction, object model)
        {
            var answer = (SaveConfigurationMessageModel)((JsonResult)save(BankPage(controllerAction))(JObject.FromObject(model).ToString())).Data;
            Assert.AreEqual("Parameters Saved!", answer.Message);
            return answer.Id;
        }

        /// <summary>The rows of banks coded G{tag}... in the saved filter or layout; read by a user whose UserTechInfo holds the given personal profile (as the site signs him in).</summary>
        private static JToken[] Rows(string tag, string filterId, string viewId, bool byCode = true, long? personalProfileId = null)
        {
            var controller = BankPage("_List");
            // When no profile id is passed, the current user's personal profile is left as it is.
            if (personalProfileId != null)
                ((UserTechInfo)IocContainer.Get<IUserSession>().CurrentUser.Extenders[typeof(UserTechInfo)]).PersPrfl = IocContainer.Get<IRepository<UserProfile, long>>().Get(personalProfileId.Value);
            // One page of 1000 rows, so every tagged bank arrives together; any matches beyond
            // 1000 would be cut off.
            var request = new DataSourceRequest { Page = 1, PageSize = 1000 };
            if (byCode)
                request.Filters.Add(new FilterDescriptor(new EntityViewColumnParameter(PropertyPathInfo.New<Bank>(b => b.Code)).GetColumnName(), Kendo.Mvc.FilterOperator.StartsWith, "G" + tag));
            // Only the Data array of the grid's answer is kept; the total and paging fields are
            // ignored.
            return Json(controller._List(request, filterId, viewId))["Data"].ToArray();
        }

        /// <summary>
        /// Resolves every view or partial name to itself, and Render writes nothing, so any view an
        /// action renders comes out empty.
        /// </summary>
        private class EmptyPartials : IViewEngine, IView
        {
            public ViewEngineResult FindPartialView(ControllerContext context, string name, bool useCache) => new ViewEngineResult(this, this);
            public ViewEngineResult FindView(ControllerContext context, string name, string master, bool useCache) => new ViewEngineResult(this, this);
            public void ReleaseView(ControllerContext context, IView view) { }
            public void Render(ViewContext context, System.IO.TextWriter writer) { }
        }

        /// <summary>
        /// Columns and fields are compared by their path from the root, not by their raw id, so
        /// that they can be matched against nameof(Bank.Code).
        /// </summary>
        private static string RootPath(string path) => new PropertyPathInfo(path).PropertyPathFromRoot;

        [TestMethod]
        public void Configuration_OffersTheLayoutsColumns_ALayoutSavedWithOneOfThemIsStoredAndShapesTheRows()
        {
            // Drops the first eight digits of the tick count and keeps the fast-changing rest. For
            // ticks 638400000012345678 the tag is "0012345678", so every run's codes differ.
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            SaveBanks(tag);
            long id, profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var page = ConfigurationPage();
                // Single fails the test unless the layout offers the Code column exactly once.
                var code = page.ConfigurationModel.LayoutModel.Columns.Single(c => RootPath(c.Id) == nameof(Bank.Code));
                Assert.IsNotNull(page.ConfigurationModel.FilterModel);
                profileId = _profileId; // the personal profile the page offers
                var layout = new
                {
                    ConfigurationParameters = new { Code = "V" + tag, Profile = new { Id = profileId } },
                    IsNewConfiguration = true,
                    Columns = new[] { new { code.Id } }
                };
                // The id is kept outside the scope so the second scope can read the layout back.
                id = SaveConfiguration(c => c.SaveLayoutConfiguration, "SaveLayoutConfiguration", layout);
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                ((INHibSessionHelper)IocContainer.Get<ISessionHelper>()).NhibSession.Clear(); // the next request's session reads the layout anew
                // The stored layout must hold exactly one column, and that column must be Code.
                Assert.AreEqual(nameof(Bank.Code), RootPath(IocContainer.Get<IRepository<EntityViewParameters, long>>().Get(id).Columns.Single().PropertyPath));
                // Without a view, the default layout still returns Description.
                Assert.IsTrue(Rows(tag, null, null).All(r => r["Description"] != null));
                // Read as the profile the layout was saved for, the grid shows three tagged banks,
                // each with Code and without Description.
                var rows = Rows(tag, null, id.ToString(), personalProfileId: profileId);
                Assert.AreEqual(3, rows.Length);
                Assert.IsTrue(rows.All(r => r["Code"] != null && r["Description"] == null));
                Assert.IsTrue(Rows(tag, null, id.ToString()).All(r => r["Description"] != null)); // not another user's
            }
        }

        [TestMethod]
        public void Configuration_AFilterSavedOnAFieldItOffersIsStoredAndNarrowsTheRows()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            SaveBanks(tag);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var filterModel = ConfigurationPage().ConfigurationModel.FilterModel;
                // Only value fields of the first entity tree count, and Code must appear among
                // them exactly once.
                var code = filterModel.EntityAllTree.Values.First().Single(f => f.IsValuePropertyPath && RootPath(f.Value) == nameof(Bank.Code));
                var filter = new
                {
                    ConfigurationParameters = new { Code = "F" + tag, filterModel.ConfigurationParameters.EntityPath },
                    IsNewConfiguration = true,
                    Filters = new[] { new { PropertyPath = code.Value, FilterList = new[] { new { Operator = "Contains", FilterValue = "G" + tag } } } }
                };
                var id = SaveConfiguration(c => c.SaveFilterConfiguration, "SaveFilterConfiguration", filter);

                // The code filter in Rows is off here, so the only thing narrowing the rows is the
                // saved filter's Contains "G"+tag.
                var rows = Rows(tag, id.ToString(), null, byCode: false);
                Assert.AreEqual(3, rows.Length);
                Assert.IsTrue(rows.All(r => ((string)r["Code"]).StartsWith("G" + tag, StringComparison.Ordinal)));
                // The saved filter must be among the current user's settings under the code it was
                // saved with.
                Assert.AreEqual("F" + tag, IocContainer.Get<IEntityProjectionSettingsRepository<EntityFilterParameters>>().GetSettingsForCurrentUser().Single(f => f.Id == id).Code);
            }
        }

        /// <summary>The list's drop-downs: a saved filter's entry links to the list with it and its view, a saved view's to the list with it
        /// (each linked to the unfiltered list, its own address).</summary>
        [TestMethod]
        public void BankListPage_ASavedFiltersAndAViewsEntries_LinkToTheListWithThem()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            SaveBanks(tag);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var configuration = ConfigurationPage().ConfigurationModel;
                var profileId = _profileId;
                var column = configuration.LayoutModel.Columns.Single(c => RootPath(c.Id) == nameof(Bank.Code));
                // The view is saved first because its id becomes the filter's LayoutId, with
                // DefaultView set to Specified.
                var viewId = SaveConfiguration(c => c.SaveLayoutConfiguration, "SaveLayoutConfiguration",
                    new { ConfigurationParameters = new { Code = "V" + tag, Profile = new { Id = profileId } }, IsNewConfiguration = true, Columns = new[] { new { column.Id } } });
                var code = configuration.FilterModel.EntityAllTree.Values.First().Single(f => f.IsValuePropertyPath && RootPath(f.Value) == nameof(Bank.Code));
                var filterId = SaveConfiguration(c => c.SaveFilterConfiguration, "SaveFilterConfiguration", new
                {
                    ConfigurationParameters = new { Code = "F" + tag, configuration.FilterModel.ConfigurationParameters.EntityPath, DefaultView = DefaultViewType.Specified, LayoutId = viewId },
                    IsNewConfiguration = true,
                    Filters = new[] { new { PropertyPath = code.Value, FilterList = new[] { new { Operator = "Contains", FilterValue = "G" + tag } } } }
                });
                // The request address lets the site's routes build the links that the drop-downs
                // render.
                var controller = (BankController)OnRequest(BankPage("Index"), "/common/bank");
                ((UserTechInfo)IocContainer.Get<IUserSession>().CurrentUser.Extenders[typeof(UserTechInfo)]).PersPrfl = IocContainer.Get<IRepository<UserProfile, long>>().Get(profileId);
                // Logger is a non-public instance property of the base controller, so it is set by
                // reflection. If the property is renamed, GetProperty returns null and the call
                // throws NullReferenceException.
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                var page = (FilterGridTaskModel)((MiroLin.Web.Controllers.Tools.IxnedorViewResultFasade)controller.Index(null, null)).Model;

                // The filter's entry carries both ids, and the & comes out HTML-encoded. With
                // filterId 12 and viewId 7 the markup holds ?filterId=12&amp;viewId=7">F plus the
                // tag.
                StringAssert.Contains(ALRIMEX.Web.Tests.SiteViews.Render(controller.ControllerContext, "FilterGrid/Configuration/_TaskFiltersList", new ViewDataDictionary { { "filtersList", page.FiltersList } }),
                    "?filterId=" + filterId + "&amp;viewId=" + viewId + "\">F" + tag + "</a>"); // (the test's views link without the areas' routes)
                // A view's entry is expected to carry filterId=0 together with its own viewId.
                StringAssert.Contains(ALRIMEX.Web.Tests.SiteViews.Render(controller.ControllerContext, "FilterGrid/Configuration/_TaskLayoutsList", new ViewDataDictionary { { "layoutsList", page.LayoutsList } }),
                    "?filterId=0&amp;viewId=" + viewId + "\">V" + tag + "</a>");
            }
        }
    }
}

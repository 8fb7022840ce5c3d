using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web.Mvc;
using System.Web.Routing;
using ALRIMEX.Web.Tests;
using Kendo.Mvc.UI.Fluent;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.GeneralSetup.BL;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using ALRIMEX.Web.Main.Models.TaskModel.MainMenu;
using ALRIMEX.Web.Main.Models.RecPortlets;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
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

        /// <summary>Setting a layout's conditional formats keeps the stored one that is sent again beside the new one.</summary>
        [TestMethod]
        public void ConditionConfigurations_SetAgain_KeepTheStoredOneAndTheNewOne()
        {
            var view = new EntityViewParameters();
            view.ConditionConfigurations.Add(new EntityViewConditionConfigurationParameter { Id = 5, Format = "a" });
            var helper = new ConditionConfigurationParametersHelper(typeof(EntityViewParameters), view);

            helper.SetConditionConfigurationItems(new List<ConditionConfigurationListItem>
            {
                new ConditionConfigurationListItem { Id = 5, ConditionId = int.MaxValue, Format = "a2" },
                new ConditionConfigurationListItem { ConditionId = int.MaxValue, Format = "b" }
            });

            CollectionAssert.AreEquivalent(new[] { "a2", "b" }, view.ConditionConfigurations.Select(c => c.Format).ToList());
        }

        /// <summary>The banks' grid with the given view, without calculated fields.</summary>
        private class BankGrid : BaseReadOnlyModel<Bank, int>
        {
            public BankGrid(EntityViewParameters view) : base(null, null) => TaskConfigurationView = view;
            protected override ICalcFieldsConfig GetCalcFieldsConfigFactory() => null;
        }

        /// <summary>A row format with quotes stays the text of the template's script strings around the cell (its quote ended the string).</summary>
        [TestMethod]
        public void ConditionFormat_WithQuotes_StaysInTheTemplatesScriptStrings()
        {
            var view = new EntityViewParameters();
            view.ConditionConfigurations.Add(new EntityViewConditionConfigurationParameter { ConditionIsRow = true, Format = "<b title='x'>REPLACE_BY_CONDITION</b>" });
            var template = (string)typeof(BaseReadOnlyModel<Bank, int>).GetMethod("GetConditionFormatExpressionTemplate", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new BankGrid(view), new object[] { PropertyPathInfo.New<Bank>(b => b.Code) });

            var strings = Regex.Matches(template, @"'((?:[^'\\]|\\.)*)'").Cast<Match>().Select(m => Regex.Unescape(m.Groups[1].Value)).ToArray();
            CollectionAssert.AreEqual(new[] { "<b title='x'>", "</b>" }, strings, template);
        }

        /// <summary>A row format whose cell marker ends it, or that has none, keeps its text before the cell and nothing after it (its template was not built: index out of range).</summary>
        [TestMethod]
        public void ConditionFormat_EndingWithTheCellOrWithoutIt_KeepsItsTextBeforeTheCell()
        {
            var view = new EntityViewParameters();
            view.ConditionConfigurations.Add(new EntityViewConditionConfigurationParameter { ConditionIsRow = true, Format = "Warning: REPLACE_BY_CONDITION" });
            view.ConditionConfigurations.Add(new EntityViewConditionConfigurationParameter { ConditionIsRow = true, Format = "Note: " });
            var template = (string)typeof(BaseReadOnlyModel<Bank, int>).GetMethod("GetConditionFormatExpressionTemplate", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new BankGrid(view), new object[] { PropertyPathInfo.New<Bank>(b => b.Code) });

            StringAssert.Contains(template, "'Warning: '.concat(({0}), '')");
            StringAssert.Contains(template, "'Note: '.concat(({0}), '')");
        }

        /// <summary>The model's action name is its context's action, not its area.</summary>
        [TestMethod]
        public void GridModel_ActionName_IsItsContextsAction()
        {
            var grid = new BankGrid(null);
            typeof(BaseReadOnlyModel<Bank, int>).GetProperty("MModelContext", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(grid, new BaseModelContext("", "GeneralSetup", "Bank", "Index"));

            Assert.AreEqual("Index", grid.GetActionName());
        }

        /// <summary>The plain grid's toolbar links are the controller's addresses (the Razor text was written as is, its quotes ending the attributes).</summary>
        [TestMethod]
        public void PlainGridToolbar_LinksAreTheControllersAddresses()
        {
            var grid = new BankGrid(new EntityViewParameters { Id = 7 });
            grid.SetShowMode(GridShowMode.Grid);
            var route = new RouteData();
            route.Values["controller"] = "Bank";
            route.Values["action"] = "Index";
            var routes = new RouteCollection { new Route("{controller}/{action}", new MvcRouteHandler()) };
            typeof(BaseReadOnlyModel<Bank, int>).GetProperty("UrlHelper", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(grid,
                new System.Lazy<UrlHelper>(() => new UrlHelper(new RequestContext(new TestHttpContext(new System.Uri("http://localhost/Bank")), route), routes)));
            var toolbar = new GridToolBarCommandFactory<dynamic>();

            grid.ConfigureToolbarDynamic(toolbar);

            var links = Regex.Matches(toolbar.Templates.Single(), @"(href|onclick)=('[^']*'|""[^""]*"")").Cast<Match>().Select(m => m.Groups[2].Value).ToArray();
            CollectionAssert.AreEqual(new[] { "'#'", "'/Bank/Create'", "'/Bank/BatchDelete'", "'#'",
                "\"braderex.moduleData['braderex.gridOptions'].instance.openCheckedRowsAudit('/Bank/Audit','7')\"" }, links);
        }

        public class StatsFilter : RcnStatsFilterDtoBase<System.DayOfWeek> { }

        /// <summary>A statistics row whose period date is the users' creation date (what the subclasses define).</summary>
        private class CreationDateStats : Castle.DynamicProxy.IInterceptor
        {
            public static readonly PropertyPathInfo Date = PropertyPathInfo.New<MiroLin.Tech.BL.Users.User>(u => u.CreationDateTime);
            public void Intercept(Castle.DynamicProxy.IInvocation invocation)
            {
                if (invocation.Method.IsAbstract) invocation.ReturnValue = Date; else invocation.Proceed();
            }
        }

        /// <summary>The statistics portlets' drill-down from a start date takes that day's midnight (a date-only book date) too, as their counts do.</summary>
        [TestMethod]
        public void StatsPeriodFilter_FromTheStartDate_TakesThatDaysMidnight()
        {
            var stats = (RcnStatsModelBase<StatsFilter, System.DayOfWeek>)new Castle.DynamicProxy.ProxyGenerator().CreateClassProxy(typeof(RcnStatsModelBase<StatsFilter, System.DayOfWeek>), new CreationDateStats());
            var from = new System.DateTime(2024, 5, 1).ToString(MiroLin.BL.Localization.BaseLocalizationHelper.CSharpDateFormat);
            stats.Filter = new StatsFilter { DateFrom = from };

            var url = typeof(RcnStatsModelBase<StatsFilter, System.DayOfWeek>).GetMethod("GetFilterForDate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(stats, new object[] { true });
            Assert.AreEqual(MiroLin.Web.GridConfiguration.GridFilterHelper.GenerateFilterForUrl(0, (string)CreationDateStats.Date, FilterOperator.GreaterThanOrEqual, from), url);
        }
    }
}

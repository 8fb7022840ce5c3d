using System;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using BRADEREX.GeneralSetup.BL;
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    /// <summary>The bank list's rows as its page and its print to Excel show them: each column's value.</summary>
    public partial class GridTests
    {
        /// <summary>A bank coded L{tag} in France; the country's description.</summary>
        private static string SaveBankInFrance(string code)
        {
            IocContainer.Get<IUserSession>().CurrentUser = null;
            var countries = IocContainer.Get<IRepository<Country, string>>();
            var france = countries.Queryable.FirstOrDefault(c => c.Id == "FR") ?? countries.Update(new Country { Id = "FR", Description = "France" });
            IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = code, Description = "Listed bank", Country = france });
            return france.Description;
        }

        [TestMethod]
        public void BankList_PrintToExcel_HoldsTheBanksCodesDescriptionsAndCountries()
        {
            var code = "P" + DateTime.Now.Ticks.ToString().Substring(8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var country = SaveBankInFrance(code);
                var request = new DataSourceRequest { Page = 1, PageSize = 1000 };
                request.Filters.Add(new Kendo.Mvc.FilterDescriptor(new EntityViewColumnParameter(PropertyPathInfo.New<Bank>(b => b.Code)).GetColumnName(), Kendo.Mvc.FilterOperator.IsEqualTo, code));

                var excel = (FileContentResult)Call(CreateController("Common", "Bank", "GetGridExcel"), "GetGridExcel", request, new GridFilterModel(), null, null, new ExcelSettings());

                var sheet = Text(new MemoryStream(excel.FileContents));
                StringAssert.Contains(sheet, code);
                StringAssert.Contains(sheet, "Listed bank");
                StringAssert.Contains(sheet, country);
            }
        }

        /// <summary>The bank list opened by an alert's link, filtered in its address: its grid's rows, read as the page reads them (_List with the grid's key), are the link's.</summary>
        [TestMethod]
        public void BankListPage_OpenedWithAFilter_ItsGridReadsTheFiltersRows()
        {
            var ids = SaveBanks(DateTime.Now.Ticks.ToString().Substring(8));
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                ViewEngines.Engines.Clear();
                ViewEngines.Engines.Add(new EmptyPartials());
                var controller = BankPage("Index");
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                var page = (FilterGridTaskModel)((MiroLin.Web.Controllers.Tools.IxnedorViewResultFasade)controller
                    .Index(null, null, filterValue: ids[0] + "," + ids[1], filterPropertyPath: new PropertyPathInfo(typeof(Bank), "Id"), filterOperator: "In")).Model;

                var list = BankPage("_List");
                list.Request.Params.Add("key", page.GridModel.Key); // as the grid's read address carries it
                var rows = list._List(new DataSourceRequest { Page = 1, PageSize = 10 }, null, null);

                var json = Newtonsoft.Json.Linq.JObject.Parse(rows.Content.Substring("while(1);".Length));
                CollectionAssert.AreEquivalent(new[] { ids[0], ids[1] }, json["Data"].Select(r => (int)r["Id"]).ToArray());
            }
        }

        /// <summary>The bank list's filter applied without saving it (the configuration's Apply): its grid's rows, read as the page reads them (_List
        /// with the grid's key), are the filter's (they were every bank).</summary>
        [TestMethod]
        public void BankList_AFilterAppliedWithoutSaving_ItsGridReadsTheFiltersRows()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            var ids = SaveBanks(tag);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                ViewEngines.Engines.Clear();
                ViewEngines.Engines.Add(new EmptyPartials());
                var applied = new GridFilterModel { Filters = new System.Collections.Generic.List<ConfigurationFilterItem> { new ConfigurationFilterItem(PropertyPathInfo.New<Bank>(b => b.Code), "G" + tag, FilterOperator.Contains) } };
                var grid = (BaseGridModel)((MiroLin.Web.Controllers.Tools.IxnedorPartialViewResultFasade)BankPage("ReloadGridByFilter").ReloadGridByFilter(applied, null, null)).Model;

                var list = BankPage("_List");
                list.Request.Params.Add("key", grid.Key); // as the grid's read address carries it
                var rows = list._List(new DataSourceRequest { Page = 1, PageSize = 1000 }, null, null);

                CollectionAssert.AreEquivalent(ids.Take(3).ToArray(), Json(rows)["Data"].Select(r => (int)r["Id"]).ToArray());
            }
        }

        /// <summary>Declared last: the page's action leaves the configuration the later tests read unusable (ConfigurationManager answers no TenantsConfig section).</summary>
        [TestMethod]
        public void BankListPage_ItsTableShowsTheSavedBanksValues()
        {
            var code = "L" + DateTime.Now.Ticks.ToString().Substring(8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var country = SaveBankInFrance(code);

                ViewEngines.Engines.Clear();
                ViewEngines.Engines.Add(new EmptyPartials());
                var controller = BankPage("Index");
                // the request's logger, as the controller's BeginExecute sets it
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                var page = (FilterGridTaskModel)((MiroLin.Web.Controllers.Tools.IxnedorViewResultFasade)controller
                    .Index(null, null, filterValue: code, filterPropertyPath: PropertyPathInfo.New<Bank>(b => b.Code), filterOperator: "Equal")).Model;
                // the grid of the page's _Grid view: its rows and its columns as the model binds them
                var html = new GridBuilder<dynamic>(new HtmlHelper(new ViewContext(), new ViewPage()), page.GridModel.GridData)
                    .Columns(page.GridModel.BindColumnsDynamic).ToHtmlString();

                StringAssert.Contains(html, "<td>" + code + "</td><td>Listed bank</td><td>" + country + "</td>");
            }
        }
    }
}

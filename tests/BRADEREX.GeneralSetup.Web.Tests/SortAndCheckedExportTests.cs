/*
 * Two grid tests of the general setup's web layer, run in a container scope with functional-right
 * checks switched off. The first builds its Kendo request by running the real model binder over a
 * raw query string, so the sort's field name reaches the list action in the dashed form the grid
 * sends. It then narrows the list to this run's banks and checks that they come back in descending
 * order. The second makes sure two currencies exist and checks that the Excel export by ids writes
 * a cell for each of them.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL;
using Kendo.Mvc;
using Kendo.Mvc.UI;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    public partial class GridTests
    {
        /// <summary>The list sorted as the grid asks it: "sort=&lt;its field&gt;-desc", the field named by the entity's class id (a GUID's dashes) and the column
        /// (the sort was split at its first dash: 500 "Invalid property path").</summary>
        [TestMethod]
        public void List_SortedByTheGridsFieldDescending_AnswersInThatOrder()
        {
            // The tick count's digits from the ninth on give each run its own prefix; with an
            // 18-digit count this leaves ten digits, so rows from earlier runs don't match the
            // filter.
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            SaveBanks(tag);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = BankController("_List");
                // This is the grid's column name for Bank.Code, the dashed field the sort string
                // carries.
                var code = new EntityViewColumnParameter(PropertyPathInfo.New<Bank>(b => b.Code)).GetColumnName();
                var query = new System.Collections.Specialized.NameValueCollection { { "page", "1" }, { "pageSize", "10" }, { "sort", code + "-desc" } };
                // Binding through DataSourceRequestAttribute's binder parses "sort" exactly as a
                // real request would; building the DataSourceRequest by hand would skip the
                // parsing under test.
                var request = (DataSourceRequest)new DataSourceRequestAttribute().GetBinder().BindModel(controller.ControllerContext,
                    new ModelBindingContext { ValueProvider = new NameValueCollectionValueProvider(query, CultureInfo.InvariantCulture) });
                // The filter is added after binding, so only the banks saved with this run's tag
                // are listed.
                request.Filters.Add(new FilterDescriptor(code, Kendo.Mvc.FilterOperator.StartsWith, "G" + tag));

                var json = Json(controller._List(request, null, null));

                // With a descending sort on code, C comes first, then B, then A.
                CollectionAssert.AreEqual(new[] { "G" + tag + "C", "G" + tag + "B", "G" + tag + "A" }, json["Data"].Select(r => (string)r["Code"]).ToArray());
            }
        }

        /// <summary>The list's export of its checked rows to Excel with two text ids (currencies): the sheet holds both (it held the header only).</summary>
        [TestMethod]
        public void CurrencyList_ExportOfTwoCheckedCurrencies_HoldsBothRows()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // No signed-in user is carried over from an earlier test into this scope.
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var currencies = IocContainer.Get<IRepository<Currency, string>>();
                // Only missing currencies are created, so repeated runs reuse the fixed EUR and
                // USD rows.
                foreach (var id in new[] { "EUR", "USD" })
                    if (currencies.Get(id) == null)
                        currencies.Update(new Currency { Id = id, Description = id, DecimalsNumber = 2 });

                // The ids are passed as strings, which is the key type of the Currency repository.
                var excel = (FileStreamResult)Call(CreateController("Common", "Currency", "ExportEntitiesToExcelByIds"), "ExportEntitiesToExcelByIds", new[] { "EUR", "USD" }, new ExcelSettings());

                var sheet = Text(excel.FileStream);
                // The angle brackets around each id match it as text standing alone between tags
                // in the sheet's content.
                StringAssert.Contains(sheet, ">EUR<");
                StringAssert.Contains(sheet, ">USD<");
            }
        }
    }
}

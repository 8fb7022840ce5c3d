/*
 * Exercises bank statement entries and statements through the area's controllers and the
 * container's repositories. Each test stores its fixture in one container scope with
 * functional-right checks off, drives a controller in a second scope, and reads back in a third,
 * so no step sees objects cached by the step before. A tag cut from the current tick count keeps
 * each run's rows apart and lets the assertions find them among rows left by earlier runs. The
 * list checks search the JSON that a controller's _List answers for the new row's id.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL.BankArea;
using BRADEREX.GeneralSetup.Web.Models.BankArea;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    public partial class GridTests
    {
        /// <summary>A bank statement entry's card posted, as the site's binder takes it, with its statement and a detail row: the entry is saved, and its list shows it.</summary>
        [TestMethod]
        public void BnkFileStatementEntryCard_SavesThePostedEntryWithItsDetail()
        {
            // The tag keeps the tick count's digits from the ninth on, so runs a moment apart
            // still differ; it names both the statement and the entry that is read back later.
            var tag = "SE" + DateTime.Now.Ticks.ToString().Substring(8);
            long statementId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The fixture is saved with no signed-in user, because the user that
                // CreateController signs in is never stored.
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                // Only the statement's id leaves the scope, and the posted entry refers to the
                // statement by that id.
                statementId = IocContainer.Get<IRepository<BnkFileStatement, long>>().Update(new BnkFileStatement { SourceStatementId = tag }).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = CreateController("Common", "BnkFileStatementEntry", "Create");
                // This is the namespace token that the area's route carries; it is given by hand
                // because the controller is made without the route table.
                controller.RouteData.DataTokens["Namespaces"] = new[] { "BRADEREX.GeneralSetup.Web.Controllers" };
                var form = controller.Request.Form; // the fields the card posts, its detail table's row as the table posts it
                form["Entity.PaymentInformationId"] = tag;
                // The binder that Posted sets up reads values with the invariant culture, so
                // "12.5" binds as twelve and a half whatever the machine's culture.
                form["Entity._Amount"] = "12.5";
                form["Entity._IsDebit"] = "True";
                // The statement lookup posts its chosen id under the _SSL_Id suffix, and the
                // assertion on ParentStatement below checks that it was bound.
                form["Entity.ParentStatement_SSL_Id"] = statementId.ToString();
                // IsNewRow together with Id 0 is how the detail table posts a row that was added
                // and is not yet stored.
                form["Entity.EntryDetails[0].IsNewRow"] = "true";
                form["Entity.EntryDetails[0].Id"] = "0";
                form["Entity.EntryDetails[0].EndToEndId"] = "E2E-" + tag;
                var posted = Posted<BnkFileStatementEntryVM, long>(controller);
                var result = Call(controller, "Create", posted);
                // A redirect is the sign of a saved entry; on failure the message lists each
                // model-state error with its key and exception.
                Assert.IsInstanceOfType(result, typeof(RedirectToRouteResult), string.Join("; ", controller.ModelState.SelectMany(kv => kv.Value.Errors.Select(e => kv.Key + ": " + e.ErrorMessage + e.Exception))));
            }
            using (IocContainer.BeginScope())
            {
                // Single also asserts that exactly one entry carries the tag.
                var entry = IocContainer.Get<IRepository<BnkFileStatementEntry, long>>().Queryable.Single(e => e.PaymentInformationId == tag);
                Assert.AreEqual(statementId, entry.ParentStatement.Id);
                Assert.AreEqual("E2E-" + tag, entry.EntryDetails.Single().EndToEndId);
                // _List is reached through dynamic because CreateController returns a plain
                // Controller; the comma after the id keeps id 12 from matching a row with id 123.
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck()) // and its list shows it
                    StringAssert.Contains(((dynamic)CreateController("Common", "BnkFileStatementEntry", "_List"))._List(new Kendo.Mvc.UI.DataSourceRequest { Page = 1, PageSize = 1000 }, null, null).Content,
                        "\"Id\":" + entry.Id + ",");
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null; // the list's user is not stored: later saves name no user
            }
        }

        /// <summary>The Bank Area dashboard's statements portlet (predefined filter 1, today's statements, in view 1) lists a statement made today, created at its time of day.</summary>
        [TestMethod]
        public void BnkFileStatementList_TodaysStatementsFilter_ListsAStatementMadeToday()
        {
            long id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                // The statement is created now, so its creation time falls on today, which is the
                // day predefined filter 1 selects.
                id = IocContainer.Get<IRepository<BnkFileStatement, long>>().Update(new BnkFileStatement { SourceStatementId = "TS" + DateTime.Now.Ticks.ToString().Substring(8) }).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The two string arguments pick filter "1" and view "1", as the portlet does; the
                // id is matched with its quoted key and trailing comma.
                StringAssert.Contains(((dynamic)CreateController("Common", "BnkFileStatement", "_List"))._List(new Kendo.Mvc.UI.DataSourceRequest { Page = 1, PageSize = 1000 }, "1", "1").Content,
                    "\"Id\":" + id + ",");
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
            }
        }
    }
}

/*
 * Integration tests that drive the calendar and branch calendar cards through their controllers.
 * Each test fills the controller's request form under the field names the card posts, invokes the
 * action, and then checks the result in a fresh container scope. Functional right checks are
 * suspended while records are created and actions are called. Stored records are read in a
 * separate scope after the first-level cache is evicted, so assertions see the database rows and
 * not objects still held from the call. Codes come from the clock's ticks, so repeated runs create
 * distinct records.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.Calendar;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.DateAndTime;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    public partial class GridTests
    {
        /// <summary>A calendar posted on its card with two special days (its table's new rows): they are stored with it (their owner was left null).</summary>
        [TestMethod]
        public void CalendarCard_PostedWithTwoSpecialDays_StoresThemWithIt()
        {
            // Dropping the first eight digits of the ticks keeps the fast-changing tail: for
            // example, ticks "638712345678901234" give the code "CA5678901234".
            var code = "CA" + DateTime.Now.Ticks.ToString().Substring(8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = CreateController("Common", "Calendar", "Create");
                var form = controller.Request.Form; // the card's fields and its table's rows as its script posts them
                form["Entity.Id"] = "0";
                form["Entity.Ver"] = "0";
                form["Entity.Code"] = code;
                form["Entity.Description"] = "Holidays";
                // Both rows carry Id 0 and IsNewRow true, as the card's table posts rows that were
                // added in it and never stored.
                form["Entity.SpecialDays[0].Id"] = form["Entity.SpecialDays[1].Id"] = "0";
                form["Entity.SpecialDays[0].IsNewRow"] = form["Entity.SpecialDays[1].IsNewRow"] = "true";
                // The first row is set by a weekday and the second by a fixed date, so both ways
                // of defining a special day are posted.
                form["Entity.SpecialDays[0].CalculatedDateDay"] = "1"; // Sunday
                form["Entity.SpecialDays[1].Date"] = "12/25/2024";
                form["Entity.SpecialDays[0].DayType"] = form["Entity.SpecialDays[1].DayType"] = "2";
                // A redirect is the success result. On failure the message joins every model-state
                // error with its exception, so the binding or validation cause shows in the test
                // output.
                Assert.IsInstanceOfType(Call(controller, "Create", Posted<CalendarVM, int>(controller)), typeof(RedirectToRouteResult),
                    string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage + e.Exception)));
            }
            using (IocContainer.BeginScope())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // read as stored
                // The calendar is found by its unique code, and its stored rows are counted: both
                // posted rows must be there.
                Assert.AreEqual(2, IocContainer.Get<IRepository<Calendar, int>>().Queryable.Single(c => c.Code == code).SpecialDays.Count);
            }
        }

        /// <summary>A calendar with a special day posted on its edit card without its rows (none changed): stored (the rows its card bound, the evicted stored ones,
        /// were put beside the reloaded ones: "a different object with the same identifier value").</summary>
        [TestMethod]
        public void CalendarCard_EditPostedWithoutRows_StoresItAndKeepsItsDay()
        {
            var code = "CE" + DateTime.Now.Ticks.ToString().Substring(8);
            // These are kept outside the setup scope so the edit scope can post the stored id and
            // version.
            int id, ver;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var calendar = new Calendar { Code = code, Description = "Holidays" };
                calendar.SpecialDays.Add(new SpecialDay { Description = "Christmas", Date = new DateTime(2024, 12, 25) });
                (id, ver) = (IocContainer.Get<IRepository<Calendar, int>>().Update(calendar).Id, calendar.Ver);
            }
            // The edit runs in a new scope, so it starts from the stored record and not from the
            // objects saved above.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = CreateController("Common", "Calendar", "Edit");
                var form = controller.Request.Form;
                // "id" feeds the action's own parameter and Entity.Id feeds the bound entity; both
                // must name the stored record.
                form["id"] = form["Entity.Id"] = id.ToString();
                // The version read right after the save is posted, as the edit card would carry
                // it.
                form["Entity.Ver"] = ver.ToString();
                form["Entity.Code"] = code;
                // No SpecialDays fields are posted, so the stored Christmas row must survive an
                // edit that sends no rows.
                form["Entity.Description"] = "Edited";
                Call(controller, "Edit", id, Posted<CalendarVM, int>(controller));
                // The Edit result type is not checked here; a valid model state is what shows that
                // the post was accepted.
                Assert.IsTrue(controller.ModelState.IsValid, string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage + e.Exception)));
            }
            using (IocContainer.BeginScope())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // read as stored
                var stored = IocContainer.Get<IRepository<Calendar, int>>().Get(id);
                // Single fails if the day was lost or duplicated, and the tuple checks the new
                // description and the kept day in one assertion.
                Assert.AreEqual(("Edited", "Christmas"), (stored.Description, stored.SpecialDays.Single().Description));
            }
        }

        /// <summary>A branch calendar posted with its calendar chosen (the card's lookup, Calendar_SSL_Id) is stored, and its card draws that calendar in the
        /// lookup (the card drew the field empty: Calendar was no lookup entity).</summary>
        [TestMethod]
        public void BranchCalendarCard_PostedWithItsCalendar_IsStored_AndDrawsIt()
        {
            var code = "BC" + DateTime.Now.Ticks.ToString().Substring(8);
            int calendarId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // The calendar and a bank are stored first so their ids can be posted into the
                // card's lookups.
                calendarId = IocContainer.Get<IRepository<Calendar, int>>().Update(new Calendar { Code = code, Description = "Branch days" }).Id;
                var bankId = IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = code, Description = "Branch calendar's bank" }).Id;
                var controller = CreateController("Common", "BranchCalendar", "Create");
                // The area's controller namespace is set as a route data token before the action
                // runs.
                controller.RouteData.DataTokens["Namespaces"] = new[] { "BRADEREX.GeneralSetup.Web.Controllers" };
                var form = controller.Request.Form;
                form["Entity.Id"] = "0";
                form["Entity.Ver"] = "0";
                form["Entity.Code"] = code;
                // A lookup posts the chosen record's id under its _SSL_Id field.
                form["Entity.Calendar_SSL_Id"] = calendarId.ToString();
                form["Entity.Bank_SSL_Id"] = bankId.ToString(); // one calendar a bank
                Assert.IsInstanceOfType(Call(controller, "Create", Posted<BranchCalendar, long>(controller)), typeof(RedirectToRouteResult),
                    string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage + e.Exception)));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Querying by code and calendar id also proves that the calendar link was stored
                // with the branch calendar.
                var id = IocContainer.Get<IRepository<BranchCalendar, long>>().Queryable.Single(c => c.Code == code && c.Calendar.Id == calendarId).Id;
                var controller = OnRequest(CreateController("Common", "BranchCalendar", "Edit"), "/common/branchcalendar/edit/" + id);
                controller.RouteData.DataTokens["Namespaces"] = new[] { "BRADEREX.GeneralSetup.Web.Controllers" }; // as the area's route names it

                // For calendarId 57, the page must contain name="Entity.Calendar_SSL_Id"
                // value="57", meaning the lookup is drawn with the stored calendar.
                StringAssert.Contains(Written(controller, (ActionResult)Call(controller, "Edit", id)), "name=\"Entity.Calendar_SSL_Id\" value=\"" + calendarId + "\"");
                // The request set up for rendering is cleared so later tests on this thread do not
                // find it.
                System.Web.HttpContext.Current = null;
            }
        }
    }
}

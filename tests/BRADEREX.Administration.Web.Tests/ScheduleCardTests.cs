/*
 * Tests of saving the schedule card through PostCard, which binds a form as the site's binder does
 * and calls the controller's action. The first test creates a schedule with two new date-condition
 * rows and reads their titles back. The second test creates a schedule with one row, posts its
 * edit card with no rows, and checks that the description changed while the stored row stays. Each
 * check evicts the session's first-level cache so that it reads what the database holds.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using BRADEREX.Administration.Web.Controllers;
using BRADEREX.Administration.Web.Models.Scheduler;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.DateAndTime;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>A schedule posted on its card with two date conditions (its table's new rows): they are stored with it (their owner was left null).</summary>
        [TestMethod]
        public void ScheduleCard_PostedWithTwoDateConditions_StoresThemWithIt()
        {
            var code = "SC" + DateTime.Now.Ticks.ToString().Substring(8);
            // Id and Ver of 0 post the card as a new schedule for Create.
            var form = new NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.Code", code }, { "Entity.Description", "Cut-off" } };
            // Each index i adds one row's fields under DateConditions[i]; IsNewRow marks it as
            // added in the card's table, and its title becomes "Day 0" or "Day 1".
            foreach (var i in new[] { 0, 1 })
                form.Add(new NameValueCollection { { $"Entity.DateConditions[{i}].Id", "0" }, { $"Entity.DateConditions[{i}].IsNewRow", "true" }, { $"Entity.DateConditions[{i}].Title", "Day " + i },
                    { $"Entity.DateConditions[{i}].Formula", $"SD:Addition;Day;First;DaysInterval;{i};Days;" }, { $"Entity.DateConditions[{i}].IsActivated", "true" } });
            PostCard<ScheduleVM, int, ScheduleController>("Schedule", form, (c, e) => c.Create(e));
            using (IocContainer.BeginScope())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // read as stored
                // AreEquivalent ignores order, so the rows may come back in any sequence.
                CollectionAssert.AreEquivalent(new[] { "Day 0", "Day 1" }, IocContainer.Get<IRepository<Schedule, int>>().Queryable.Single(s => s.Code == code).DateConditions.Select(d => d.Title).ToArray());
            }
        }

        /// <summary>A schedule with a date condition posted on its edit card without its rows (none changed): stored (the rows its card bound, the evicted stored ones, were put beside the reloaded ones).</summary>
        [TestMethod]
        public void ScheduleCard_EditPostedWithoutRows_StoresItAndKeepsItsRow()
        {
            var code = "SE" + DateTime.Now.Ticks.ToString().Substring(8);
            // The schedule is created with a single condition row titled "Day".
            PostCard<ScheduleVM, int, ScheduleController>("Schedule", new NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.Code", code }, { "Entity.Description", "Cut-off" },
                { "Entity.DateConditions[0].Id", "0" }, { "Entity.DateConditions[0].IsNewRow", "true" }, { "Entity.DateConditions[0].Title", "Day" } }, (c, e) => c.Create(e));
            int id, ver;
            using (IocContainer.BeginScope())
            {
                // The stored Id and Ver are read in a new scope because the edit card must post
                // the version it was drawn from.
                var stored = IocContainer.Get<IRepository<Schedule, int>>().Queryable.Single(s => s.Code == code);
                (id, ver) = (stored.Id, stored.Ver);
            }
            // The edit form holds no DateConditions fields at all; "id" is the action's own
            // parameter.
            PostCard<ScheduleVM, int, ScheduleController>("Schedule", new NameValueCollection { { "id", id.ToString() }, { "Entity.Id", id.ToString() }, { "Entity.Ver", ver.ToString() }, { "Entity.Code", code },
                { "Entity.Description", "Edited" } }, (c, e) => c.Edit(id, e));
            using (IocContainer.BeginScope())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // read as stored
                var schedule = IocContainer.Get<IRepository<Schedule, int>>().Get(id);
                Assert.AreEqual("Edited", schedule.Description);
                // Single checks that the one row is kept and not doubled.
                Assert.AreEqual("Day", schedule.DateConditions.Single().Title);
            }
        }
    }
}

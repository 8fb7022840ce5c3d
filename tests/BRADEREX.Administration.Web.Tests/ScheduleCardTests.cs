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
            var form = new NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.Code", code }, { "Entity.Description", "Cut-off" } };
            foreach (var i in new[] { 0, 1 })
                form.Add(new NameValueCollection { { $"Entity.DateConditions[{i}].Id", "0" }, { $"Entity.DateConditions[{i}].IsNewRow", "true" }, { $"Entity.DateConditions[{i}].Title", "Day " + i },
                    { $"Entity.DateConditions[{i}].Formula", $"SD:Addition;Day;First;DaysInterval;{i};Days;" }, { $"Entity.DateConditions[{i}].IsActivated", "true" } });
            PostCard<ScheduleVM, int, ScheduleController>("Schedule", form, (c, e) => c.Create(e));
            using (IocContainer.BeginScope())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // read as stored
                CollectionAssert.AreEquivalent(new[] { "Day 0", "Day 1" }, IocContainer.Get<IRepository<Schedule, int>>().Queryable.Single(s => s.Code == code).DateConditions.Select(d => d.Title).ToArray());
            }
        }
    }
}

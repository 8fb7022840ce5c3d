using System;
using System.Collections.Specialized;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.Employee;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    public partial class GridTests
    {
        /// <summary>Employees E, M and G, G stored as E's manager; the relation type's id.</summary>
        private static (int e, int m, int g, int type) StoredEmployees(string tag)
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var position = IocContainer.Get<IRepository<PositionType, short>>().Update(new PositionType { Code = "RP" + tag, Description = "Position" });
                var type = IocContainer.Get<IRepository<EmployeeRelationType, int>>().Update(new EmployeeRelationType { Code = "RT" + tag, Description = "Type" });
                var employees = new[] { "RE", "RM", "RG" }.Select(c => IocContainer.Get<IRepository<Employee, int>>().Update(new Employee { Code = c + tag, Position = position,
                    Contact = new ContactE { Person = { Last = "Smith" } } })).ToArray();
                IocContainer.Get<IRepository<EmployeeRelation, long>>().Update(new EmployeeRelation { Subordinate = employees[0], Manager = employees[2], RelationType = type });
                return (employees[0].Id, employees[1].Id, employees[2].Id, type.Id);
            }
        }

        /// <summary>The employee's edit card posted with the given fields of its relations page (its tables' rows).</summary>
        private static void PostEmployee(int id, NameValueCollection form)
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                form["id"] = form["Entity.Id"] = id.ToString();
                var controller = OnRequest(CreateController("Common", "Employee", "Edit"), "/common/employee/edit/" + id, form);
                var result = Call(controller, "Edit", id, Posted<EmployeeVM, int>(controller));
                System.Web.HttpContext.Current = null;
                Assert.IsInstanceOfType(result, typeof(RedirectResult), (result as ViewResultBase)?.ViewData["UnsuccessfulAction"] + string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)));
            }
        }

        /// <summary>E's card posted with a new manager row (its Managers table posts its new rows with IsNewRow): stored with its type and delegation flag beside
        /// E's other manager, and M's card draws E among its subordinates (refused: "unsaved transient instance EmployeeRelation").</summary>
        [TestMethod]
        public void EmployeeCard_PostedWithANewManager_StoresItBesideTheOther()
        {
            var (e, m, g, type) = StoredEmployees(DateTime.Now.Ticks.ToString().Substring(10));
            PostEmployee(e, new NameValueCollection { { "Entity.Managers[0].IsNewRow", "true" }, { "Entity.Managers[0].Id", "0" }, { "Entity.Managers[0].Manager_SSL_Id", m.ToString() },
                { "Entity.Managers[0].RelationType_SSL_Id", type.ToString() }, { "Entity.Managers[0].CanDelegateToSubordinate", "true" } });
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // read as stored
                var stored = IocContainer.Get<IRepository<EmployeeRelation, long>>().Queryable.Where(r => r.Subordinate.Id == e).ToList();
                CollectionAssert.AreEquivalent(new[] { m, g }, stored.Select(r => r.Manager.Id).ToArray());
                Assert.AreEqual((type, true), (stored.Single(r => r.Manager.Id == m).RelationType.Id, stored.Single(r => r.Manager.Id == m).CanDelegateToSubordinate));
                var card = new EmployeeVM();
                card.Initialize(IocContainer.Get<IRepository<Employee, int>>().Get(m));
                Assert.AreEqual(e, card.Subordinates.Single().Subordinate.Id);
            }
        }

        /// <summary>E's card posted with its Managers table whole (its rows without IsNewRow) less G's row: G's relation is deleted, M's kept.</summary>
        [TestMethod]
        public void EmployeeCard_PostedWithoutARow_DeletesThatRelation()
        {
            var (e, m, g, type) = StoredEmployees(DateTime.Now.Ticks.ToString().Substring(10));
            long kept;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var employees = IocContainer.Get<IRepository<Employee, int>>();
                kept = IocContainer.Get<IRepository<EmployeeRelation, long>>().Update(new EmployeeRelation { Subordinate = employees.Get(e), Manager = employees.Get(m) }).Id;
            }
            PostEmployee(e, new NameValueCollection { { "Entity.Managers[0].Id", kept.ToString() }, { "Entity.Managers[0].Manager_SSL_Id", m.ToString() } });
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache();
                Assert.AreEqual(kept, IocContainer.Get<IRepository<EmployeeRelation, long>>().Queryable.Where(r => r.Subordinate.Id == e).Select(r => r.Id).Single());
            }
        }

        /// <summary>The employee's edit card as the site draws it (its own view, without the site's layout); with a form, as the site answers that form posted.</summary>
        private static string DrawnEmployee(int id, NameValueCollection form = null)
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Clear(); // the request's own session, as the site's (the card's lookups are its proxies)
                if (form != null)
                    form["id"] = form["Entity.Id"] = id.ToString();
                var controller = OnRequest(CreateController("Common", "Employee", "Edit"), "/common/employee/edit/" + id, form);
                var views = (VirtualPathProviderViewEngine)new Modularity.ViewEngineFactory().GetPrecompiledViewEngine(); // the area's EmployeeCard
                views.ViewLocationCache = DefaultViewLocationCache.Null;
                ViewEngines.Engines.Insert(0, views);
                var result = (MiroLin.Web.Controllers.Tools.IxnedorViewResultFasade)(form == null ? Call(controller, "Edit", id) : Call(controller, "Edit", id, Posted<EmployeeVM, int>(controller)));
                result.MasterName = null;
                var page = Written(controller, result);
                System.Web.HttpContext.Current = null;
                return page;
            }
        }

        /// <summary>E's card draws its manager G in its Managers table by code, with the relation type, and G's card draws E in its Subordinates table
        /// (the Managers table drew no column; the Subordinates table, a second set of relations, was left off the card as a cycle).</summary>
        [TestMethod]
        public void EmployeeCards_DrawTheManagerOnTheSubordinatesCardAndTheSubordinateOnTheManagers()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(10);
            var (e, _, g, _) = StoredEmployees(tag);
            StringAssert.Contains(DrawnEmployee(e), "[{Manager__Code: \"RG" + tag + "\",RelationType__Code: \"RT" + tag + "\"");
            StringAssert.Contains(DrawnEmployee(g), "Subordinate__Code: \"RE" + tag + "\"");
        }

        /// <summary>E's card posted without its code and with a new manager row: refused, drawn back with its message and the posted row, nothing stored
        /// (it answered 500: the row's relation type, a proxy, was drawn after the refusal's session had ended, "Could not initialize proxy - no Session").</summary>
        [TestMethod]
        public void EmployeeCard_RefusedWithANewManager_IsDrawnBackWithItsMessageAndTheRow()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(10);
            var (e, m, _, type) = StoredEmployees(tag);
            var page = DrawnEmployee(e, new NameValueCollection { { "Entity.Code", "" }, { "Entity.Managers[0].IsNewRow", "true" }, { "Entity.Managers[0].Id", "0" },
                { "Entity.Managers[0].Manager_SSL_Id", m.ToString() }, { "Entity.Managers[0].RelationType_SSL_Id", type.ToString() } });
            StringAssert.Contains(page, "ErrorFieldNotNullNotEmpty");
            StringAssert.Contains(page, "Manager__Code: \"RM" + tag + "\",RelationType__Code: \"RT" + tag + "\"");
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.AreEqual(1, IocContainer.Get<IRepository<EmployeeRelation, long>>().Queryable.Count(r => r.Subordinate.Id == e));
        }

        /// <summary>E's card posted without its code and with its stored manager row's flag changed: refused, and the row stays as stored, also after a
        /// later read of the request (the refused save left the posted row changed in the session, and that read's commit wrote it).</summary>
        [TestMethod]
        public void EmployeeCard_RefusedWithAStoredRowChanged_LeavesTheRowAsStored()
        {
            var (e, _, g, type) = StoredEmployees(DateTime.Now.Ticks.ToString().Substring(10));
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var row = IocContainer.Get<IRepository<EmployeeRelation, long>>().Queryable.Single(r => r.Subordinate.Id == e).Id;
                IocContainer.Get<ISessionHelper>().Clear();
                var form = new NameValueCollection { { "id", e.ToString() }, { "Entity.Id", e.ToString() }, { "Entity.Code", "" }, { "Entity.Managers[0].Id", row.ToString() },
                    { "Entity.Managers[0].Manager_SSL_Id", g.ToString() }, { "Entity.Managers[0].RelationType_SSL_Id", type.ToString() }, { "Entity.Managers[0].CanDelegateToSubordinate", "true" } };
                var controller = OnRequest(CreateController("Common", "Employee", "Edit"), "/common/employee/edit/" + e, form);
                Call(controller, "Edit", e, Posted<EmployeeVM, int>(controller));
                System.Web.HttpContext.Current = null;
                Assert.IsFalse(controller.ModelState.IsValid, "refused");
                IocContainer.Get<IRepository<Employee, int>>().GetWithExtenders(e); // the request's next read
                IocContainer.Get<ISessionHelper>().Clear();
                Assert.IsFalse(IocContainer.Get<IRepository<EmployeeRelation, long>>().Get(row).CanDelegateToSubordinate);
            }
        }
    }
}

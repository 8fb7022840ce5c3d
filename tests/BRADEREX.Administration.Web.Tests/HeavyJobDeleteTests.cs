/*
 * Runs the HeavyJob and HeavyJobTaskName controllers' actions directly against the repositories,
 * each test inside one IoC scope with functional-right checks turned off. The two delete tests
 * store a heavy job whose handler is the print-to-Excel handler, set the controller's non-public
 * Logger by reflection, call DeleteSingle and then read the rows back through the repositories,
 * expecting null. The lookup test stores a task name and looks for its code in the content the
 * lookup action returns.
 */
using System;
using BRADEREX.Administration.Web.Controllers;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>A print-to-Excel job deleted by its controller's DeleteSingle (the card's delete action) takes its internal view and filter with it.</summary>
        [TestMethod]
        public void PrintToExcelJob_Deleted_RemovesItsInternalViewAndFilter()
        {
            // The right processor is resolved after BeginScope, so it comes from this scope; the
            // two usings are disposed in reverse order, which restores the right check before the
            // scope closes.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var views = IocContainer.Get<IEntityProjectionSettingsRepository<EntityViewParameters>>();
                var filters = IocContainer.Get<IEntityProjectionSettingsRepository<EntityFilterParameters>>();
                // DateTime.Now.Ticks gives each run a code that differs from the ones left by
                // earlier runs; IsInternal marks the rows the job deletion is expected to remove.
                var view = views.Update(new EntityViewParameters { Code = "V" + DateTime.Now.Ticks, IsInternal = true });
                var filter = filters.Update(new EntityFilterParameters { Code = "F" + DateTime.Now.Ticks, IsInternal = true });
                // The data bag is built by concatenation, so with view id 12 and filter id 34 it
                // reads {"ViewParamsId":12,"filterId":34}; the handler name is the type's
                // FullName, as the job stores it.
                var job = IocContainer.Get<IHeavyJobRepository>().Update(new HeavyJob { HandlerName = typeof(ALRIMEX.Web.Main.Models.FilterGridModel.RunEndPointPrintToExcelHandler).FullName,
                    DataBag = "{\"ViewParamsId\":" + view.Id + ",\"filterId\":" + filter.Id + "}" });

                // CreateController takes area, controller and action; the cast gives typed access
                // to DeleteSingle.
                var controller = (HeavyJobController)CreateController("Administration", "HeavyJob", "DeleteSingle");
                // The request's logger, as the controller's BeginExecute takes it (the site's request scope is not started here).
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                // The action is called as a plain method, so MVC's action filters do not run
                // around it.
                controller.DeleteSingle(job.Id);

                // A null from Get means the row is no longer stored.
                Assert.IsNull(IocContainer.Get<IHeavyJobRepository>().Get(job.Id));
                Assert.IsNull(views.Get(view.Id));
                Assert.IsNull(filters.Get(filter.Id));
            }
        }

        /// <summary>A print-to-Excel job whose data bag is empty is deleted by its card's delete action (no internal view or filter to remove).</summary>
        [TestMethod]
        public void PrintToExcelJob_WithAnEmptyDataBag_IsDeleted()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // An empty data bag names no view or filter, so only the job's own removal is
                // checked.
                var job = IocContainer.Get<IHeavyJobRepository>().Update(new HeavyJob { HandlerName = typeof(ALRIMEX.Web.Main.Models.FilterGridModel.RunEndPointPrintToExcelHandler).FullName, DataBag = "" });

                var controller = (HeavyJobController)CreateController("Administration", "HeavyJob", "DeleteSingle");
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                controller.DeleteSingle(job.Id);

                Assert.IsNull(IocContainer.Get<IHeavyJobRepository>().Get(job.Id));
            }
        }

        /// <summary>The task names' lookup opened with an empty query (bound as null) lists the task names.</summary>
        [TestMethod]
        public void HeavyJobTaskNameLookup_WithAnEmptyQuery_ListsTheTaskNames()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var code = "TN" + DateTime.Now.Ticks;
                // The task name's code carries the ticks so the assertion below matches only this
                // row.
                IocContainer.Get<IRepository<MiroLin.Tech.BL.Dashboards.HeavyJobTaskName, long>>().Update(new MiroLin.Tech.BL.Dashboards.HeavyJobTaskName { Code = code, Value = "Task " + code });

                var controller = (HeavyJobTaskNameController)CreateController("Administration", "HeavyJobTaskName", "GetFilterLookupValuesList");
                // Each of the first two arguments is the entity's FullName joined by "#" to a
                // member name, Code and Value here; the query is passed as null, and Contains
                // checks the returned content for the stored code.
                StringAssert.Contains(controller.GetFilterLookupValuesList(typeof(MiroLin.Tech.BL.Dashboards.HeavyJobTaskName).FullName + "#Code", typeof(MiroLin.Tech.BL.Dashboards.HeavyJobTaskName).FullName + "#Value", null, null, null, false).Content, code);
            }
        }
    }
}

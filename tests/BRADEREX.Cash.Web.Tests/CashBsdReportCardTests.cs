/*
 * Checks that a report template's card, posted back with the values it was stored with, is saved
 * by the area's edit controller and keeps its one attached file. Three container scopes run in
 * turn. The first stores a profile, a file and a report holding a row for that file, and records
 * the version and the two ids the card draws. The second builds the signed-in controller from that
 * form, binds the entity with MVC's own binder and calls Edit. The third reads the report back
 * with its details.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using ALRIMEX.Web.Main.Extensions;
using BRADEREX.Cash.BL.Reporting;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Cash.Web.Tests
{
    public partial class CashGridTests
    {
        /// <summary>A report template's card posted back unchanged to its own address, its file row as the card draws it (the row's id and its stored file's id),
        /// is stored with its file (the save was refused: a different object with the same identifier, the file row).</summary>
        [TestMethod]
        public void CashBsdReportCard_PostedBackUnchanged_IsStoredWithItsFile()
        {
            new ALRIMEX.Web.Tests.SiteViews(); // System.Web started, the test's settings kept: the card's scripts name the site's path
            // The trailing digits of the current ticks make a code for this run, so the codes and
            // names built from it differ from those of earlier runs.
            var code = "R" + DateTime.Now.Ticks.ToString().Substring(8);
            long profileId, id;
            string[] row;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The seed rows are written with no user in the session.
                IocContainer.Get<IUserSession>().CurrentUser = null;
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(new UserProfile { Code = "CASH" + code, Type = UserProfileType.Personal }).Id;
                var file = new AttachedFileStore { Name = code + ".rpt", AttacheDateTime = DateTime.Now };
                file.SetContentWithoutEncryption(new byte[1]);
                // The file is stored first, so the report's file row refers to a stored file with
                // an id.
                IocContainer.Get<IRepository<AttachedFileStore, long>>().Update(file);
                var report = IocContainer.Get<IRepository<CashBsdReport, long>>().Update(new CashBsdReport { Code = code, Description = "Report", MainEntity = "Model", Files = { new CashBsdReportFileStore { FileStore = file } } });
                id = report.Id;
                // Kept in the order the form posts them: row[0] is Entity.Ver, row[1] the file
                // row's Entity.Files[0].Id, and row[2] its Entity.Files[0].FileStore.Id.
                row = new[] { report.Ver.ToString(), report.Files.Single().Id.ToString(), file.Id.ToString() };
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // the card's request loads the report anew
                // The component name of the controller registered for CashBsdReport in the area of
                // WindsorIocInstaller's module.
                var name = typeof(CashBsdReport).GetModuleControllerComponentName(MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
                // The form holds each field the card draws, the empty ChildEntity and Type_SSL_Id
                // included.
                var controller = SignedIn((ALRIMEX.Web.Main.Controllers.EditController.BaseEditController<CashBsdReport, CashBsdReport, long, Models.Reports.CashBsdReportIndexModel, Models.Reports.CashBsdReportsCardModel, CashBsdReportRights>)
                    IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name), "CashBsdReport", profileId,
                    new System.Collections.Specialized.NameValueCollection { { "Entity.Id", id.ToString() }, { "Entity.Ver", row[0] }, { "Entity.ChildEntity", "" }, { "Entity.Code", code }, { "Entity.Description", "Report" },
                        { "Entity.MainEntity", "Model" }, { "Entity.Files[0].Id", row[1] }, { "Entity.Files[0].FileStore.Id", row[2] }, { "Entity.Files[0].FileStore.Type_SSL_Id", "" } });
                controller.RouteData.DataTokens["Namespaces"] = new[] { typeof(Controllers.BankAccountAnalysisController).Namespace }; // as the area's route names it
                controller.RouteData.Values["id"] = id.ToString(); // posted to its own address, as the site posts it
                // Edit is called directly, not through the MVC pipeline, so the non-public Logger
                // is set by reflection.
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                var type = typeof(EntityWithExtenders<CashBsdReport, long>);
                // The form provider comes before the route one, so a key present in both is taken
                // from the form. Binding errors go to the controller's ModelState and show in the
                // assertion's message.
                var card = (EntityWithExtenders<CashBsdReport, long>)ModelBinders.Binders.GetBinder(type).BindModel(controller.ControllerContext, new ModelBindingContext {
                    ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, type), ModelName = "entity", FallbackToEmptyPrefix = true, ModelState = controller.ModelState,
                    ValueProvider = new ValueProviderCollection { new FormValueProvider(controller.ControllerContext), new RouteDataValueProvider(controller.ControllerContext) } });
                IocContainer.Get<IUserSession>().CurrentUser = null;
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Cash/CashBsdReport/Edit/" + id, ""), new System.Web.HttpResponse(System.IO.TextWriter.Null)); // the card's actions read the request
                var result = controller.Edit(id, card);
                // Cleared so later tests start without this request.
                System.Web.HttpContext.Current = null;

                // A redirect means the save went through; otherwise the message lists each
                // ModelState key with its errors' messages and exceptions.
                Assert.IsInstanceOfType(result, typeof(RedirectToRouteResult), string.Join("; ", controller.ModelState.SelectMany(p => p.Value.Errors.Select(e => p.Key + ": " + e.ErrorMessage + e.Exception))));
            }
            // A new scope reads the report afresh. CascadeDetails loads its file rows and their
            // files, and Single fails unless exactly one row is there.
            using (IocContainer.BeginScope())
                Assert.AreEqual(code + ".rpt", IocContainer.Get<IRepository<CashBsdReport, long>>().Get(id, EagerLoadingMode.CascadeDetails).Files.Single().FileStore.Name);
        }
    }
}

using System;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Controllers;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    /// <summary>The reject list's single reimport and the reject's card, on a bank row rejected for its empty code.</summary>
    public partial class GridTests
    {
        /// <summary>The reject of the imported file's one line (a bank without its code).</summary>
        private static ImportReject RejectedBank(string description)
        {
            var file = ImportBanks(";" + description);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                return IocContainer.Get<IRepository<ImportReject, long>>().Queryable.Single(r => r.IncomingFile.Id == file.Id);
        }

        /// <summary>The card of a reject no longer stored answers not found (it answered NullReferenceException).</summary>
        [TestMethod]
        public void RejectCard_OfAMissingReject_AnswersNotFound()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = OnRequest(CreateController("Common", "ImportReject2SBy", "Edit"), "/common/importreject2sby/edit/0");
                var result = Call(controller, "Edit", 0L);
                System.Web.HttpContext.Current = null;
                Assert.IsInstanceOfType(result, typeof(HttpNotFoundResult));
            }
        }

        /// <summary>(ReimportChecked answered NullReferenceException: General setup's operation codes were registered by no installer.)</summary>
        [TestMethod]
        public void ReimportChecked_OfARejectWithItsCodeFilled_StoresTheBankAndMarksTheRejectImported()
        {
            var code = "RC" + DateTime.Now.Ticks.ToString().Substring(8);
            var reject = RejectedBank("Corrected bank");
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                reject.FixedData = code + ";Corrected bank"; // its code filled on its card
                IocContainer.Get<IRepository<ImportReject, long>>().Update(reject);
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = (ImportReject2SByController)CreateController("Common", "ImportReject2SBy", "ReimportChecked");
                var user = IocContainer.Get<IUserSession>().CurrentUser.Entity;
                user.Code = "RI" + DateTime.Now.Ticks;
                IocContainer.Get<IRepository<User, int>>().Update(user); // the run's user is stored
                controller.ReimportChecked(new[] { reject.Id });
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                Assert.AreEqual("Corrected bank", IocContainer.Get<IRepository<Bank, int>>().Queryable.Single(b => b.Code == code).Description);
                Assert.AreEqual(RejectState.Imported, IocContainer.Get<IRepository<ImportReject, long>>().Get(reject.Id).State);
            }
        }

        /// <summary>The reject of a stored currency's line reimported unchanged from its card fails again with the reason (it answered
        /// StaleObjectStateException: the line was saved as an update of the stored currency).</summary>
        [TestMethod]
        public void RejectCard_ReimportOfAStoredCurrencysLine_MarksTheRejectReimportFailedWithItsReason()
        {
            var code = "Z" + DateTime.Now.Ticks.ToString().Substring(11, 2);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                if (IocContainer.Get<IRepository<Currency, string>>().Get(code) == null)
                    IocContainer.Get<IRepository<Currency, string>>().Update(new Currency { Id = code, Description = "Stored", DecimalsNumber = 2 });
            var file = Import("Currency", typeof(Currency), code + ";Again;2", nameof(Currency.Id), nameof(Currency.Description), nameof(Currency.DecimalsNumber));
            long id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                id = IocContainer.Get<IRepository<ImportReject, long>>().Queryable.Single(r => r.IncomingFile.Id == file.Id).Id;
                ((ImportReject2SByController)CreateController("Common", "ImportReject2SBy", "Reimport")).Reimport(id, code + ";Again;2", false);
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var reject = IocContainer.Get<IRepository<ImportReject, long>>().Get(id);
                Assert.AreEqual(RejectState.ReimportFailed + " " + string.Format(MiroLin.BL.SR.Suchalreadyexists, "Id"), reject.State + " " + reject.Reasons.Single().Description);
            }
        }

        /// <summary>A bank's reject whose line is corrected to a stored bank's code is refused by the reimport's check and by the reimport with the
        /// reason (the check answered ok and the reimport "Validation errors.": the code was refused only by repository.Update).</summary>
        [TestMethod]
        public void RejectCard_ReimportOfAStoredBanksCode_IsRefusedByTheCheckAndMarksTheRejectReimportFailedWithItsReason()
        {
            var code = "RB" + DateTime.Now.Ticks.ToString().Substring(8);
            var reject = RejectedBank("Again");
            string check;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = code, Description = "Stored" });
                var controller = (ImportReject2SByController)CreateController("Common", "ImportReject2SBy", "Reimport");
                check = string.Join(" ", ((ReimportResult)((JsonResult)controller.Reimport(reject.Id, code + ";Again", true)).Data).Warnings.Values);
                controller.Reimport(reject.Id, code + ";Again", false);
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var stored = IocContainer.Get<IRepository<ImportReject, long>>().Get(reject.Id);
                var message = string.Format(MiroLin.BL.SR.Suchalreadyexists, "Code");
                Assert.AreEqual(message + " " + RejectState.ReimportFailed + " " + message, check + " " + stored.State + " " + stored.Reasons.Single().Description);
            }
        }

        /// <summary>Signed in with the administrator policy (CT_NOSBY_A) as the schema worker stores the rights and the policies, the
        /// reject's card opens (it answered FR_FailedMessage: the rejects' rights had no class id, so none was stored).</summary>
        [TestMethod]
        public void RejectCard_OpensForTheStoredAdministratorPolicy()
        {
            var reject = RejectedBank("Bank without code");
            using (IocContainer.BeginScope())
            {
                var session = IocContainer.Get<ISessionHelper>();
                session.BeginTransaction(); // rolled back: the other tests' database keeps its rights
                try
                {
                    var policies = IocContainer.Get<ISecurityPoliciesRepository>();
                    SecurityPolicy admin;
                    using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                    {
                        IocContainer.Get<IUserSession>().CurrentUser = null;
                        policies.MigrateData(); // as the schema worker stores them
                        IocContainer.Get<IFunctionalRightRepository>().SynchronizeDefinedFunctionalRightsWithDB();
                        session.Flush();
                        policies.SynchronizeDefaultSecPoliciesWithDB();
                        session.Flush();
                        admin = policies.Queryable.Single(p => p.Code == SecurityPolicyInitializer.ADMIN_WITHOUT_SBY);
                    }
                    var controller = (ImportReject2SByController)CreateController("Common", "ImportReject2SBy", "Edit");
                    var role = new UserRole { Code = "ADMIN" };
                    role.SecurityPolicies.Add(admin);
                    var user = IocContainer.Get<IUserSession>().CurrentUser;
                    user.Entity.UserRoles.Add(role);
                    IocContainer.Get<IUserSession>().CurrentUser = user; // signed in again with its role
                    var security = new FluentSecurity.ConfigurationExpression(); // the policies the controller configures for the site's security filter
                    controller.ConfigSecurity(security);
                    var edit = (FluentSecurity.IPolicyContainer)security.For(controller.GetType(), (System.Linq.Expressions.Expression<Func<ImportReject2SByController, ActionResult>>)(c => c.Edit(0L)));
                    Assert.IsFalse(edit.EnforcePolicies(new RequestSecurityContext()).Any(r => r.ViolationOccured));
                    typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                    var routes = new System.Web.Routing.RouteCollection();
                    ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(routes);
                    controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, routes);

                    Assert.AreEqual("RejectReimportCard", ((MiroLin.Web.Controllers.Tools.IxnedorPartialViewResultFasade)controller.Edit(reject.Id)).ViewName);
                }
                finally
                {
                    session.RollbackTransaction();
                }
            }
        }

        /// <summary>A request's security context as the site's filter gives it to the policies.</summary>
        private class RequestSecurityContext : FluentSecurity.ISecurityContext
        {
            public Guid Id { get; } = Guid.NewGuid();
            public dynamic Data { get; } = new System.Dynamic.ExpandoObject();
            public FluentSecurity.ISecurityRuntime Runtime => null;
            public bool CurrentUserIsAuthenticated() => true;
            public System.Collections.Generic.IEnumerable<object> CurrentUserRoles() => MiroLin.Web.FunctionalRights.FluentSecurityBootstrapper.UserRoles();
        }
    }
}

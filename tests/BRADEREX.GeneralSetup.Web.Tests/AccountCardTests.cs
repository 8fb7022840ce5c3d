/*
 * Two tests drive the Account controller's Create action. In the first, an account whose contact
 * select is left on the empty option is posted and must be stored with no contact. The second
 * builds a four-eyes setup. It creates an approver user and a one-step process aimed at that user.
 * It adds a global policy on the account create right. It then creates a role holding that policy
 * and every user-manageable right, and an initiator in that role. The initiator creates an
 * account, which leaves a ticket for the approver, a notification and an account in process. The
 * approver then accepts through the ticket controller, and the account ends confirmed. A global
 * cache flag is forced for this work and restored in a finally block.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Tech.BL.XEye;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    public partial class GridTests
    {
        /// <summary>A bank account posted on its card with the contact left on the select's empty option ("-1") is saved with no contact.</summary>
        [TestMethod]
        public void AccountCard_SavesAnAccountPostedWithNoContact()
        {
            // The tick count without its first ten digits; the code prefixes differ between the
            // two tests so their rows do not clash.
            var tag = DateTime.Now.Ticks.ToString().Substring(10);
            int companyId, branchId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The seed rows are saved with no user in session and with functional rights
                // checks off.
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                // EUR is created only when the database does not have it yet.
                if (IocContainer.Get<IRepository<Currency, string>>().Get("EUR") == null)
                    IocContainer.Get<IRepository<Currency, string>>().Update(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                companyId = IocContainer.Get<IRepository<Company, int>>().Update(new Company { Code = "AC" + tag, Description = "Owner" }).Id;
                var bank = IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = "AB" + tag, Description = "Bank" });
                branchId = IocContainer.Get<IRepository<BankBranch, int>>().Update(new BankBranch { Code = "AR" + tag, Description = "Branch", Bank = bank }).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = CreateController("Common", "Account", "Create");
                // MVC reads the Namespaces data token to pick controllers by name from this route,
                // limiting the search to the module's controller namespace.
                controller.RouteData.DataTokens["Namespaces"] = new[] { "BRADEREX.GeneralSetup.Web.Controllers" };
                var account = new Account { Code = "AA" + tag, Description = "No contact", AccOwner = IocContainer.Get<IRepository<Company, int>>().Get(companyId),
                    Currency = IocContainer.Get<IRepository<Currency, string>>().Get("EUR"), Branch = IocContainer.Get<IRepository<BankBranch, int>>().Get(branchId) };
                // the contact's select as the card's descriptor binds it: its empty option, converted to the long id
                new MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ComponentModelManagement.ChildIdDynamicPropertyDescriptor(
                    System.ComponentModel.TypeDescriptor.GetProperties(typeof(Account))["Contact"], typeof(Account), "Contact_DDL_Id").SetValue(account, -1L);
                // The account is posted wrapped with no extenders, as the card's create action
                // takes it.
                var posted = new EntityWithExtenders<Account, long> { Entity = account };
                Call(controller, "Create", posted);
                // On failure, the message lists each model state key that has errors, with its
                // messages and exceptions.
                Assert.IsTrue(controller.ModelState.IsValid, string.Join("; ", controller.ModelState.Where(kv => kv.Value.Errors.Count > 0).Select(kv => kv.Key + ": " + string.Join(", ", kv.Value.Errors.Select(e => e.ErrorMessage + e.Exception)))));
            }
            // A fresh scope reads the stored row; Single throws unless exactly one account has
            // this code.
            using (IocContainer.BeginScope())
                Assert.IsNull(IocContainer.Get<IRepository<Account, long>>().Queryable.Single(a => a.Code == "AA" + tag).Contact);
        }

        /// <summary>A bank account created on its card by a signed-in user (rights checked) under a four-eyes policy on the account's
        /// create right: its ticket is stored for the process's step user, who is notified, and the account is in process; the step user
        /// accepts it through the ticket controller (the card's accept button): the ticket is allowed and the account confirmed.</summary>
        [TestMethod]
        public void AccountCard_CreatedUnderFourEyesPolicy_StoresItsTicketForTheStepUsers_WhoAcceptIt()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(10);
            // The create right declared for accounts; the policy below is attached to it.
            var create = FunctionalRightsContainer.FunctionalRightByType(typeof(AccountRights), typeof(MiroLin.Tech.BL.Security.Rights.CreateRight));
            int companyId, branchId, approverId, initiatorId;
            long ticketId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                if (IocContainer.Get<IRepository<Currency, string>>().Get("EUR") == null)
                    IocContainer.Get<IRepository<Currency, string>>().Update(new Currency { Id = "EUR", Description = "Euro", DecimalsNumber = 2 });
                companyId = IocContainer.Get<IRepository<Company, int>>().Update(new Company { Code = "XC" + tag, Description = "Owner" }).Id;
                var bank = IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = "XB" + tag, Description = "Bank" });
                branchId = IocContainer.Get<IRepository<BankBranch, int>>().Update(new BankBranch { Code = "XR" + tag, Description = "Branch", Bank = bank }).Id;
                // the initiator's role holds every right a user may be given (as the site's ADMIN)
                var rights = IocContainer.Get<IFunctionalRightRepository>();
                var granted = new SecurityPolicy { Code = "XG" + tag, Description = "All rights" };
                // Only rights a user may be given are granted. An existing stored right is reused,
                // and a missing one is saved under its declared id, so reruns add no duplicates.
                foreach (var r in IocContainer.Get<IDeclaredFunctionalRightManager>().GetAllDeclaredRights().Where(r => r.RightType == FunctionalRightType.IsManageByUser))
                    granted.FunctionalRights.Add(rights.Get(r.Id) ?? rights.Update(new FunctionalRight { Id = r.Id, Code = r.SimpleRight.Name, RightType = r.RightType }));
                var users = IocContainer.Get<IRepository<User, int>>();
                // The approver has no roles; it acts only as the target of the process step.
                var approver = users.Update(new User { Code = "XA" + tag, Name = "Approver" });
                approverId = approver.Id;
                var process = new XEyeProcessDefinition { Code = "XP" + tag };
                // The only step, order 1, with ApprovalType.Any and the approver as its sole
                // target user.
                var step = new XEyeProcessOneStep { Owner = process, Order = 1, ApprovalType = ApprovalType.Any };
                step.TargetUsers.Add(approver);
                process.Steps.Add(step);
                // The process is saved before the policy condition below refers to it.
                process = IocContainer.Get<IRepository<XEyeProcessDefinition, long>>().Update(process);
                var policy = new XEyePolicy { Code = "XQ" + tag, IsGlobal = true };
                var right = new XEyePolicyFuncRight { Owner = policy, Right = rights.Get(create.Id) };
                // IsApplicAlwaysTrue makes the condition hold for any account, so every create
                // goes through the process.
                right.Conds.Add(new XEyePolicyFuncRightCond { Owner = right, Process = process, IsApplicAlwaysTrue = true });
                policy.Rights.Add(right);
                // the initiator's role works under the policy
                var role = new UserRole { Code = "XO" + tag, Description = "Initiators", XEyePolicy = IocContainer.Get<IRepository<XEyePolicy, long>>().Update(policy) };
                role.SecurityPolicies.Add(IocContainer.Get<IRepository<SecurityPolicy, long>>().Update(granted));
                var initiator = new User { Code = "XI" + tag, Name = "Initiator" };
                initiator.UserRoles.Add(IocContainer.Get<IRepository<UserRole, int>>().Update(role));
                // The initiator is saved last, after its role, which was saved with its policy and
                // granted rights.
                initiatorId = users.Update(initiator).Id;
            }
            // The flag's current value is kept and restored in the finally block, even when an
            // assertion throws, so later tests keep their setting.
            var forced = GlobalFlags.ForceSysCache2DCache;
            try
            {
                GlobalFlags.ForceSysCache2DCache = true; // no Redis here: the notifications are saved, not published
                using (IocContainer.BeginScope())
                {
                    var controller = (BRADEREX.GeneralSetup.Web.Controllers.AccountController)CreateController("Common", "Account", "Create");
                    controller.RouteData.DataTokens["Namespaces"] = new[] { "BRADEREX.GeneralSetup.Web.Controllers" };
                    // The controller's Logger is a non-public instance property of the base
                    // controller, so it is set through reflection.
                    typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                    IocContainer.Get<IUserSession>().CurrentUser = IocContainer.Get<IUserRepository>().GetWithExtenders(initiatorId); // signed in
                    var account = new Account { Code = "XX" + tag, Description = "Four eyes", AccOwner = IocContainer.Get<IRepository<Company, int>>().Get(companyId),
                        Currency = IocContainer.Get<IRepository<Currency, string>>().Get("EUR"), Branch = IocContainer.Get<IRepository<BankBranch, int>>().Get(branchId) };
                    // Unlike the seeding scopes, this scope keeps the functional rights checks, so
                    // the initiator's role must allow the create.
                    controller.Create(new EntityWithExtenders<Account, long> { Entity = account });
                    Assert.IsTrue(controller.ModelState.IsValid, string.Join("; ", controller.ModelState.Where(kv => kv.Value.Errors.Count > 0).Select(kv => kv.Key + ": " + string.Join(", ", kv.Value.Errors.Select(e => e.ErrorMessage + e.Exception)))));
                }
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    var account = IocContainer.Get<IRepository<Account, long>>().Queryable.Single(a => a.Code == "XX" + tag);
                    // The ticket is looked up by the entity type and the account id as text.
                    var ticket = IocContainer.Get<IXEyeTicketRepository>().GetActiveTicket(typeof(Account), account.Id.ToString());
                    // Single requires exactly one active user on the ticket: the approver.
                    Assert.AreEqual(approverId, ticket.GetActiveUsers().Single().Id);
                    Assert.AreEqual(initiatorId, ticket.CreatedBy.Id);
                    Assert.AreEqual(MiroLin.BL.XEye.XEyeState.InProcess, account.XEyeState);
                    // The approver has exactly one unread notification, titled as a ticket
                    // assignment.
                    Assert.AreEqual(MiroLin.Tech.BL.SR.XEyeNotif_TicketAssigned, IocContainer.Get<MiroLin.Tech.BL.Notifications.INotificationRepository>().GetUnreadUserNotifications("XA" + tag).Single().Title);
                    ticketId = ticket.Id;
                }
                // the approver accepts it on the ticket card: the ticket is allowed and the account confirmed
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // the ticket read as stored, as the card's next request reads it
                    // The accept runs as the approver, the step's target user.
                    IocContainer.Get<IUserSession>().CurrentUser = IocContainer.Get<IUserRepository>().GetWithExtenders(approverId);
                    // The ticket controller is built directly with lazy repository and session
                    // lookups and a null second argument, then Accept is called for the stored
                    // ticket.
                    var answer = (System.Web.Mvc.JsonResult)new BRADEREX.Administration.Web.Controllers.XEyeTicketController(new Lazy<IXEyeTicketRepository>(() => IocContainer.Get<IXEyeTicketRepository>()),
                        null, new Lazy<IUserSession>(() => IocContainer.Get<IUserSession>())).Accept(ticketId, "Seen", null);
                    // The JSON data is read through reflection for its status property, which must
                    // be "Allow".
                    Assert.AreEqual("Allow", answer.Data.GetType().GetProperty("status").GetValue(answer.Data));
                }
                // A final scope reads the account again after the accept; its state must be
                // Confirmed.
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                    Assert.AreEqual(MiroLin.BL.XEye.XEyeState.Confirmed, IocContainer.Get<IRepository<Account, long>>().Queryable.Single(a => a.Code == "XX" + tag).XEyeState);
            }
            finally
            {
                // Restores the flag's value from before the test.
                GlobalFlags.ForceSysCache2DCache = forced;
            }
        }
    }
}

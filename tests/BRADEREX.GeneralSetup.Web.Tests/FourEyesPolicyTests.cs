/*
 * Tests the four-eyes (XEye) flow for employees. Setup runs in a scope with the functional right
 * check disabled and no current user. It stores a security policy holding every user-manageable
 * declared right, an approver, a one-step process targeting the approver, and a global four-eyes
 * policy tied to an employee right, then attaches these to roles and users. Employees are then
 * saved in scopes signed in as those users, with ForceSysCache2DCache held true and restored in a
 * finally block. The active tickets are read back in a last scope. The first test instead calls
 * both policies' conditions dialogs directly.
 */
using System;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Tech.BL.XEye;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    public partial class GridTests
    {
        /// <summary>The conditions dialogs of the four-eyes and security policy cards for a General setup entity (Employee) answer with its name.</summary>
        [TestMethod]
        public void PolicyConditionsDialogs_AnswerForTheEmployee()
        {
            // The employee's create right as declared in code; its Id is what the dialogs and the
            // stored right row share.
            var create = FunctionalRightsContainer.FunctionalRightByType(typeof(EmployeeRights), typeof(MiroLin.Tech.BL.Security.Rights.CreateRight));
            var classId = MiroLin.Tools.ClassesByIdRegistry.GetIdByTypeAsStr(typeof(Employee));
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var rights = IocContainer.Get<IFunctionalRightRepository>();
                // The dialogs are called with this right's id, so a missing row is stored here
                // with the declared code and type.
                if (rights.Get(create.Id) == null)
                    rights.Update(new FunctionalRight { Id = create.Id, Code = create.SimpleRight.Name, RightType = create.RightType });
                IocContainer.Get<IRepository<XEyeProcessDefinition, long>>().Update(new XEyeProcessDefinition { Code = "Z" + DateTime.Now.Ticks.ToString().Substring(8) }); // its dialog lists the processes
                var xEye = (Administration.Web.Controllers.XEyePolicyController)CreateController("Administration", "XEyePolicy", "GetSetupConditionsModal");
                var security = (Administration.Web.Controllers.SecurityPolicyController)CreateController("Administration", "SecurityPolicy", "GetSetupConditionsModal");

                // The four-eyes dialog must answer with a partial view; the security dialog's
                // result is checked only through its ViewBag below.
                Assert.IsInstanceOfType(xEye.GetSetupConditionsModal(classId, create.Id, "[\"Both\"]"), typeof(System.Web.Mvc.PartialViewResult));
                security.GetSetupConditionsModal(classId, create.Id, "[\"Both\"]");
                Assert.AreEqual(BRADEREX.GeneralSetup.BL.SR.Employee, (string)xEye.ViewBag.EntityName);
                Assert.AreEqual(BRADEREX.GeneralSetup.BL.SR.Employee, (string)security.ViewBag.EntityName);
            }
        }

        /// <summary>Two users whose roles hold every right a user may be given, the first one's role with a four-eyes policy on the employee's
        /// create right, each save an employee through its repository (as its card does): the first one's opens its ticket for the process's
        /// step user, the other one's opens none.</summary>
        [TestMethod]
        public void EmployeeSaved_OpensTheTicketOfTheFourEyesPolicyOfTheUsersRole_NotOfAnotherRole()
        {
            // Substring(10) keeps the tail of the tick count; with an 18-digit count that is eight
            // digits, which end every code this test saves.
            var tag = DateTime.Now.Ticks.ToString().Substring(10);
            var create = FunctionalRightsContainer.FunctionalRightByType(typeof(EmployeeRights), typeof(MiroLin.Tech.BL.Security.Rights.CreateRight));
            var userIds = new int[2];
            // Declared outside the scopes because these ids are all that is carried from the setup
            // scope into the later ones.
            int approverId;
            short positionId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Clears any user left in the session, so the setup runs with no one signed in.
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var rights = IocContainer.Get<IFunctionalRightRepository>();
                var granted = new SecurityPolicy { Code = "EG" + tag, Description = "All rights" };
                // Adds each declared right a user may be given, reusing its stored row or storing
                // one first, so both initiators hold every manageable employee right.
                foreach (var r in IocContainer.Get<IDeclaredFunctionalRightManager>().GetAllDeclaredRights().Where(r => r.RightType == FunctionalRightType.IsManageByUser))
                    granted.FunctionalRights.Add(rights.Get(r.Id) ?? rights.Update(new FunctionalRight { Id = r.Id, Code = r.SimpleRight.Name, RightType = r.RightType }));
                // Reassigned to what the repository returns, so the roles below reference the
                // stored instance.
                granted = IocContainer.Get<IRepository<SecurityPolicy, long>>().Update(granted);
                var users = IocContainer.Get<IRepository<User, int>>();
                var approver = users.Update(new User { Code = "EA" + tag, Name = "Approver" });
                approverId = approver.Id;
                var process = new XEyeProcessDefinition { Code = "EP" + tag };
                // One step, order 1, with ApprovalType.Any and the approver as its only target
                // user; this is why the assertion below expects exactly that one active user.
                var step = new XEyeProcessOneStep { Owner = process, Order = 1, ApprovalType = ApprovalType.Any };
                step.TargetUsers.Add(approver);
                process.Steps.Add(step);
                var policy = new XEyePolicy { Code = "EQ" + tag, IsGlobal = true };
                var right = new XEyePolicyFuncRight { Owner = policy, Right = rights.Get(create.Id) };
                // The condition sets IsApplicAlwaysTrue and no entity condition, unlike the
                // conditioned test below; the process is stored as it is attached.
                right.Conds.Add(new XEyePolicyFuncRightCond { Owner = right, Process = IocContainer.Get<IRepository<XEyeProcessDefinition, long>>().Update(process), IsApplicAlwaysTrue = true });
                policy.Rights.Add(right);
                policy = IocContainer.Get<IRepository<XEyePolicy, long>>().Update(policy);
                for (var i = 0; i < 2; i++)
                {
                    // Only role 0 carries the four-eyes policy and role 1 gets null, so apart from
                    // codes the two users differ only in that policy.
                    var role = new UserRole { Code = "ER" + i + tag, Description = "Initiators", XEyePolicy = i == 0 ? policy : null };
                    role.SecurityPolicies.Add(granted);
                    var user = new User { Code = "EU" + i + tag, Name = "Initiator" };
                    user.UserRoles.Add(IocContainer.Get<IRepository<UserRole, int>>().Update(role));
                    userIds[i] = users.Update(user).Id;
                }
                // One position is stored up front so both employees refer to the same saved
                // position by id.
                positionId = IocContainer.Get<IRepository<PositionType, short>>().Update(new PositionType { Code = "EO" + tag, Description = "Position" }).Id;
            }
            // The flag's current value, put back in the finally block so later tests see it
            // unchanged even if a save throws.
            var forced = GlobalFlags.ForceSysCache2DCache;
            try
            {
                GlobalFlags.ForceSysCache2DCache = true; // no Redis here: the notifications are saved, not published
                // Each user saves in a scope of his own. These scopes leave the functional right
                // check on, so the save runs under the signed-in user's rights.
                for (var i = 0; i < 2; i++)
                    using (IocContainer.BeginScope())
                    {
                        IocContainer.Get<IUserSession>().CurrentUser = IocContainer.Get<IUserRepository>().GetWithExtenders(userIds[i]); // signed in
                        // Employee EE0 is saved by the user whose role has the policy and EE1 by
                        // the other; the index in the code tells them apart later.
                        IocContainer.Get<IRepository<Employee, int>>().Update(new Employee { Code = "EE" + i + tag, Position = IocContainer.Get<IRepository<PositionType, short>>().Get(positionId),
                            Contact = new ContactE { Person = { Last = "Smith" } } });
                    }
            }
            finally
            {
                GlobalFlags.ForceSysCache2DCache = forced;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var tickets = IocContainer.Get<IXEyeTicketRepository>();
                // Maps each tagged employee's code to its id as a string, the form the ticket
                // lookup takes; the two saved codes give two entries.
                var employees = IocContainer.Get<IRepository<Employee, int>>().Queryable.Where(e => e.Code.EndsWith(tag)).ToDictionary(e => e.Code, e => e.Id.ToString());
                // Single fails unless the ticket has exactly one active user, and that user must
                // be the approver.
                Assert.AreEqual(approverId, tickets.GetActiveTicket(typeof(Employee), employees["EE0" + tag]).GetActiveUsers().Single().Id);
                // The user whose role has no four-eyes policy must leave no active ticket.
                Assert.IsNull(tickets.GetActiveTicket(typeof(Employee), employees["EE1" + tag]));
            }
        }

        /// <summary>A user whose role's four-eyes policy pairs the employee's update right with an entity condition creates an employee
        /// (his session keeps the policy's pairs, their condition not loaded), then in a request of its own session edits it to meet the
        /// condition: the edit opens its ticket (the condition, kept from the first request's session, answered "Could not initialize proxy - no Session").</summary>
        [TestMethod]
        public void EmployeeEditedInALaterRequest_MeetingTheFourEyesCondition_OpensItsTicket()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(10);
            // This test pairs the update right, not the create right used by the test above.
            var update = FunctionalRightsContainer.FunctionalRightByType(typeof(EmployeeRights), typeof(MiroLin.Tech.BL.Security.Rights.UpdateRight));
            int userId, employeeId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                var rights = IocContainer.Get<IFunctionalRightRepository>();
                var granted = new SecurityPolicy { Code = "CG" + tag, Description = "All rights" };
                foreach (var r in IocContainer.Get<IDeclaredFunctionalRightManager>().GetAllDeclaredRights().Where(r => r.RightType == FunctionalRightType.IsManageByUser))
                    granted.FunctionalRights.Add(rights.Get(r.Id) ?? rights.Update(new FunctionalRight { Id = r.Id, Code = r.SimpleRight.Name, RightType = r.RightType }));
                // An internal filter on Employee, which the entity condition below carries.
                var filter = new EntityFilterParameters { Code = "CF" + tag, IsInternal = true }.SetPathAndSuffix(typeof(Employee), null);
                // The filter requires the code to contain X plus the tag. With tag 12345678, the
                // created code CE12345678 does not meet it, and the edited code CX12345678 does,
                // since it contains X12345678.
                filter.Filters.Add(new EntityFilterParameter(PropertyPathInfo.New<Employee>(e => e.Code)) { Owner = filter, Operator = FilterOperator.Contains, FilterPropertyValue = "X" + tag });
                var condition = IocContainer.Get<IRepository<EntityCondition, int>>().Update(new EntityCondition { Code = "CC" + tag, ClassId = MiroLin.Tools.ClassesByIdRegistry.GetIdByTypeAsStr(typeof(Employee)),
                    FilterParameters = IocContainer.Get<IEntityProjectionSettingsRepository<EntityFilterParameters>>().Update(filter) });
                var process = new XEyeProcessDefinition { Code = "CP" + tag };
                var step = new XEyeProcessOneStep { Owner = process, Order = 1, ApprovalType = ApprovalType.Any };
                step.TargetUsers.Add(IocContainer.Get<IRepository<User, int>>().Update(new User { Code = "CA" + tag, Name = "Approver" }));
                process.Steps.Add(step);
                var policy = new XEyePolicy { Code = "CQ" + tag, IsGlobal = true };
                // The update right's stored row, stored here first if it is missing.
                var right = new XEyePolicyFuncRight { Owner = policy, Right = rights.Get(update.Id) ?? rights.Update(new FunctionalRight { Id = update.Id, Code = update.SimpleRight.Name, RightType = update.RightType }) };
                // CheckType.Current with the entity condition as Applic ties this pair to the
                // filter above, instead of the always-true flag used by the other test.
                right.Conds.Add(new XEyePolicyFuncRightCond { Owner = right, Process = IocContainer.Get<IRepository<XEyeProcessDefinition, long>>().Update(process), CheckType = CheckType.Current, Applic = condition });
                policy.Rights.Add(right);
                var role = new UserRole { Code = "CR" + tag, Description = "Initiators", XEyePolicy = IocContainer.Get<IRepository<XEyePolicy, long>>().Update(policy) };
                role.SecurityPolicies.Add(IocContainer.Get<IRepository<SecurityPolicy, long>>().Update(granted));
                var user = new User { Code = "CU" + tag, Name = "Initiator" };
                user.UserRoles.Add(IocContainer.Get<IRepository<UserRole, int>>().Update(role));
                // Only the user's id leaves this scope; the next scope reloads the user with his
                // extenders.
                userId = IocContainer.Get<IRepository<User, int>>().Update(user).Id;
            }
            var forced = GlobalFlags.ForceSysCache2DCache;
            try
            {
                GlobalFlags.ForceSysCache2DCache = true; // no Redis here: the notifications are saved, not published
                using (IocContainer.BeginScope())
                {
                    IocContainer.Get<ISessionHelper>().Clear(); // each request its own session, as the site's
                    IocContainer.Get<IUserSession>().CurrentUser = IocContainer.Get<IUserRepository>().GetWithExtenders(userId); // signed in
                    // Created as the signed-in initiator in a cleared session, with a code that
                    // does not yet meet the condition.
                    employeeId = IocContainer.Get<IRepository<Employee, int>>().Update(new Employee { Code = "CE" + tag, Contact = new ContactE { Person = { Last = "Smith" } },
                        Position = IocContainer.Get<IRepository<PositionType, short>>().Update(new PositionType { Code = "CO" + tag, Description = "Position" }) }).Id;
                }
                // A second scope with its session cleared again, so the employee is loaded anew
                // rather than taken from the first request's session.
                using (IocContainer.BeginScope())
                {
                    IocContainer.Get<ISessionHelper>().Clear();
                    var employee = IocContainer.Get<IRepository<Employee, int>>().Get(employeeId);
                    // Renaming CE to CX makes the code contain X plus the tag, so this update
                    // meets the condition.
                    employee.Code = "CX" + tag;
                    IocContainer.Get<IRepository<Employee, int>>().Update(employee);
                }
            }
            finally
            {
                GlobalFlags.ForceSysCache2DCache = forced;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // An active ticket on the employee's id shows the edit met the paired condition.
                Assert.IsNotNull(IocContainer.Get<IXEyeTicketRepository>().GetActiveTicket(typeof(Employee), employeeId.ToString()));
            }
        }
    }
}

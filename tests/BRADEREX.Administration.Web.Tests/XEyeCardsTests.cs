/*
 * Tests the four-eyes policy and process cards by posting form fields through PostCard and then
 * reading the saved entities in a fresh scope. The policy test first saves a process and makes
 * sure the update right exists. It then posts a new policy whose Rights field pairs that right
 * with a URL-encoded condition list, and checks the stored right and condition. Finally it
 * serializes the stored right and posts an edit with it. The process test posts one new step row
 * naming a user and checks that user on the stored step.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using BRADEREX.Administration.Web.Controllers;
using BRADEREX.Administration.Web.Models.XEyePolicy;
using BRADEREX.Administration.Web.Models.XEyeProcess;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Tech.BL.XEye;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>The four-eyes policy card's rights tree as the card posts it (a right's id, then its URL-encoded condition pairs):
        /// the saved policy holds the right with the process its condition opens; its edit card posted again as it shows it keeps them.</summary>
        [TestMethod]
        public void XEyePolicyCard_SavesThePostedRightWithItsProcess()
        {
            var code = "X" + DateTime.Now.Ticks.ToString().Substring(8);
            // Resolves the update right of the process definition rights; its Id is the key that
            // is both stored and posted in the Rights field.
            var update = FunctionalRightsContainer.FunctionalRightByType(typeof(XEyeProcessDefinitionRights), typeof(MiroLin.Tech.BL.Security.Rights.UpdateRight));
            long processId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var rights = IocContainer.Get<IFunctionalRightRepository>();
                // The right is stored only when absent, so reruns against the same database do not
                // insert it twice.
                if (rights.Get(update.Id) == null)
                    rights.Update(new FunctionalRight { Id = update.Id, Code = update.SimpleRight.Name, RightType = update.RightType });
                processId = IocContainer.Get<IRepository<XEyeProcessDefinition, long>>().Update(new XEyeProcessDefinition { Code = code }).Id;
            }
            // The condition list is JSON escaped with Uri.EscapeDataString, so its quotes, braces
            // and colons stay inside the value of the "id=conds" pair. Its processId is the
            // process the assertion below expects on the stored condition.
            var conds = Uri.EscapeDataString("[{\"checkType\":0,\"processId\":" + processId + "}]");
            XEyePolicy policy;
            string posted;
            PostCard<XEyePolicyVM, long, XEyePolicyController>("XEyePolicy", new NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.Code", code },
                { "Entity.Description", "Policy" }, { "Entity.IsGlobal", "true" }, { "Entity.Rights", update.Id + "=" + conds } }, (c, e) => c.Create(e));
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Evicting the first-level cache makes the query below load the policy from the
                // database rather than return objects held by the session.
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // read as stored
                policy = IocContainer.Get<IRepository<XEyePolicy, long>>().Queryable.Single(p => p.Code == code);
                Assert.AreEqual(update.Id, policy.Rights.Single().Right.Id);
                Assert.AreEqual(processId, policy.Rights.Single().Conds.Single().Process.Id);
                // The edit posts the right as XEyePolicyFuncRight.Serialize renders the stored
                // one, so the second post repeats the stored rights, not the hand-built string.
                posted = update.Id + "=" + XEyePolicyFuncRight.Serialize(policy.Rights.Single());
            }
            // The edit gets the stored id both as the id value and as Entity.Id, together with the
            // stored Ver and a changed description.
            PostCard<XEyePolicyVM, long, XEyePolicyController>("XEyePolicy", new NameValueCollection { { "id", policy.Id.ToString() }, { "Entity.Id", policy.Id.ToString() },
                { "Entity.Ver", policy.Ver.ToString() }, { "Entity.Code", code }, { "Entity.Description", "Edited" }, { "Entity.IsGlobal", "true" }, { "Entity.Rights", posted } },
                (c, e) => c.Edit(policy.Id, e));
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache();
                policy = IocContainer.Get<IRepository<XEyePolicy, long>>().Queryable.Single(p => p.Code == code);
                Assert.AreEqual("Edited", policy.Description);
                Assert.AreEqual(processId, policy.Rights.Single().Conds.Single().Process.Id);
            }
        }

        /// <summary>The process card's steps table as its rows are posted (Entity.Steps[i], IsNewRow): the saved process holds its step
        /// with the step's user.</summary>
        [TestMethod]
        public void XEyeProcessCard_SavesThePostedStepWithItsUser()
        {
            var code = "Y" + DateTime.Now.Ticks.ToString().Substring(8);
            int userId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                userId = IocContainer.Get<IRepository<User, int>>().Update(new User { Code = code, Name = "Approver", Active = true }).Id;
            // Steps[0] with IsNewRow true and Id 0 is how a newly added table row is posted;
            // TargetUsers carries the user's id as text.
            PostCard<XEyeProcessDefinitionVM, long, XEyeProcessDefinitionController>("XEyeProcessDefinition", new NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" },
                { "Entity.Code", code }, { "Entity.Steps[0].IsNewRow", "true" }, { "Entity.Steps[0].Id", "0" }, { "Entity.Steps[0].Order", "1" },
                { "Entity.Steps[0].ApprovalType", "Any" }, { "Entity.Steps[0].TargetUsers", userId.ToString() } }, (c, e) => c.Create(e));
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // read as stored
                var step = IocContainer.Get<IRepository<XEyeProcessDefinition, long>>().Queryable.Single(p => p.Code == code).Steps.Single();
                Assert.AreEqual(userId, step.TargetUsers.Single().Id);
            }
        }
    }
}

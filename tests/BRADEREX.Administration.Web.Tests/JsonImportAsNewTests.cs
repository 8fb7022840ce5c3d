/*
 * Exports one stored entity to JSON and imports it back through the model the import dialog posts,
 * then checks what was stored. ImportAsNew does the export and the import in two separate IoC
 * scopes with functional-right checks off, asserts that the item's result is Succeeded and returns
 * the model. Each test stores its source entity in a scope of its own, calls ImportAsNew, and in a
 * further scope compares the copy or the replaced entity with the source. Codes carry a tick
 * suffix, so queries on StartsWith(tag) find only this run's source and copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALRIMEX.Web.Main.Models.DashboardModels;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Alerts;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>The record exported by its list's export of checked records, imported as New under the new code as the import dialog posts it.</summary>
        private static JsonImportDetailsModel ImportAsNew<T>(object id, string newCode, ImportActionEnum action = ImportActionEnum.New)
        {
            // Declared outside the scope so that the exported text outlives the scope that
            // produced it.
            string json;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                json = JSONImportExportHelper.ExportEntitiesJSON(typeof(T), new[] { id });
            var model = new JsonImportDetailsModel { ContainerType = typeof(T).FullName };
            // The item is keyed by the id's string form, so a long 42 gives "42"; the assertion
            // below reads the item back under the same key.
            model.Items[id.ToString()] = new JsonImportDetailsModelItem { ActionForEntity = action, NewCode = newCode };
            // The import runs in a fresh scope, apart from the one used for the export.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                JSONImportExportHelper.ImportEntitiesJSON(typeof(T), json, model, new ImportContext());
            // When the result is not Succeeded, the failure message joins every item's error
            // messages with "; ".
            Assert.AreEqual(JsonImportResult.Succeeded, model.Items[id.ToString()].ImportResult, string.Join("; ", model.Items.Values.SelectMany(i => i.ImportErrorMessages)));
            // The model is returned so that callers, such as the dashboard test, can inspect its
            // items.
            return model;
        }

        /// <summary>A security policy imported as New is stored under the new code with its own right and condition; the source keeps its condition
        /// (the copy had no rights, the source's code, and took the source's condition row).</summary>
        [TestMethod]
        public void JsonImportAsNew_OfASecurityPolicy_StoresItsOwnRightsAndCondition()
        {
            // For an 18-digit tick count, Substring(8) keeps the last 10 digits, so the tag is
            // "JP" followed by 10 digits.
            var tag = "JP" + DateTime.Now.Ticks.ToString().Substring(8);
            // The update right of the process-definition rights, looked up in the functional
            // rights container by its two types.
            var update = FunctionalRightsContainer.FunctionalRightByType(typeof(MiroLin.Tech.BL.XEye.XEyeProcessDefinitionRights), typeof(MiroLin.Tech.BL.Security.Rights.UpdateRight));
            // The condition's id is kept so it can be compared with the copy's condition below.
            int conditionId = NewCondition(tag);
            long id;
            // If the right has no stored row, one is stored with the container's id, name and
            // type, so that the policy below can refer to a stored right.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                if (IocContainer.Get<IFunctionalRightRepository>().Get(update.Id) == null)
                    IocContainer.Get<IFunctionalRightRepository>().Update(new FunctionalRight { Id = update.Id, Code = update.SimpleRight.Name, RightType = update.RightType });
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The right is read again in the new scope, so the policy refers to a row loaded
                // there.
                var right = IocContainer.Get<IFunctionalRightRepository>().Get(update.Id);
                var policy = new SecurityPolicy { Code = tag, Description = "Policy", IsDenyOnly = true };
                policy.FunctionalRights.Add(right);
                // The condition row ties the policy as owner to the right and to the stored
                // condition.
                policy.Conds.Add(new FunctionalRightForPolicyCond { Owner = policy, FunctionalRight = right, Applic = IocContainer.Get<IRepository<EntityCondition, int>>().Get(conditionId) });
                id = IocContainer.Get<IRepository<SecurityPolicy, long>>().Update(policy).Id;
            }
            // The copy is imported under tag + "N", so both the source and the copy begin with
            // tag.
            ImportAsNew<SecurityPolicy>(id, tag + "N");
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var policies = IocContainer.Get<IRepository<SecurityPolicy, long>>().Queryable.Where(p => p.Code.StartsWith(tag)).ToList();
                // Single throws unless exactly one policy has the new code.
                var copy = policies.Single(p => p.Code == tag + "N");
                Assert.AreEqual(update.Id, copy.FunctionalRights.Single().Id);
                // The copy's single condition row must point to the same condition as the
                // source's.
                Assert.AreEqual(conditionId, copy.Conds.Single().Applic.Id);
                // The source must still have exactly one condition row after the import.
                Assert.AreEqual(1, policies.Single(p => p.Id == id).Conds.Count);
            }
        }

        /// <summary>A security policy imported with Replace from its own export keeps one condition row (a second one was added).</summary>
        [TestMethod]
        public void JsonImportReplace_OfASecurityPolicy_KeepsOneConditionRow()
        {
            var tag = "JR" + DateTime.Now.Ticks.ToString().Substring(8);
            var update = FunctionalRightsContainer.FunctionalRightByType(typeof(MiroLin.Tech.BL.XEye.XEyeProcessDefinitionRights), typeof(MiroLin.Tech.BL.Security.Rights.UpdateRight));
            int conditionId = NewCondition(tag);
            long id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                if (IocContainer.Get<IFunctionalRightRepository>().Get(update.Id) == null)
                    IocContainer.Get<IFunctionalRightRepository>().Update(new FunctionalRight { Id = update.Id, Code = update.SimpleRight.Name, RightType = update.RightType });
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var right = IocContainer.Get<IFunctionalRightRepository>().Get(update.Id);
                var policy = new SecurityPolicy { Code = tag, Description = "Policy", IsDenyOnly = true };
                policy.FunctionalRights.Add(right);
                policy.Conds.Add(new FunctionalRightForPolicyCond { Owner = policy, FunctionalRight = right, Applic = IocContainer.Get<IRepository<EntityCondition, int>>().Get(conditionId) });
                id = IocContainer.Get<IRepository<SecurityPolicy, long>>().Update(policy).Id;
            }
            // With Replace and no new code, the import writes over the source policy itself.
            ImportAsNew<SecurityPolicy>(id, null, ImportActionEnum.Replace);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.AreEqual(conditionId, IocContainer.Get<IRepository<SecurityPolicy, long>>().Get(id).Conds.Single().Applic.Id);
        }

        /// <summary>A user imported as New gets a private profile of his own (he was stored with the source's, read from the file).</summary>
        [TestMethod]
        public void JsonImportAsNew_OfAUser_GivesHimAPrivateProfileOfHisOwn()
        {
            var code = "JU" + DateTime.Now.Ticks.ToString().Substring(8);
            var user = new User { Code = code, Description = code };
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                IocContainer.Get<IUserRepository>().Update(new EntityWithExtenders<User, int> { Entity = user }.AddExtender(new UserTechInfo { Master = user }));
            // user.Id is read from the object that was passed to Update.
            ImportAsNew<User>(user.Id, code + "N");
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var users = IocContainer.Get<IRepository<User, int>>().Queryable.Where(u => u.Code.StartsWith(code)).ToList();
                // Only a user whose private profile differs from the source's is selected, and it
                // must be the copy; if both shared one profile, Single would find no match and
                // throw.
                Assert.AreEqual(code + "N", users.Single(u => u.PrivateProfile.Id != users.Single(s => s.Code == code).PrivateProfile.Id).Code);
            }
        }

        /// <summary>A role imported as New is stored under the new code with its policy (it failed: "Value cannot be null", its users read as null).</summary>
        [TestMethod]
        public void JsonImportAsNew_OfARole_StoresItWithItsPolicy()
        {
            var tag = "JR" + DateTime.Now.Ticks.ToString().Substring(8);
            int id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var role = new UserRole { Code = tag, Description = "Role" };
                // Update returns the stored policy, which is then added to the role; both use the
                // same tag as their code.
                role.SecurityPolicies.Add(IocContainer.Get<IRepository<SecurityPolicy, long>>().Update(new SecurityPolicy { Code = tag, Description = "Policy" }));
                id = IocContainer.Get<IRepository<UserRole, int>>().Update(role).Id;
            }
            ImportAsNew<UserRole>(id, tag + "N");
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.AreEqual(tag, IocContainer.Get<IRepository<UserRole, int>>().Queryable.Single(r => r.Code == tag + "N").SecurityPolicies.Single().Code);
        }

        /// <summary>An alert imported as New runs on a job of its own (it shared the source's job).</summary>
        [TestMethod]
        public void JsonImportAsNew_OfAnAlert_GivesItAJobOfItsOwn()
        {
            var tag = "JA" + DateTime.Now.Ticks.ToString().Substring(8);
            int id;
            long jobId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // The job's handler is the alert job handler; its handler name and schedule are
                // compared with the copy's job below.
                jobId = IocContainer.Get<IHeavyJobRepository>().Update(new HeavyJob { HandlerName = typeof(AlertDefinitionJobHandler).FullName, CronSchedule = "0 0 6 * * ?" }, true, false).Id;
                // ClassId is the registry's string id for the User type; the job is read back
                // through the generic repository before it is assigned.
                id = IocContainer.Get<IRepository<AlertDefinition, int>>().Update(new AlertDefinition { Code = tag, ClassId = MiroLin.Tools.ClassesByIdRegistry.GetIdByTypeAsStr(typeof(User)),
                    Job = IocContainer.Get<IRepository<HeavyJob, long>>().Get(jobId) }).Id;
            }
            ImportAsNew<AlertDefinition>(id, tag + "N");
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var job = IocContainer.Get<IRepository<AlertDefinition, int>>().Queryable.Single(a => a.Code == tag + "N").Job;
                // The copy's job must be a different row from the source's job.
                Assert.AreNotEqual(jobId, job.Id);
                // Handler name and schedule are compared as one string, so a failure shows both
                // values.
                Assert.AreEqual(typeof(AlertDefinitionJobHandler).FullName + " 0 0 6 * * ?", job.HandlerName + " " + job.CronSchedule);
            }
        }

        /// <summary>A dashboard's file (a model of it) is imported by the item the dialog lists for its exported id, under the new name (its item
        /// was left NoChanges and the dashboard stored under its own name by an item "0").</summary>
        [TestMethod]
        public void JsonImportAsNew_OfADashboard_TakesTheDialogsItemForItsId()
        {
            RegisterSessionStorage();
            var tag = "JD" + DateTime.Now.Ticks.ToString().Substring(8);
            long id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                CreateController("Administration", "Dashboard", "Index"); // signed in
                // One column holding one portlet of type NotDefined; SaveEditedDashboard returns
                // the stored dashboard, whose id is exported.
                id = new DashboardModel { Name = tag, Columns = 1, Portlets = new List<List<PortletModel>> { new List<PortletModel> { new PortletModel { Type = PortletType.NotDefined } } } }
                    .SaveEditedDashboard().Id;
            }
            JsonImportDetailsModel model;
            FluentSecurity.SecurityConfigurator.Configure(c => c.Advanced.IgnoreMissingConfiguration()); // the model's tasks read the site's security, as in ProfileAndSearchCardsTests
            // The finally block sets FluentSecurity's private static _current back to null through
            // reflection, so the configuration does not carry over into other tests even if the
            // import's assertion throws.
            try { model = ImportAsNew<Dashboard>(id, tag + "N"); }
            finally { typeof(FluentSecurity.SecurityConfiguration).GetField("_current", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null); }
            // The model must hold only the item added for the exported id.
            Assert.AreEqual(1, model.Items.Count);
            using (IocContainer.BeginScope())
                Assert.AreEqual(1, IocContainer.Get<IRepository<Dashboard, long>>().Queryable.Count(d => d.Name == tag + "N"));
        }
    }
}

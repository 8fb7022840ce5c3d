using System;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using BRADEREX.Administration.Web.Controllers;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Alerts;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.ViewModelConfiguration;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>The security cards' sets as the site posts them (the multi-select lookups' ids): a user created with a role holds
        /// the role, a role created with a policy and the user (its Users page) holds the policy, and the user holds that role too.</summary>
        [TestMethod]
        public void SecurityCards_SaveThePostedRolesOfAUserAndPoliciesAndUsersOfARole()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            int roleId;
            long policyId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                roleId = IocContainer.Get<IRepository<UserRole, int>>().Update(new UserRole { Code = "R" + tag, Description = "Role" }).Id;
                policyId = IocContainer.Get<IRepository<SecurityPolicy, long>>().Update(new SecurityPolicy { Code = "P" + tag, Description = "Policy", IsGlobal = true }).Id;
            }
            PostCard<User, int, UserController>("User", new NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.Code", "U" + tag },
                { "Entity.Description", "User" }, { "Entity.NewPassword", "Card-pass1" }, { "Entity.NewPassword2", "Card-pass1" }, { "Entity.UserRoles", roleId.ToString() },
                { "Extenders[0].Value.Id", "0" }, { "Extenders[0].Value.LocalCultureID", "English" } }, (c, e) => c.Create(e));
            int userId;
            using (IocContainer.BeginScope())
                userId = IocContainer.Get<IRepository<User, int>>().Queryable.Single(u => u.Code == "U" + tag).Id;
            PostCard<UserRole, int, UserRoleController>("UserRole", new NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.Code", "Q" + tag },
                { "Entity.Description", "Role" }, { "Entity.SecurityPolicies", policyId.ToString() }, { "Entity.Users", userId.ToString() } }, (c, e) => c.Create(e));
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var user = IocContainer.Get<IRepository<User, int>>().Queryable.Single(u => u.Code == "U" + tag);
                CollectionAssert.AreEquivalent(new[] { "R" + tag, "Q" + tag }, user.UserRoles.Select(r => r.Code).ToList());
                Assert.IsNotNull(user.PrivateProfile); // his lists read their settings from it
                Assert.AreEqual(policyId, IocContainer.Get<IRepository<UserRole, int>>().Queryable.Single(r => r.Code == "Q" + tag).SecurityPolicies.Single().Id);
            }
        }

        /// <summary>The security cards' sets are on their cards as their controllers configure them (the card configurator with the
        /// controller's parameters of a create card): the user's roles, the role's policies and users, the four-eyes policy's rights tree are in
        /// none of the cards' exclude lists.</summary>
        [TestMethod]
        public void SecurityCards_KeepTheirSetsOnTheCard()
        {
            var cards = new[] { new object[] { "User", typeof(Models.User.UserViewModelConfigurator), "UserRoles" },
                new object[] { "UserRole", typeof(Models.UserRole.UserRoleViewModelConfigurator), "SecurityPolicies", "Users" },
                new object[] { "XEyePolicy", typeof(Models.XEyePolicy.XEyePolicyViewModelConfigurator), "Rights" } };
            using (IocContainer.BeginScope())
            {
                var parameters = cards.Select(card => typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetMethod("GetVMVariationParameters", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(CreateController("Administration", (string)card[0], "Create"), new object[] { true, "" })).ToList();
                for (var i = 0; i < cards.Length; i++)
                    using (var configurator = ViewModelFactory.CreateViewModelConfigurator((Type)cards[i][1], (BaseViewModelVariationParameters)parameters[i]))
                    {
                        configurator.Apply();
                        var excluded = ViewModelFactory.GetViewModelConfigurationTypeFrom(configurator).ExcludePropertyiesDescriptors.Select(d => d.OwnerPropertyName + "." + d.PropertyName).ToList();
                        foreach (string set in cards[i].Skip(2))
                            CollectionAssert.DoesNotContain(excluded, "Entity." + set, set);
                    }
            }
        }

        /// <summary>The security policy's conditions dialog asked with the pairs already chosen (their JSON, as the card sends them) lists them.</summary>
        [TestMethod]
        public void SecurityPolicyConditionsDialog_ListsTheChosenPairs()
        {
            var update = FunctionalRightsContainer.FunctionalRightByType(typeof(MiroLin.Tech.BL.XEye.XEyeProcessDefinitionRights), typeof(MiroLin.Tech.BL.Security.Rights.UpdateRight));
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var rights = IocContainer.Get<IFunctionalRightRepository>();
                if (rights.Get(update.Id) == null)
                    rights.Update(new FunctionalRight { Id = update.Id, Code = update.SimpleRight.Name, RightType = update.RightType });
                var controller = (SecurityPolicyController)CreateController("Administration", "SecurityPolicy", "GetSetupConditionsModal");
                var result = (MiroLin.Web.Controllers.Tools.IxnedorPartialViewResultFasade)controller.GetSetupConditionsModal(MiroLin.Tools.ClassesByIdRegistry.GetIdByTypeAsStr(typeof(MiroLin.Tech.BL.XEye.XEyeProcessDefinition)),
                    update.Id, "[\"Both\",\"Initial\"]", "[{\"Id\":0,\"CheckType\":0,\"Applic\":null,\"IsNotApplic\":false,\"Avail\":null,\"IsNotAvail\":false}," +
                    "{\"Id\":7,\"CheckType\":1,\"Applic\":\"3\",\"IsNotApplic\":true,\"Avail\":\"4\",\"IsNotAvail\":false}]");

                var pairs = (System.Collections.Generic.List<SecPolCondsPair>)result.Model;
                Assert.AreEqual(2, pairs.Count);
                Assert.AreEqual(CheckType.Initial, pairs[1].CheckType);
                Assert.AreEqual("3", pairs[1].Applic);
                Assert.IsTrue(pairs[1].IsNotApplic);
                Assert.AreEqual("4", pairs[1].Avail);
            }
        }

        /// <summary>The security policy card's rights tree as the card posts it (a right's id, then its URL-encoded condition pairs, as the
        /// four-eyes policy's): the saved policy holds the right with its condition; its edit card posted again as it draws it keeps them
        /// (Rights was a read-only projection: 500 MissingMethodException).</summary>
        [TestMethod]
        public void SecurityPolicyCard_SavesThePostedRightWithItsCondition()
        {
            var code = "SP" + DateTime.Now.Ticks.ToString().Substring(8);
            var update = FunctionalRightsContainer.FunctionalRightByType(typeof(MiroLin.Tech.BL.XEye.XEyeProcessDefinitionRights), typeof(MiroLin.Tech.BL.Security.Rights.UpdateRight));
            int conditionId = NewCondition(code);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                if (IocContainer.Get<IFunctionalRightRepository>().Get(update.Id) == null)
                    IocContainer.Get<IFunctionalRightRepository>().Update(new FunctionalRight { Id = update.Id, Code = update.SimpleRight.Name, RightType = update.RightType });
            var form = new NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.Code", code }, { "Entity.Description", "Policy" }, { "Entity.IsDenyOnly", "true" },
                { "Entity.Rights", update.Id + "=" + Uri.EscapeDataString("[{\"checkType\":0,\"applic\":\"" + conditionId + "\"}]") } };
            PostCard<SecurityPolicy, long, SecurityPolicyController>("SecurityPolicy", form, (c, e) => c.Create(e));
            var id = CheckStored();
            PostCard<SecurityPolicy, long, SecurityPolicyController>("SecurityPolicy", form, (c, e) => c.Edit(id, e));
            CheckStored();

            long CheckStored() // the policy as stored holds the right and its condition; the form takes the policy's edit card's values
            {
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    IocContainer.Get<ISessionHelper>().Evict1stLevelCache();
                    var policy = IocContainer.Get<IRepository<SecurityPolicy, long>>().Queryable.Single(p => p.Code == code);
                    Assert.AreEqual(update.Id, policy.FunctionalRights.Single().Id);
                    Assert.AreEqual(conditionId, policy.Conds.Single().Applic.Id);
                    Assert.AreEqual(update.Id, policy.Conds.Single().FunctionalRight.Id);
                    form["id"] = form["Entity.Id"] = policy.Id.ToString();
                    form["Entity.Ver"] = policy.Ver.ToString();
                    form["Entity.Rights"] = update.Id + "=" + FunctionalRightForPolicy.Serialize(policy.Rights.Single());
                    return policy.Id;
                }
            }
        }

        /// <summary>Binds the posted form as the site's model binder binds the card's parameter "entity", and saves it through the card's action
        /// (signed in as the stored user given, else as none).</summary>
        private static void PostCard<T, TId, TController>(string name, NameValueCollection form, Func<TController, EntityWithExtenders<T, TId>, ActionResult> create, int? signedInUserId = null)
            where T : class, IEntity<TId> where TId : IEquatable<TId> where TController : Controller
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = (TController)CreateController("Administration", name, "Create", form);
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                var card = BindCard<T, TId>(controller);
                // the revision names the signed-in user: the test's own user is not stored
                IocContainer.Get<IUserSession>().CurrentUser = signedInUserId == null ? null : IocContainer.Get<IUserRepository>().GetWithExtenders(signedInUserId.Value);
                var result = create(controller, card);
                Assert.IsInstanceOfType(result, typeof(RedirectToRouteResult), string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage + e.Exception?.Message)));
            }
        }

        /// <summary>The card's parameter "entity" bound from the controller's posted form as the site's model binder binds it.</summary>
        private static EntityWithExtenders<T, TId> BindCard<T, TId>(Controller controller) where T : class, IEntity<TId> where TId : IEquatable<TId>
        {
            ModelBinders.Binders.DefaultBinder = new MiroLin.Web.Binders.ConfigurableModelBinder(); // the site's binders (Global.asax)
            ModelBinders.Binders[typeof(DateTime)] = ModelBinders.Binders[typeof(DateTime?)] = new MiroLin.Web.Binders.DateTimeModelBinder();
            ModelBinders.Binders[typeof(System.Collections.Generic.IDictionary<Type, IEntityExtender>)] = new MiroLin.Web.Binders.ExtendersBinder();
            var type = typeof(EntityWithExtenders<T, TId>);
            var binding = new ModelBindingContext { ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, type), ModelName = "entity", FallbackToEmptyPrefix = true,
                ModelState = controller.ModelState, ValueProvider = new ValueProviderCollection { new FormValueProvider(controller.ControllerContext) } };
            var card = (EntityWithExtenders<T, TId>)ModelBinders.Binders.GetBinder(type).BindModel(controller.ControllerContext, binding);
            Assert.IsTrue(controller.ModelState.IsValid, string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage + e.Exception?.Message)));
            return card;
        }

        /// <summary>Two alert cards posted with the same target user (the multi-select lookup's id) and saved through the card, signed in as
        /// that user: each alert has its job (made by the card's save) and keeps the user (a user is the target of many alerts).</summary>
        [TestMethod]
        public void AlertCards_SaveTheirJobAndKeepTheirPostedTargetUser()
        {
            var tag = DateTime.Now.Ticks.ToString().Substring(8);
            int userId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                userId = IocContainer.Get<IRepository<User, int>>().Update(new User { Code = "T" + tag, Name = "Target", Active = true }).Id;
            foreach (var code in new[] { "A" + tag, "B" + tag })
                PostCard<AlertDefinition, int, AlertDefinitionController>("AlertDefinition", new NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.Code", code },
                    { "Entity.ClassId", MiroLin.Tools.ClassesByIdRegistry.GetIdByTypeAsStr(typeof(User)) }, { "Entity.Job.CronSchedule", "0 0 6 * * ?" },
                    { "Entity.DeliveryType", "Notification" }, { "Entity.Content.Title", code }, { "Entity.TargetUsers", userId.ToString() } }, (c, e) => c.Create(e), userId);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                foreach (var code in new[] { "A" + tag, "B" + tag })
                {
                    var alert = IocContainer.Get<IRepository<AlertDefinition, int>>().Queryable.Single(a => a.Code == code);
                    Assert.AreEqual(typeof(AlertDefinitionJobHandler).FullName, alert.Job.HandlerName);
                    Assert.AreEqual(userId, alert.TargetUsers.Single().Id);
                }
        }
    }
}

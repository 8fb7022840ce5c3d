/*
 * Tests of the conditions a validator holds. NewCondition stores a condition for the ExportFolder
 * class and returns its id. The first test posts a create card through PostCard with the
 * conditions in one comma-separated field and checks the stored validator's condition ids. It then
 * renders the validator's edit card into a StringWriter and looks for both ids in the conditions'
 * select. The second test stores two validators holding one condition and then asks the store
 * which validators hold it.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.Administration.Web.Controllers;
using BRADEREX.Administration.Web.Models.UserValidator;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Validation;
using MiroLin.Tools;

namespace BRADEREX.Administration.Web.Tests
{
    public partial class AdministrationWebTests
    {
        /// <summary>
        /// Each call runs in its own scope with functional right checks off, and the id is read
        /// from the entity that Update returns.
        /// </summary>
        private static int NewCondition(string code)
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                return IocContainer.Get<IRepository<EntityCondition, int>>().Update(new EntityCondition { Code = code, ClassId = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(ExportFolder)) }).Id;
        }

        /// <summary>A validator's create card posted with two conditions (the multi-select lookup's ids, as its TargetUsers) stores them, and its
        /// edit card draws them chosen (the binder took the ids for an enum set: refused; the card drew them as one: 500).</summary>
        [TestMethod]
        public void UserValidatorCard_WithTwoConditions_StoresThemAndDrawsThemOnItsEditCard()
        {
            var tag = "UV" + DateTime.Now.Ticks.ToString().Substring(8);
            // The two conditions get distinct codes, A and B before the tag, so they are two
            // records with two ids.
            int first = NewCondition("A" + tag), second = NewCondition("B" + tag);
            // These are the form's values as the card posts them: with ids 12 and 13, Entity.Conds
            // is "12,13", the single field the multi-select lookup sends.
            PostCard<UserValidatorVM, long, UserValidatorController>("UserValidator", new NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.Code", tag },
                { "Entity.ClassId", ClassesByIdRegistry.GetIdByTypeAsStr(typeof(ExportFolder)) }, { "Entity.Behaviour", "CanSave" }, { "Entity.Message", "No " + tag },
                { "Entity.Conds", first + "," + second } }, (c, e) => c.Create(e));
            long id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                // Single also fails if the post stored the validator twice or not at all.
                var validator = IocContainer.Get<IRepository<UserValidator, long>>().Queryable.Single(v => v.Code == tag);
                // The check ignores the order in which the conditions come back.
                CollectionAssert.AreEquivalent(new[] { first, second }, validator.Conds.Select(c => c.Id).ToList());
                id = validator.Id;
            }

            // The metadata provider is global, so it is kept here and restored in finally, with
            // HttpContext.Current cleared.
            var metadata = ModelMetadataProviders.Current;
            ModelMetadataProviders.Current = new MiroLin.Web.ViewModelConfiguration.Metadata.EntityModelMetadataProvider(); // the site's (Global.asax): the card as its configurator draws it
            var drawn = new System.IO.StringWriter();
            try
            {
                using (IocContainer.BeginScope())
                using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                {
                    var controller = (UserValidatorController)CreateController("Administration", "UserValidator", "Edit");
                    typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // the test's App.config kept once System.Web starts
                    // Code run while the view renders can read HttpContext.Current, so it is given
                    // a request for the edit address.
                    System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Administration/UserValidator/Edit", ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));
                    var routes = new System.Web.Routing.RouteCollection();
                    ALRIMEX.Web.Main.App_Start.RouteConfig.RegisterRoutes(routes);
                    controller.Url = new UrlHelper(controller.ControllerContext.RequestContext, routes);
                    ViewEngines.Engines.Clear(); // the site's views, its editor templates precompiled or in Views/Shared
                    ViewEngines.Engines.Add(new ALRIMEX.Web.Tests.SiteViews());
                    ViewEngines.Engines.Add(new RazorGenerator.Mvc.CompositePrecompiledMvcEngine(new RazorGenerator.Mvc.PrecompiledViewAssembly(typeof(ALRIMEX.Web.Main.Startup).Assembly)) { ViewLocationCache = DefaultViewLocationCache.Null });
                    // ExecuteResult writes the page to the response output, which is captured in
                    // drawn.
                    controller.HttpContext.Response.Output = drawn;
                    controller.Edit(id).ExecuteResult(controller.ControllerContext);
                }
            }
            finally { ModelMetadataProviders.Current = metadata; System.Web.HttpContext.Current = null; }
            // The lazy [\s\S]*? stops at the first </select> after the conditions' own select, so
            // options of other selects are not counted. With no such select the match is empty and
            // both checks fail.
            var select = System.Text.RegularExpressions.Regex.Match(drawn.ToString(), "<select id=\"Entity_Conds\"[^>]*name=\"Entity.Conds\"[\\s\\S]*?</select>").Value;
            // Each condition id must appear as an option value inside that select.
            StringAssert.Contains(select, "value=\"" + first + "\"");
            StringAssert.Contains(select, "value=\"" + second + "\"");
        }

        /// <summary>Two validators hold the same condition (a condition is shared, as by alert definitions and ticket templates): the stored
        /// validators holding it are both (one-to-many on the condition's row, the second saved with it took it from the first).</summary>
        [TestMethod]
        public void UserValidators_ShareACondition()
        {
            var tag = "US" + DateTime.Now.Ticks.ToString().Substring(8);
            var conditionId = NewCondition(tag);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                foreach (var code in new[] { "A" + tag, "B" + tag })
                {
                    var validator = new UserValidator { Code = code, ClassId = ClassesByIdRegistry.GetIdByTypeAsGuid(typeof(ExportFolder)), Message = code };
                    // Both validators get the same condition object, loaded by id in this scope,
                    // and both are saved within this one scope.
                    validator.Conds.Add(IocContainer.Get<IRepository<EntityCondition, int>>().Get(conditionId));
                    IocContainer.Get<IRepository<UserValidator, long>>().Update(validator);
                }
            // The query runs in a fresh scope against the store. Every validator whose conditions
            // include the id must come back, so a condition kept by only one of them fails the
            // check.
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                CollectionAssert.AreEquivalent(new[] { "A" + tag, "B" + tag },
                    IocContainer.Get<IRepository<UserValidator, long>>().Queryable.Where(v => v.Conds.Any(c => c.Id == conditionId)).Select(v => v.Code).ToList());
        }
    }
}

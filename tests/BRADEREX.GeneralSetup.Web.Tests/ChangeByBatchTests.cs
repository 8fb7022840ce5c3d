/*
 * Tests of the change-by-batch confirm action. Records are created in one scope, and the confirm
 * action is invoked in a second scope with the form the site posts: the chosen ids under
 * model.Ids, plus the card's fields and their _IsToChange flags. The stored values are then read
 * back in a third scope. Bound binds the action's entity and model parameters from the request, as
 * the action invoker would, using the site's metadata provider and binder. The first test also
 * renders the result view from the kept controller context.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using ALRIMEX.Web.Tests;
using BRADEREX.GeneralSetup.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Web.BatchUpdate;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    public partial class GridTests
    {
        /// <summary>Two banks chosen on the list, their description changed on the change-by-batch card (DefaultChangeByBatchCard): its
        /// ids and fields posted as the site posts them to ChangeByBatchConfirm store the new description on both, and the result page
        /// (BatchUpdateResults) is rendered.</summary>
        [TestMethod]
        public void BankList_ChangeByBatch_ChangesTheDescriptionOfTheChosenBanks()
        {
            var code = "BB" + DateTime.Now.Ticks.ToString().Substring(8);
            int[] ids;
            // The result and the context are kept outside the call's scope so the view can be
            // rendered after the stored values are checked.
            MiroLin.Web.Controllers.Tools.IxnedorViewResultFasade result;
            ControllerContext context;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                // The suffixes A and B give the two banks distinct codes, for example
                // "BB5678901234A" and "BB5678901234B".
                ids = new[] { "A", "B" }.Select(s => IocContainer.Get<IRepository<Bank, int>>().Update(new Bank { Code = code + s, Description = "Before" }).Id).ToArray();
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = CreateController("Common", "Bank", "ChangeByBatchConfirm");
                var form = controller.Request.Form; // the card's fields (the site's DefaultChangeByBatchCard)
                foreach (var id in ids)
                    form.Add("model.Ids", id.ToString());
                form["Entity.Code"] = "";
                // Only Description is flagged to change; Code and Notes are posted empty and
                // unflagged, as the card posts fields left alone.
                form["Entity.Description_IsToChange"] = "true";
                form["Entity.Description"] = "Changed by batch";
                form["Entity.Notes"] = "";
                form["Entity.Id"] = "0";
                form["Entity.Ver"] = "0";
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                context = controller.ControllerContext;
                result = (MiroLin.Web.Controllers.Tools.IxnedorViewResultFasade)Call(controller, "ChangeByBatchConfirm", Bound(controller, "entity", typeof(EntityWithExtenders<Bank, int>)),
                    Bound(controller, "model", typeof(BatchUpdateModel<int>)));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                CollectionAssert.AreEqual(new[] { "Changed by batch", "Changed by batch" },
                    ids.Select(id => IocContainer.Get<IRepository<Bank, int>>().Get(id).Description).ToArray());
            Assert.AreEqual("BatchUpdateResults", result.ViewName);
            // The page is rendered with the controller context kept from the call's scope.
            var page = SiteViews.Render(context, result.ViewName, result.ViewData);
            foreach (var id in ids)
                StringAssert.Contains(page, "<td>" + id + "</td>");
            // Splitting on "OK" yields one more piece than there are occurrences, for example "a
            // OK b OK c" gives three pieces; so two banks must produce exactly two. The page is
            // the failure message.
            Assert.AreEqual(2, page.Split(new[] { "OK" }, StringSplitOptions.None).Length - 1, page);
        }

        /// <summary>A non-resident company changed by batch with its box chosen to change and unticked (a box posts nothing then, the
        /// card posts its name among its drawn boxes) is stored resident; it answered NothingToChange.</summary>
        [TestMethod]
        public void CompanyList_ChangeByBatch_StoresAnUntickedBoxAsFalse()
        {
            int id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                id = IocContainer.Get<IRepository<Company, int>>().Update(new Company { Code = "BN" + DateTime.Now.Ticks.ToString().Substring(8), Description = "Non-resident", NonResident = true }).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = CreateController("Common", "Company", "ChangeByBatchConfirm");
                var form = controller.Request.Form;
                // One chosen id goes in through the indexer, as a single value.
                form["model.Ids"] = id.ToString();
                form["Entity.NonResident_IsToChange"] = "true";
                // No Entity.NonResident value is posted, as an unticked checkbox posts nothing.
                // Naming the box in DrawnBoxes together with its _IsToChange flag is what makes
                // its absence count as false.
                form["DrawnBoxes"] = "Entity.NonResident";
                form["Entity.Id"] = "0";
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                Call(controller, "ChangeByBatchConfirm", Bound(controller, "entity", typeof(EntityWithExtenders<Company, int>)), Bound(controller, "model", typeof(BatchUpdateModel<int>)));
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                Assert.IsFalse(IocContainer.Get<IRepository<Company, int>>().Get(id).NonResident);
        }

        /// <summary>An action's parameter bound from the request (its form, route and query) by the site's binder, as the action invoker binds it.</summary>
        private static object Bound(Controller controller, string name, Type type)
        {
            // The process-wide metadata provider and default binder are replaced with the site's
            // on each call, and they stay set after the test.
            ModelMetadataProviders.Current = new MiroLin.Web.ViewModelConfiguration.Metadata.EntityModelMetadataProvider();
            ModelBinders.Binders.DefaultBinder = new MiroLin.Web.Binders.ConfigurableModelBinder();
            // The providers are searched in order, so form values win over route and query values.
            // FallbackToEmptyPrefix lets binding go on without the prefix when no key starts with
            // the given name.
            return ModelBinders.Binders.DefaultBinder.BindModel(controller.ControllerContext, new ModelBindingContext
            {
                ModelName = name,
                FallbackToEmptyPrefix = true,
                ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, type),
                ModelState = controller.ModelState,
                ValueProvider = new ValueProviderCollection { new FormValueProvider(controller.ControllerContext), new RouteDataValueProvider(controller.ControllerContext),
                    new QueryStringValueProvider(controller.ControllerContext) }
            });
        }
    }
}

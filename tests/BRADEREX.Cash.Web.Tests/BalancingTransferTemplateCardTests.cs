using System;
using System.Linq;
using System.Web.Mvc;
using ALRIMEX.Web.Main.Extensions;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.Cash.Web.Models.Payment;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.ViewModels;

namespace BRADEREX.Cash.Web.Tests
{
    public partial class CashGridTests
    {
        /// <summary>The balancing transfer template's card is captioned by its template's code (the card answered 500 on the caption's path).</summary>
        [TestMethod]
        public void BalancingTransferTemplateCard_IsCaptionedByItsCode()
        {
            var card = new ViewEntityWithExtenders<BalancingTransferEntityTemplateVm, int> { Entity = new BalancingTransferEntityTemplateVm { Code = "BTT1" } };
            StringAssert.EndsWith(new BalancingTransferTemplateViewModelConfigurator().GetCaptionId(card), "=BTT1");
        }

        /// <summary>A balancing transfer template posted through its card as the site binds it is stored (the card's post saved no row).</summary>
        [TestMethod]
        public void BalancingTransferTemplateCard_PostedTemplate_IsSaved()
        {
            var code = "T" + DateTime.Now.Ticks.ToString().Substring(10); // a code of ten characters at most
            long profileId;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                profileId = IocContainer.Get<IRepository<UserProfile, long>>().Update(new UserProfile { Code = "CASH" + code, Type = UserProfileType.Personal }).Id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var name = typeof(BalancingTransferTemplate).GetModuleControllerComponentName(MiroLin.Web.Modularity.ModuleDataAttribute.GetCurrentModuleAreaName(typeof(WindsorIocInstaller)));
                var controller = SignedIn((BalancingTransferTemplateController)IocContainer.Get<MiroLin.Web.Controllers.BaseController.IIxnedorBaseController>(name), "BalancingTransferTemplate", profileId,
                    new System.Collections.Specialized.NameValueCollection { { "Entity.Id", "0" }, { "Entity.Ver", "0" }, { "Entity.Code", code }, { "Entity.Description", "Template" }, { "Entity.TrnAmount", "10" } });
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                var type = typeof(EntityWithExtenders<BalancingTransferEntityTemplateVm, int>);
                var card = (EntityWithExtenders<BalancingTransferEntityTemplateVm, int>)ModelBinders.Binders.GetBinder(type).BindModel(controller.ControllerContext, new ModelBindingContext {
                    ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, type), ModelName = "entity", FallbackToEmptyPrefix = true, ModelState = controller.ModelState,
                    ValueProvider = new ValueProviderCollection { new FormValueProvider(controller.ControllerContext) } });
                IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored

                Assert.IsInstanceOfType(controller.Create(card), typeof(RedirectToRouteResult), string.Join("; ", controller.ModelState.SelectMany(p => p.Value.Errors.Select(e => p.Key + ": " + e.ErrorMessage + e.Exception))));
            }
            using (IocContainer.BeginScope())
                Assert.AreEqual("Template", IocContainer.Get<IRepository<BalancingTransferTemplate, int>>().Queryable.Single(t => t.Code == code).Description);
        }
    }
}

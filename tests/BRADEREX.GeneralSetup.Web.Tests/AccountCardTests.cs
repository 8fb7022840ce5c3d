using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    public partial class GridTests
    {
        /// <summary>A bank account's card as the site's binder takes it: the contact left on the select's empty option ("-1", a long id
        /// for a branch contact) binds as none, not as a contact the save does not find.</summary>
        [TestMethod]
        public void AccountCard_TakesTheEmptyContactAsNone()
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = CreateController("Common", "Account", "Create");
                var form = controller.Request.Form;
                form["Entity.Code"] = "ACC1";
                form["Entity.Contact_DDL_Id"] = "-1";
                ModelMetadataProviders.Current = new MiroLin.Web.ViewModelConfiguration.Metadata.EntityModelMetadataProvider(); // as the site's start sets it
                var posted = (EntityWithExtenders<Account, long>)new MiroLin.Web.Binders.ConfigurableModelBinder().BindModel(controller.ControllerContext, new ModelBindingContext
                {
                    ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(EntityWithExtenders<Account, long>)),
                    ModelState = controller.ModelState,
                    ValueProvider = new NameValueCollectionValueProvider(form, System.Globalization.CultureInfo.InvariantCulture)
                });
                Assert.AreEqual("ACC1", posted.Entity.Code);
                Assert.IsNull(posted.Entity.Contact);
            }
        }
    }
}

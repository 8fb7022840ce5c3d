using System;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.GeneralSetup.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.GeneralSetup.Web.Tests
{
    public partial class GridTests
    {
        /// <summary>A new quotation place's card posted, as the site's binder takes it, with its currency lists (the
        /// multi-select lookups' ids): the place is saved with them.</summary>
        [TestMethod]
        public void QuotationPlaceCard_SavesThePostedPlaceWithItsCurrencyLists()
        {
            var code = "QP" + DateTime.Now.Ticks.ToString().Substring(8);
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<MiroLin.Tech.BL.Users.IUserSession>().CurrentUser = null;
                var currencies = IocContainer.Get<IRepository<Currency, string>>();
                foreach (var id in new[] { "EUR", "USD" })
                    if (currencies.Get(id) == null)
                        currencies.Update(new Currency { Id = id, Description = id, DecimalsNumber = 2 });
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var controller = CreateController("Common", "QuotationPlace", "Create");
                controller.RouteData.DataTokens["Namespaces"] = new[] { "BRADEREX.GeneralSetup.Web.Controllers" };
                var form = controller.Request.Form; // the fields the card posts
                form["Entity.Code"] = code;
                form["Entity.Description"] = "Place with lists";
                form["Entity.CurrenciesFrom"] = "EUR";
                form["Entity.CurrenciesTo"] = "USD";
                ModelMetadataProviders.Current = new MiroLin.Web.ViewModelConfiguration.Metadata.EntityModelMetadataProvider(); // as the site's start sets them
                ModelBinders.Binders.DefaultBinder = new MiroLin.Web.Binders.ConfigurableModelBinder();
                var posted = ModelBinders.Binders.DefaultBinder.BindModel(controller.ControllerContext, new ModelBindingContext
                {
                    ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(EntityWithExtenders<QuotationPlace, int>)),
                    ModelState = controller.ModelState,
                    ValueProvider = new ValueProviderCollection { new NameValueCollectionValueProvider(form, System.Globalization.CultureInfo.InvariantCulture) }
                });
                Assert.IsInstanceOfType(Call(controller, "Create", posted), typeof(RedirectToRouteResult),
                    string.Join("; ", controller.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)));
            }
            using (IocContainer.BeginScope())
            {
                var place = IocContainer.Get<IRepository<QuotationPlace, int>>().Queryable.Single(p => p.Code == code);
                CollectionAssert.AreEqual(new[] { "EUR", "USD" }, new[] { place.CurrenciesFrom.Single().Id, place.CurrenciesTo.Single().Id });
            }
        }
    }
}

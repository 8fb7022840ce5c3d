using System;
using System.Linq;
using System.Web.Mvc;
using ALRIMEX.Batigest.BL.Facture;
using ALRIMEX.Batigest.Web.Controllers;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace ALRIMEX.Batigest.Web.Tests
{
    public partial class BatigestWebTests
    {
        /// <summary>A stored invoice's card posted with a changed and a new line of its fees (a table inside its component Frais): the changed line is
        /// updated in place, the new one added, the other kept (refused: the collection no longer referenced; a changed line posted alone deleted the others).</summary>
        [TestMethod]
        public void FactureCard_PostedWithAChangedAndANewFeesLine_UpdatesOneAddsTheOther()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // System.Web started, the test's settings kept
            var code = "F" + DateTime.Now.Ticks.ToString().Substring(8);
            long id, changed;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored
                var facture = new Facture { Code = code, Date = new DateTime(2024, 5, 1) };
                facture.Frais.Lignes.Add(new FactureFraisLigne { NumLig = 1, Libelle = "Kept" });
                facture.Frais.Lignes.Add(new FactureFraisLigne { NumLig = 2, Libelle = "Before" });
                facture = IocContainer.Get<IRepository<Facture, long>>().Update(facture);
                (id, changed) = (facture.Id, facture.Frais.Lignes.Single(l => l.NumLig == 2).Id);
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // the card's request loads the invoice anew
                var controller = (FactureController)CreateController("Batigest", "Facture", "Edit");
                controller.RouteData.Values["id"] = id.ToString(); // posted to its own address
                var form = controller.Request.Form;
                form["Entity.Id"] = id.ToString();
                form["Entity.Ver"] = "0";
                form["Entity.Code"] = code;
                form["Entity.Date"] = "5/1/2024";
                form["Entity.Frais.Lignes[0].Id"] = changed.ToString();
                form["Entity.Frais.Lignes[0].NumLig"] = "2";
                form["Entity.Frais.Lignes[0].Libelle"] = "After";
                form["Entity.Frais.Lignes[1].Id"] = "0";
                form["Entity.Frais.Lignes[1].IsNewRow"] = "true";
                form["Entity.Frais.Lignes[1].NumLig"] = "3";
                form["Entity.Frais.Lignes[1].Libelle"] = "Added";
                ModelMetadataProviders.Current = new MiroLin.Web.ViewModelConfiguration.Metadata.EntityModelMetadataProvider(); // the site's (Global.asax)
                ModelBinders.Binders.DefaultBinder = new MiroLin.Web.Binders.ConfigurableModelBinder();
                var type = typeof(EntityWithExtenders<Facture, long>);
                var card = (EntityWithExtenders<Facture, long>)ModelBinders.Binders.GetBinder(type).BindModel(controller.ControllerContext, new ModelBindingContext {
                    ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, type), ModelName = "entity", FallbackToEmptyPrefix = true, ModelState = controller.ModelState,
                    ValueProvider = new ValueProviderCollection { new FormValueProvider(controller.ControllerContext), new RouteDataValueProvider(controller.ControllerContext) } });
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                IocContainer.Get<IUserSession>().CurrentUser = null;
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Batigest/Facture/Edit/" + id, ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));
                var result = controller.Edit(id, card);
                System.Web.HttpContext.Current = null;

                Assert.IsInstanceOfType(result, typeof(RedirectToRouteResult), string.Join("; ", controller.ModelState.SelectMany(p => p.Value.Errors.Select(e => p.Key + ": " + e.ErrorMessage + e.Exception))));
            }
            using (IocContainer.BeginScope())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // read as stored
                var lines = IocContainer.Get<IRepository<Facture, long>>().Get(id).Frais.Lignes.OrderBy(l => l.NumLig).Select(l => l.Id == changed ? "changed " + l.Libelle : l.Libelle).ToArray();
                CollectionAssert.AreEqual(new[] { "Kept", "changed After", "Added" }, lines);
            }
        }
    }
}

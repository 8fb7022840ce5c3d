using System;
using System.Linq;
using System.Web.Mvc;
using ALRIMEX.Batigest.BL.Devis;
using ALRIMEX.Batigest.Web.Controllers;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace ALRIMEX.Batigest.Web.Tests
{
    public partial class BatigestWebTests
    {
        /// <summary>A stored quote's card posted to its own address with its table's changed line and a new line (its script posts these rows only): the
        /// changed line is updated in place, the new one added, the other kept (refused: a different object with the same identifier; the collection no
        /// longer referenced).</summary>
        [TestMethod]
        public void DevisCard_PostedWithAChangedAndANewLine_UpdatesOneAddsTheOther()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ALRIMEX.Web.Tests.SiteViews).TypeHandle); // System.Web started, the test's settings kept
            var code = "L" + DateTime.Now.Ticks.ToString().Substring(8);
            long id, changed;
            int ver;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored
                var devis = new Devis { Code = code, Date = new DateTime(2024, 5, 1) };
                devis.Lignes.Add(new DevisLigne { NumLig = 1, Libelle = "Kept" });
                devis.Lignes.Add(new DevisLigne { NumLig = 2, Libelle = "Before" });
                devis = IocContainer.Get<IRepository<Devis, long>>().Update(devis);
                (id, changed, ver) = (devis.Id, devis.Lignes.Single(l => l.NumLig == 2).Id, devis.Ver);
            }
            PostChangedAndNewLine<Devis, DevisController>("Devis", id, ver, code, "Entity.Lignes", changed, (c, card) => c.Edit(id, card));
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // read as stored
                var lines = IocContainer.Get<IRepository<Devis, long>>().Get(id).Lignes.OrderBy(l => l.NumLig).Select(l => l.Id == changed ? "changed " + l.Libelle : l.Libelle).ToArray();
                CollectionAssert.AreEqual(new[] { "Kept", "changed After", "Added" }, lines);
            }
        }

        /// <summary>A stored record's edit card posted to its own address with its table's (at <paramref name="table"/>) changed line and a new
        /// line, bound as the site binds it: the save answers its redirect.</summary>
        private static void PostChangedAndNewLine<T, TController>(string name, long id, int ver, string code, string table, long changed, Func<TController, EntityWithExtenders<T, long>, ActionResult> edit)
            where T : class, IEntity<long> where TController : Controller
        {
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // the card's request loads the record anew
                var controller = (TController)CreateController("Batigest", name, "Edit");
                controller.RouteData.Values["id"] = id.ToString(); // posted to its own address
                var form = controller.Request.Form;
                form["Entity.Id"] = id.ToString();
                form["Entity.Ver"] = ver.ToString(); // the version its card draws
                form["Entity.Code"] = code;
                form["Entity.Date"] = "5/1/2024";
                form[table + "[0].Id"] = changed.ToString();
                form[table + "[0].NumLig"] = "2";
                form[table + "[0].Libelle"] = "After";
                form[table + "[1].Id"] = "0";
                form[table + "[1].IsNewRow"] = "true";
                form[table + "[1].NumLig"] = "3";
                form[table + "[1].Libelle"] = "Added";
                ModelMetadataProviders.Current = new MiroLin.Web.ViewModelConfiguration.Metadata.EntityModelMetadataProvider(); // the site's (Global.asax)
                ModelBinders.Binders.DefaultBinder = new MiroLin.Web.Binders.ConfigurableModelBinder();
                var type = typeof(EntityWithExtenders<T, long>);
                var card = (EntityWithExtenders<T, long>)ModelBinders.Binders.GetBinder(type).BindModel(controller.ControllerContext, new ModelBindingContext {
                    ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, type), ModelName = "entity", FallbackToEmptyPrefix = true, ModelState = controller.ModelState,
                    ValueProvider = new ValueProviderCollection { new FormValueProvider(controller.ControllerContext), new RouteDataValueProvider(controller.ControllerContext) } });
                typeof(MiroLin.Web.Controllers.BaseController.IxnedorBaseController).GetProperty("Logger", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .SetValue(controller, new MiroLin.Web.Logging.ControllerLogger());
                IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored
                System.Web.HttpContext.Current = new System.Web.HttpContext(new System.Web.HttpRequest("", "http://localhost/Batigest/" + name + "/Edit/" + id, ""), new System.Web.HttpResponse(System.IO.TextWriter.Null));
                var result = edit(controller, card);
                System.Web.HttpContext.Current = null;

                Assert.IsInstanceOfType(result, typeof(RedirectToRouteResult), string.Join("; ", controller.ModelState.SelectMany(p => p.Value.Errors.Select(e => p.Key + ": " + e.ErrorMessage + e.Exception))));
            }
        }
    }
}

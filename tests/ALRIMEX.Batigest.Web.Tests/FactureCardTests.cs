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
            int ver;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null; // the revision names no user: the test's user is not stored
                var facture = new Facture { Code = code, Date = new DateTime(2024, 5, 1) };
                facture.Frais.Lignes.Add(new FactureFraisLigne { NumLig = 1, Libelle = "Kept" });
                facture.Frais.Lignes.Add(new FactureFraisLigne { NumLig = 2, Libelle = "Before" });
                facture = IocContainer.Get<IRepository<Facture, long>>().Update(facture);
                (id, changed, ver) = (facture.Id, facture.Frais.Lignes.Single(l => l.NumLig == 2).Id, facture.Ver);
            }
            PostChangedAndNewLine<Facture, FactureController>("Facture", id, ver, code, "Entity.Frais.Lignes", changed, (c, card) => c.Edit(id, card));
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // read as stored
                var lines = IocContainer.Get<IRepository<Facture, long>>().Get(id).Frais.Lignes.OrderBy(l => l.NumLig).Select(l => l.Id == changed ? "changed " + l.Libelle : l.Libelle).ToArray();
                CollectionAssert.AreEqual(new[] { "Kept", "changed After", "Added" }, lines);
            }
        }
    }
}

/*
 * Checks that a bank account analysis structure loaded for its edit card still has its columns and
 * parameters readable after the session has been emptied. The first scope stores a structure with
 * one predefined column. The second scope evicts the first-level cache, builds the controller
 * directly with a lazily resolved edit helper, and calls its non-public GetEntityForEdit through
 * reflection. Reading both collections inside the assertion is what shows whether they were
 * loaded.
 */
using System;
using System.Linq;
using ALRIMEX.Web.Main.Controllers.EditController;
using BRADEREX.Cash.BL.Reporting;
using BRADEREX.Cash.Web.Controllers;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Cash.Web.Tests
{
    public partial class CashGridTests
    {
        /// <summary>A bank account analysis structure's edit card holds its columns and parameters once the controller evicts it (the card's views failed: LazyInitializationException).</summary>
        [TestMethod]
        public void BankAccountAnalysisStructureCard_ForEdit_HoldsItsColumnsAndParameters()
        {
            // Only the id leaves the setup scope, so the second scope has to load the structure
            // again.
            long id;
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<IUserSession>().CurrentUser = null;
                // The tick digits keep the structure's code unique per run.
                var structure = new BankAccountAnalysisStructure { Code = "BAS" + DateTime.Now.Ticks.ToString().Substring(8) };
                // One predefined column at index 0 is the content the card is expected to return.
                structure.Columns.Add(EntityUnboundStructureField.Create(0, "DebitInterest"));
                id = Save<BankAccountAnalysisStructure, long>(structure).Id;
            }
            using (IocContainer.BeginScope())
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                IocContainer.Get<ISessionHelper>().Evict1stLevelCache(); // the card's request reads the structure anew, as the site's next request does
                // The helper is wrapped in a Lazy that resolves it from the container on first
                // use, which happens inside this scope.
                var controller = new BankAccountAnalysisStructureController(new Lazy<IBaseEditControllerHelper<BankAccountAnalysisStructure, BankAccountAnalysisStructure, long>>(
                    () => IocContainer.Get<IBaseEditControllerHelper<BankAccountAnalysisStructure, BankAccountAnalysisStructure, long>>()));
                // GetEntityForEdit is non-public, so it is found by reflection with instance and
                // non-public flags and called with the stored id.
                var card = (EntityWithExtenders<BankAccountAnalysisStructure, long>)typeof(BankAccountAnalysisStructureController)
                    .GetMethod("GetEntityForEdit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(controller, new object[] { id });

                // Comparing one tuple checks the column's code and the empty parameter list
                // together, and touching both collections fails if either was left unloaded.
                Assert.AreEqual(("DebitInterest", 0), (card.Entity.Columns.Single().PredefinedColCode, card.Entity.EntitySpecificParameters.Count));
            }
        }
    }
}

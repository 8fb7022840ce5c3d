/*
 * Round-trips every currency through the repository's JSON serialization and back while running as
 * the super user. The functional right check is suspended for these calls. Nothing is asserted, so
 * the test fails only if a call throws.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Moq;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using TestContext = Microsoft.VisualStudio.TestTools.UnitTesting.TestContext;

namespace Presentation.Test
{
    [TestClass]
    public class TestSerialization
    {
        [ClassInitialize]
        public static void MyClassInitialize(TestContext testContext)
        {
        }

        [TestInitialize()]
        public void MyTestInitialize()
        {
            InitTests.SetSuperCurrentUser();
        }

        [TestMethod, TestCategory("Nightly-AddAsserts")]
        public void TestGeneralSetupExport()
        {
            // The returned object is disposed at the end of the block, which limits the suspension
            // to these calls.
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
            {
                var currencyRepo = IocContainer.Get<IRepository<Currency, string>>();

                var energies = currencyRepo.GetAll();
                var json = currencyRepo.SerializeToJson(energies);
                // The result is not compared with the input; only an exception fails the test.
                var manyFromJson = currencyRepo.DeSerializeManyFromJson(json);
            }
        }

    }
}

/*
 * Tests per-user security-by grants against a test database that is rebuilt once for the whole
 * class. Before each test, the current user is set to the super user and the security manager's
 * SByApplied flag is switched off. The test grants User2 access to the first company and to one
 * account owned by it. It then checks that a policy and a role with fixed User2 codes exist and
 * are linked to each other and to the user. CheckSecurityPolicy then checks the permission on each
 * definition in the policy.
 */
using System.Collections.Generic;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.Security;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Users;
using TestContext = Microsoft.VisualStudio.TestTools.UnitTesting.TestContext;

namespace Presentation.Test
{
    [TestClass]
    public class TestSecurityBy
    {

        [ClassInitialize]
        public static void MyClassInitialize(TestContext testContext)
        {
            // Runs once before any test in the class, so every test here shares one rebuilt
            // database seeded with en-US data.
            TestSchima.ReCreateTestDB(false, true, true, "en-US");
        }

        [TestInitialize()]
        public void MyTestInitialize()
        {
            InitTests.SetSuperCurrentUser();
            // Reset before each test so every test starts with this flag off, whatever an earlier
            // test left behind.
            IocContainer.Get<ISecurityManager>().SByApplied = false;
        }

        #region AddIxnedorSecuritiesByTest

        [TestMethod, TestCategory("Nightly")]
        public void AddIxnedorSecuritiesByTest()
        {
            var company = IocContainer.Get<IRepository<Company, int>>().Queryable.First();
            // The account must be owned by the chosen company, so the two granted ids refer to
            // related data; First throws if no such row exists.
            var account = IocContainer.Get<IRepository<Account, long>>().Queryable.First(acc => acc.AccOwner.Id == company.Id);

            SecurityManagerEx.AddIXNEDORSecuritiesByForUser(
                IocContainer.Get<IRepository<User, int>>().Queryable.First(u => u.Code == "User2").Id,
                new Dictionary<System.Type, List<object>>()
                {
                    {typeof(AccountBaseCompanySByDef), new List<long>() {account.Id}.ConvertAll(new System.Converter<long, object>(guid => guid))},
                    {typeof(CompanySByDef), new List<int>() {company.Id}.ConvertAll(new System.Converter<int, object>(guid => guid))}
                }
            );

            // Both sides are upper-cased with the invariant culture, so the code lookup ignores
            // case.
            var sp = IocContainer.Get<IRepository<SecurityPolicy, long>>().Queryable.FirstOrDefault(p => p.Code.ToUpperInvariant() == "FRPSP_USER2");
            Assert.IsTrue(sp != null);

            var ixnedorRoleUser2 = IocContainer.Get<IRepository<UserRole, int>>().Queryable.FirstOrDefault(r => r.Code.ToUpperInvariant() == "FRPUR_USER2");
            Assert.IsTrue(ixnedorRoleUser2 != null);
            Assert.IsTrue(ixnedorRoleUser2.SecurityPolicies.Any(p => string.Equals(p.Code, "FRPSP_USER2", System.StringComparison.InvariantCultureIgnoreCase)));
            // First throws if User2 lacks the role, so the test fails there rather than on the
            // null comparison.
            Assert.IsTrue(IocContainer.Get<IRepository<User, int>>().Queryable.First(u => u.Code == "User2").UserRoles.First(r => string.Equals(r.Code, "FRPUR_USER2", System.StringComparison.InvariantCultureIgnoreCase)) != null);
            CheckSecurityPolicy(sp, nameof(CompanySByDef), company.Id);
            CheckSecurityPolicy(sp, nameof(AccountBaseCompanySByDef), account.Id);
        }

        private static void CheckSecurityPolicy(SecurityPolicy sp, string securityBy, object id)
        {
            // First throws if the policy has no security-by entry with this name.
            var sBy = sp.SecuritiesBy.First(x => x.Name == securityBy);
            Assert.AreEqual(sBy.SByType, SByType.NewDefinitionsSByType);
            Assert.AreEqual(sBy.NewlyCreatedSByType, SByNewlyCreatedType.SByOnlySelected);
            foreach (var def in sBy.Defs)
            {
                // Both values are boxed, so Equals needs the same type and value: company id 5
                // passed as int matches a def whose boxed id is int 5, and every other def must be
                // SpSkip.
                var expectedSp = ((object)def.Ent.Id).Equals(id) ? SecurityPermission.SpApplyAndShow : SecurityPermission.SpSkip;
                Assert.AreEqual(def.Permission, expectedSp);
            }
        }


        #endregion
    }
}

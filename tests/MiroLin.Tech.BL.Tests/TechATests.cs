/*
 * Checks parts of the technical layer: functional rights and how they are checked on repository
 * methods, default security policies, view and column definitions, profile settings, the
 * distributed lock, encryption, and the license without a publisher key. NoteRights, NoteRightDef
 * and NotePolicies give the rights tests a module of their own. SignIn puts into the session a
 * user whose single role has one policy with the given rights, and the right processor reads that
 * session. Init builds the container before any test resolves a service.
 */
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.DatabaseLock;
using MiroLin.Tech.BL.Licenses;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Tests
{
    /// <summary>Like the batch host's accessor: tests run outside any web request.</summary>
    public class NoRequestHttpContextAccessor : Microsoft.AspNetCore.Http.IHttpContextAccessor
    {
        public Microsoft.AspNetCore.Http.HttpContext HttpContext { get; set; }
    }

    [ClassId("2E6B9F13-4C7A-4D58-B0E1-9A3F5C8D2B71")]
    public class NoteRights : CrudRights<User>
    {
        /// <summary>
        /// Names the rights node; the tests ask CrudRights for read and delete rights on it.
        /// </summary>
        public override string NodeName => "Notes";
    }

    /// <summary>Built by the container when the rights are first checked, as the modules' definers are.</summary>
    public class NoteRightDef : RepositoryFunctionalRightDef<User, int, IUserRepository, NoteRights>
    {
    }

    /// <summary>A module's default policies: a read policy of the access rights and an admin policy of all rights.</summary>
    public class NotePolicies : SecurityPolicyInitializer
    {
        public NotePolicies(IDefSecurityPoliciesContainer defContainer) : base(defContainer) { }

        /// <summary>
        /// The base class receives the admin policy setter; the last test shows that
        /// ADMIN_WITHOUT_SBY ends up with the same rights as NT_A.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<System.Action<string, string, string>> AdminPolicies => new System.Action<string, string, string>[] { SetAdminPolicy };

        private void SetAdminPolicy(string name, string description, string notes)
        {
            Container.DefinPolicy(name, description, notes);
            // No category is passed, so every right of NoteRights goes into the policy; the test
            // counts nine.
            Container.AddPolicyRight<NoteRights>();
        }

        public override void OnInitRole()
        {
            Container.DefinPolicy("NT_R");
            // NT_R gets only the rights of the Access category, which the test finds to be R_Read
            // alone.
            Container.AddPolicyRight<NoteRights>(FunctionalRightCategory.Access);
            SetAdminPolicy("NT_A", "Notes admin", "");
            // Called last, once this module's own policies exist.
            base.OnInitRole();
        }
    }

    [TestClass]
    public class TechATests
    {
        [ClassInitialize]
        public static void Init(TestContext _)
        {
            LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
            Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts("MiroLin.BL,MiroLin.Tech.BL");
            Model.InitializeContainer();
        }

        /// <summary>
        /// Each call builds a new role and a new user and replaces the session's current user, so
        /// only the latest sign-in counts.
        /// </summary>
        private static void SignIn(params FunctionalRight[] granted)
        {
            var role = new UserRole();
            // ToHashSet keeps each granted right once, even if the same right is passed twice.
            role.SecurityPolicies.Add(new SecurityPolicy { FunctionalRights = granted.ToHashSet() });
            var user = new User { Code = "u1" };
            user.UserRoles.Add(role);
            IocContainer.Get<IUserSession>().CurrentUser = new EntityWithExtenders<User, int> { Entity = user };
        }

        [TestMethod]
        public void IsRightGranted_OnlyRightsOfTheUsersPolicies()
        {
            // Only the read right of NoteRights is granted, so delete is not.
            SignIn(FunctionalRightsContainer.FunctionalRightByType<NoteRights>(typeof(ReadRight)));
            var frp = IocContainer.Get<IFunctionalRightProcessor>();

            Assert.IsTrue(frp.IsRightGranted<NoteRights>(typeof(ReadRight)).Granted);
            Assert.IsFalse(frp.IsRightGranted<NoteRights>(typeof(DeleteRight)).Granted);
        }

        [TestMethod]
        public void RightCategories_EachLabelledByItsOwnName()
        {
            // Reads the Name of the Display attribute on the enum field for the given value;
            // Single throws if the attribute is missing or appears twice.
            string Label(FunctionalRightCategory c) => typeof(FunctionalRightCategory).GetField(c.ToString())
                .GetCustomAttributes(typeof(System.ComponentModel.DataAnnotations.DisplayAttribute), false).Cast<System.ComponentModel.DataAnnotations.DisplayAttribute>().Single().Name;

            // Each category must carry its own resource key and not that of another category.
            Assert.AreEqual(SR.Keys_SR.FunctionalRightCategory_Operation, Label(FunctionalRightCategory.Operation));
            Assert.AreEqual(SR.Keys_SR.FunctionalRightCategory_Modification, Label(FunctionalRightCategory.Modification));
        }

        [TestMethod]
        public void RepositoryRightDef_DeniesDeleteWithoutTheRight()
        {
            SignIn(FunctionalRightsContainer.FunctionalRightByType<NoteRights>(typeof(ReadRight)));
            var frp = IocContainer.Get<IFunctionalRightProcessor>();
            // First takes the first method with each name, so any later overloads are not checked.
            var delete = typeof(IRepository<User, int>).GetMethods().First(m => m.Name == "Delete");
            var get = typeof(IRepository<User, int>).GetMethods().First(m => m.Name == "Get");

            // With only read granted, the right definition makes Delete on IUserRepository a
            // violation and Get not one.
            Assert.IsTrue(frp.CanExecut(typeof(IUserRepository), delete).ViolationOccured);
            Assert.IsFalse(frp.CanExecut(typeof(IUserRepository), get).ViolationOccured);
        }

        [TestMethod]
        public void DefaultPolicies_ReadPolicyByCategory_AdminRightsAlsoInAdminWithoutSby()
        {
            var container = IocContainer.Get<IDefSecurityPoliciesContainer>();
            // OnInitRole is called here, so the container's default policies hold NT_R and NT_A
            // before they are read.
            IocContainer.GetAll<IDefSecurityPolicyInitializer>().OfType<NotePolicies>().Single().OnInitRole();
            // The right names are sorted so that the lists can be compared in order.
            var policies = container.GetDefPolicies().ToDictionary(p => p.Code, p => p.FunctionalRights.Select(r => r.SimpleRight.Name).OrderBy(n => n).ToList());

            CollectionAssert.AreEqual(new[] { "R_Read" }, policies["NT_R"]);
            Assert.AreEqual(9, policies["NT_A"].Count); // CRUD, print, export and import by structure and as JSON
            // The admin-without-SBy policy must hold exactly the rights of NT_A, in the same
            // sorted order.
            CollectionAssert.AreEqual(policies["NT_A"], policies[SecurityPolicyInitializer.ADMIN_WITHOUT_SBY]);
        }

        [TestMethod]
        public void ViewDefinition_GroupingColumnAlsoGroupsTheView()
        {
            var view = new EntityProjectionSettings.EntityViewParameters();
            view.AddColumn<User, int>(u => u.Code);
            // Marking the column as grouping also adds an entry with the same path to Groupings.
            view.AddColumn<User, int>(u => u.Name, "Name", isGrouping: true);
            view.AddSorting<User, int>(u => u.Code, OrderDirection.Desc);

            // Orders start at 0 and follow the order in which the columns were added.
            CollectionAssert.AreEqual(new[] { 0, 1 }, view.Columns.Select(c => c.Order).ToArray());
            Assert.AreEqual(view.Columns.Single(c => c.Order == 1).PropertyPath, view.Groupings.Single().PropertyPath);
            // Desc is stored as a false OrderDirection.
            Assert.IsFalse(view.Sortings.Single().OrderDirection.Value);
        }

        [TestMethod]
        public void ColumnFunction_SubstringWithEqualArguments_KeepsBoth()
        {
            var view = new EntityProjectionSettings.EntityViewParameters();
            view.AddColumn<User, int>(u => u.Code);
            var column = view.Columns.Single();
            column.AddColumnFormatFunction(new EntityProjectionSettings.ColumnFunctionDTO
            {
                ColumnFunction = MiroLin.BL.DB.ColumnFunction.Substring,
                Arguments = { new MiroLin.BL.DB.FieldExpressionArgument { Value = "1" }, new MiroLin.BL.DB.FieldExpressionArgument { Value = "1" } }
            });

            // Both arguments of value 1 appear in the HQL, so equal arguments are not merged into
            // one; an empty alias map is passed.
            StringAssert.EndsWith(column.ColumnExpression.ToHqlString(new System.Collections.Generic.Dictionary<string, string>()), ",1,1)");
        }

        [TestMethod]
        public void ProfileSetting_StoredValueElseDefault()
        {
            // SetSetting returns the profile, which lets the call be chained.
            var profile = new UserProfile().SetSetting<DefaultDirectionIncomeSettings, string>("I");

            Assert.AreEqual("I", profile.GetSetting<DefaultDirectionIncomeSettings, string>());
            // The expense setting was never stored, so its default "D" comes back.
            Assert.AreEqual("D", profile.GetSetting<DefaultDirectionExpenseSettings, string>());
        }

        [TestMethod]
        public void AcquireLock_HeldElsewhere_FailsUntilReleased()
        {
            // While the first lock is held, a second attempt on the same key with expiry 200
            // throws LockFailedException.
            using (RedisLockManager.AcquireLock("techa-test"))
                Assert.ThrowsExactly<LockFailedException>(() => RedisLockManager.AcquireLock("techa-test", lockExpiry: 200));
            // Once the using block has released the first lock, the same key can be taken again;
            // it is released at once.
            RedisLockManager.AcquireLock("techa-test", lockExpiry: 200).Dispose();
        }

        [TestMethod]
        public void EncryptedData_AnyChangedByte_DecryptsToNull()
        {
            // The key is derived from a passphrase and an eight-byte salt.
            var key = CryptoAPI.DeriveKey("P@ssword123", new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
            // The last argument is two bytes long, which matches the 2 passed to DecryptData.
            var encrypted = CryptoAPI.EncryptData(new byte[] { 42 }, key, new byte[] { 7, 7 });

            CollectionAssert.AreEqual(new byte[] { 42 }, CryptoAPI.DecryptData(encrypted, key, 2));
            // Changing one byte makes DecryptData return null rather than changed data.
            encrypted[1]++;
            Assert.IsNull(CryptoAPI.DecryptData(encrypted, key, 2));
        }

        [TestMethod]
        public void License_WithoutPublisherKey_AllowsOnlyTheModulesBehindNoLicenseModule()
        {
            // A license created with no key data.
            var license = new SXALicense();

            Assert.IsFalse(license.IsFeatureEnabled("Reconciliation"));
            // Exactly these four modules are allowed, in any order.
            CollectionAssert.AreEquivalent(new[] { "cashm", "commonm", "administrationm", "batigest" }, license.AllowedModules.ToList());
        }
    }
}

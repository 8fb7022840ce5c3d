/*
 * Technical-layer tests that need more setup: file and JSON export and import, encrypted
 * attachment content, worker data serialization, NHibernate mappings, entity conditions, user
 * validators and membership. Init builds the container only once per run. UseTestDb, on its first
 * call only, builds a PostgreSQL schema for a chosen set of mapped types and registers a
 * configuration factory, a session manager and a security manager over it. Tests that store data
 * call UseTestDb, directly or through NewUserWithPassword. SignInNewUser puts a freshly stored
 * user in the session, SignOut clears it after each test, and Refusals gathers the messages of the
 * ValidationException that a save or delete throws.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Castle.MicroKernel.Registration;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.BL.WindsorTools;
using MiroLin.Tech.BL.Attachments;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.Membership;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tech.BL.Worker;
using MiroLin.Tools;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Tool.hbm2ddl;

namespace MiroLin.Tech.BL.Tests
{
    [TestClass]
    public class TechBTests
    {
        [ClassInitialize]
        public static void Init(TestContext _)
        {
            // Once per run: IocContainer keeps resolving from the first container it was used with.
            if (IocContainer.Instance == null)
            {
                LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
                Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts("MiroLin.BL,MiroLin.Tech.BL");
                Model.InitializeContainer();
            }
            // The registry is filled from the types of both assemblies on each class
            // initialization, so type-to-id lookups such as the one in StoreValidator can succeed.
            ClassesByIdRegistry.Init(typeof(Structure).Assembly.GetTypes().Concat(typeof(IEntity).Assembly.GetTypes()), null);
        }

        [TestCleanup]
        public void SignOut() => IocContainer.Get<Users.IUserSession>().CurrentUser = null;

        [TestMethod]
        public void ExportEntities_OneLinePerEntity_FieldsInStructureOrder()
        {
            var layout = new Structure { Code = "S", EntityType = typeof(Structure) };
            // The fields are added out of order; the export follows Order, giving Code, then
            // Description, then the Dummy field written as its own path text.
            layout.Fields.Add(new StructureRowField { Order = 2, Path = "Description", FieldType = StructureFieldType.Property });
            layout.Fields.Add(new StructureRowField { Order = 1, Path = "Code", FieldType = StructureFieldType.Property });
            layout.Fields.Add(new StructureRowField { Order = 3, Path = "END", FieldType = StructureFieldType.Dummy });
            var entities = new List<Structure> { new Structure { Code = "A", Description = "first" }, new Structure { Code = "B" } };

            // Each entity becomes one line of semicolon-separated fields, and a missing
            // Description gives an empty field; the final empty string comes from the newline
            // after the last line.
            var data = FileImportHelper.ExportEntities(entities, layout, false, null, out var fileName, out _, null);

            CollectionAssert.AreEqual(new[] { "A;first;END", "B;;END", "" }, Encoding.UTF8.GetString(data).Split(new[] { System.Environment.NewLine }, System.StringSplitOptions.None));
            // The file name starts with the structure's code and an underscore.
            StringAssert.StartsWith(fileName, "S_");
            // An empty list gives null rather than an empty array.
            Assert.IsNull(FileImportHelper.ExportEntities(new List<Structure>(), layout, false, null, out _, out _, null));
        }

        /// <summary>
        /// An in-memory key store: GetKey returns the field, StoreKey replaces it, and CheckKeyId
        /// does nothing.
        /// </summary>
        private class KeyStore : ICryptoAPI
        {
            public CryptoAPIKey Key;
            public byte[] EncryptedKeyID { get; set; }
            public CryptoAPIKey GetKey() => Key;
            public void StoreKey(CryptoAPIKey key, string salt = null) => Key = key;
            public void CheckKeyId(ref byte[] currentDbKeyId, bool saveAsCurrentDbKeyIdIfChanged, CryptoAPIKey currentDbKey) { }
        }

        [TestMethod]
        public void FileContent_StoredEncrypted_OtherKeyCannotRead()
        {
            var keys = new KeyStore { Key = CryptoAPI.DeriveKey(AttachedFileStore.KEY, new byte[8]) };
            // Registered as the default ICryptoAPI, so AttachedFileStore takes its key from this
            // store; it stays registered for the rest of the run.
            IocContainer.Instance.Register(Component.For<ICryptoAPI>().Instance(keys).IsDefault());
            var file = new AttachedFileStore();
            file.SetContent(new byte[] { 1, 2, 3 });

            // Content holds the encrypted bytes, not the plain ones.
            CollectionAssert.AreNotEqual(new byte[] { 1, 2, 3 }, file.Content);
            CollectionAssert.AreEqual(new byte[] { 1, 2, 3 }, file.GetContentPrepared());
            // After the store's key is swapped, GetContentPrepared throws
            // FileContentEncryptionException instead of returning bytes.
            keys.Key = CryptoAPI.DeriveKey("other", new byte[8]);
            Assert.ThrowsExactly<FileContentEncryptionException>(() => file.GetContentPrepared());
        }

        [TestMethod]
        public void WorkerManager_DataRoundTripKeepsRuntimeTypes()
        {
            object data = new Dictionary<string, object> { ["n"] = new List<int> { 1, 2 } };
            // The dictionary holds a List<int> typed as object; after the round trip the value is
            // still a List<int>, so the cast succeeds.
            var back = WorkerManager.DeserializeData<Dictionary<string, object>>(WorkerManager.SerializeData(data));
            CollectionAssert.AreEqual(new List<int> { 1, 2 }, (List<int>)back["n"]);
        }

        private class TestDb : INhibConfigurationFactory
        {
            public Configuration Cfg;
            private ISessionFactory _factory;
            public Configuration Create() => Cfg;
            /// <summary>
            /// The session factory is built on first use and then reused, whatever connection
            /// context is passed.
            /// </summary>
            public ISessionFactory GetSessionFactory(IConectionContext connectionContext) => _factory ?? (_factory = Cfg.BuildSessionFactory());
        }

        private class NoSBy : MiroLin.BL.Security.SecurityManager
        {
            public override void ReInitializeSBy() { }
            public override int GetTokenForCurrentContext() => 0;
        }

        /// <summary>
        /// Set as the first step of the first call, so every later call returns at once.
        /// </summary>
        private static bool _dbReady;

        /// <summary>Once per run: the tables of the mapped types in AUDIT_TEST_DB, the container's sessions on them.</summary>
        internal static void UseTestDb()
        {
            if (_dbReady) return;
            _dbReady = true;
            var cfg = new Configuration().DataBaseIntegration(db =>
            {
                // AUDIT_TEST_DB, when set, replaces the local default connection string.
                db.ConnectionString = System.Environment.GetEnvironmentVariable("AUDIT_TEST_DB") ?? "Host=127.0.0.1;Port=5432;Username=postgres;Database=postgres";
                db.Dialect<NHibernate.Dialect.PostgreSQL83Dialect>();
                db.Driver<NHibernate.Driver.NpgsqlDriver>();
                // Reserved words used as table or column names are quoted automatically.
                db.KeywordsAutoImport = Hbm2DDLKeyWords.AutoQuote;
            });
            var mapper = new MappingConventionMapper();
            mapper.ConfigureMappings();
            // The users and what they reference (roles, user validators, policies, profiles with their views, filters, dashboards and settings,
            // the roles' X-Eye policies).
            var mapped = new[] { typeof(AttachmentRole), typeof(Dashboards.Dashboard), typeof(Dashboards.Portlet), typeof(Dashboards.LinkOfListP), typeof(Dashboards.ParameterL), typeof(Dashboards.PortletGroup), typeof(Dashboards.ParameterP),
                typeof(XEye.XEyePolicy), typeof(XEye.XEyePolicyFuncRight), typeof(XEye.XEyePolicyFuncRightCond), typeof(XEye.XEyeProcessDefinition), typeof(XEye.XEyeProcessOneStep), typeof(Users.User), typeof(Users.UserRole), typeof(Users.UserProfile), typeof(SecurityPolicy), typeof(FunctionalRight),
                typeof(FunctionalRightForPolicyCond), typeof(Settings.AppSettingStore), typeof(Condition.EntityCondition), typeof(DateAndTime.Schedule), typeof(DateAndTime.ScheduleDateCondition), typeof(EntityFilterParameters), typeof(BaseEntityFilterParameters),
                typeof(EntityProjectionSettingParameters), typeof(EntityViewParameters), typeof(EntityFilterParameter), typeof(EntityProjectionSettingParameter), typeof(EntityViewColumnParameter),
                typeof(EntityViewColumnForSortParameter), typeof(EntityViewColumnForXGroupParameter), typeof(EntityViewDetailParameter), typeof(Validation.UserValidator), typeof(EntityViewPlot), typeof(EntityViewChartParameters),
                typeof(EntityViewConditionConfigurationParameter), typeof(EntityViewConditionColumnParameter), typeof(DetailConfiguration), typeof(DetailPageConfiguration), typeof(EntityViewColumnAggregate) };
            // Adds each non-abstract mapping class of the assembly whose base type's first generic
            // argument is one of the mapped types, for example a mapping class built on a generic
            // mapping of User.
            mapper.AddMappings(typeof(Users.User).Assembly.GetTypes().Where(t => !t.IsAbstract && typeof(NHibernate.Mapping.ByCode.IConformistHoldersProvider).IsAssignableFrom(t)
                && mapped.Contains(t.BaseType?.GetGenericArguments().FirstOrDefault())));
            // Only the listed types are compiled into the configuration.
            cfg.AddMapping(mapper.CompileMappingFor(mapped));
            // EntityFilterParameter has a public field (FilterPropertySetter), which the proxy validator refuses.
            cfg.SetProperty(NHibernate.Cfg.Environment.UseProxyValidator, "false");
            // The shadow-copy filter is configured before the filter definitions are gathered from
            // the container below.
            MiroLin.BL.ShadowCopy.ShadowCopyNhibFilter.Configure();
            // The XEye entities' mappings (User) already name the shadow-copy filter: its definition fills that place.
            foreach (var filter in IocContainer.GetAll<INhibFilterDefiner>().SelectMany(d => d.GetFilters())) cfg.FilterDefinitions[filter.FilterName] = filter;
            // Creates the tables in the database without printing the script.
            new SchemaExport(cfg).Create(false, true);
            // Registered as defaults, so repositories resolved after this point open their
            // sessions on this database.
            IocContainer.Instance.Register(Component.For<INhibConfigurationFactory>().Instance(new TestDb { Cfg = cfg }).IsDefault(),
                Component.For<IMvcSessionManager>().ImplementedBy<MvcSessionManagerFake>().IsDefault(),
                Component.For<MiroLin.BL.Security.ISecurityManager>().ImplementedBy<NoSBy>());
            // No UDF definitions: UDFDef is left unmapped here (its references reach most of the model).
            typeof(UDFManager).GetField("_defs", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new List<UDFDef>());
        }

        /// <summary>A record's warnings, a mail's text and a rejected import line are texts of any length.</summary>
        [TestMethod]
        public void Mapping_LongTexts_AreOfAnyLength()
        {
            var mapper = new MappingConventionMapper();
            mapper.ConfigureMappings();
            var types = new[] { typeof(Warnings.EntityWarning), typeof(ImportReject), typeof(BaseEndpoint), typeof(OutgoingMail) };
            mapper.AddMappings(typeof(ImportReject).Assembly.GetTypes().Where(t => !t.IsAbstract && typeof(NHibernate.Mapping.ByCode.IConformistHoldersProvider).IsAssignableFrom(t)
                && types.Contains(t.BaseType?.GetGenericArguments().FirstOrDefault())));
            var cfg = new Configuration().DataBaseIntegration(db => db.Dialect<NHibernate.Dialect.PostgreSQL83Dialect>());
            // Only the mapping is compiled; no database is opened, and the dialect is the one
            // setting that is given.
            cfg.AddMapping(mapper.CompileMappingFor(types));

            // Reads the length of the single column a property maps to; Single throws if the
            // property maps to several columns.
            int Length(System.Type type, string property) => ((NHibernate.Mapping.Column)cfg.GetClassMapping(type).GetProperty(property).ColumnIterator.Single()).Length;
            // All three properties must map to the same length, 1073741823.
            CollectionAssert.AreEqual(new[] { 1073741823, 1073741823, 1073741823 },
                new[] { Length(typeof(Warnings.EntityWarning), "Warning"), Length(typeof(ImportReject), "FixedData"), Length(typeof(OutgoingMail), "EmailText") });
        }

        /// <summary>Attachment roles whose UDF rows are the ones given, as one query for the whole batch gives them.</summary>
        private class RoleRepositoryWithUdfRows : Repository<AttachmentRole, short>
        {
            public List<MiroLin.BL.UDF.IEntityUDFBase<AttachmentRole, short>> Rows = new List<MiroLin.BL.UDF.IEntityUDFBase<AttachmentRole, short>>();
            /// <summary>
            /// Ignores the ids and returns every row in Rows, so the repository itself must split
            /// them between the records.
            /// </summary>
            protected override IEnumerable<MiroLin.BL.UDF.IEntityUDFBase<AttachmentRole, short>> GetUDFLoaderImpl(IReadOnlyCollection<short> ids) => Rows;
        }

        private class RoleUdf : EntityUDF<AttachmentRole, short>
        {
        }

        /// <summary>Records loaded together in eager mode each get their own UDF rows, not those of the whole batch.</summary>
        [TestMethod]
        public void GetWithExtenders_EagerBatch_EachRecordHoldsItsOwnUdfRows()
        {
            UseTestDb();
            var a = IocContainer.Get<IRepository<AttachmentRole, short>>().Update(new AttachmentRole { Code = "UDF-A" });
            var b = IocContainer.Get<IRepository<AttachmentRole, short>>().Update(new AttachmentRole { Code = "UDF-B" });
            var repo = new RoleRepositoryWithUdfRows();
            // One UDF row per stored role, each owned through its Id by a or by b, with a null
            // definition.
            repo.Rows.Add(new RoleUdf { Id = new UdfId<UDFDef, AttachmentRole>(null, a) });
            repo.Rows.Add(new RoleUdf { Id = new UdfId<UDFDef, AttachmentRole>(null, b) });

            // Eager loading of first-level relations fetches both records in one batch.
            var loaded = repo.GetWithExtenders(new[] { a.Id, b.Id }, EagerLoadingMode.FirstLevelRelations);
            // The roles are deleted before the assertions, so they are gone even if an assertion
            // fails.
            IocContainer.Get<IRepository<AttachmentRole, short>>().Delete(a);
            IocContainer.Get<IRepository<AttachmentRole, short>>().Delete(b);

            // UDFStore is a non-public instance field, so it is read through reflection.
            var store = typeof(EntityWithExtenders<AttachmentRole, short>).GetField("UDFStore", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.AreEqual(2, loaded.Count);
            foreach (var e in loaded)
                CollectionAssert.AreEqual(new object[] { e.Entity.Id }, ((IEnumerable<MiroLin.BL.UDF.IEntityUDFBase<AttachmentRole, short>>)store.GetValue(e)).Select(u => u.Owner.Id).ToArray());
        }

        [TestMethod]
        public void JsonExportImport_RoundTrip_ReplaceNewMerge()
        {
            UseTestDb();
            var repo = IocContainer.Get<IRepository<AttachmentRole, short>>();
            // A and B have descriptions, and C has none, which Merge is later expected to keep
            // empty in the export.
            var a = repo.Update(new AttachmentRole { Code = "A", Description = "first" });
            var b = repo.Update(new AttachmentRole { Code = "B", Description = "second" });
            var c = repo.Update(new AttachmentRole { Code = "C" });

            // The export is taken while A, B and C still hold their first values.
            var json = JSONImportExportHelper.ExportEntitiesJSON(typeof(AttachmentRole), new[] { a.Id, b.Id, c.Id });
            // After the export, A changes, C gains a description and B is deleted, so the import
            // meets a changed record, a missing one and one to merge.
            a.Description = "changed";
            c.Description = "kept";
            repo.Update(new[] { a, c });
            repo.Delete(b);
            // The test sets only C's action; Replace for A and New for B are what the model and
            // the import choose.
            var model = new JsonImportDetailsModel(typeof(AttachmentRole), new[] { a, b, c }.ToDictionary(r => r.Id.ToString(), r => r.Code));
            model.Items[c.Id.ToString()].ActionForEntity = ImportActionEnum.Merge;
            JSONImportExportHelper.ImportEntitiesJSON(typeof(AttachmentRole), json, model, new ImportContext());

            CollectionAssert.AreEqual(new[] { ImportActionEnum.Replace, ImportActionEnum.New, ImportActionEnum.Merge }, model.Items.Values.Select(i => i.ActionForEntity).ToArray());
            Assert.IsTrue(model.Items.Values.All(i => i.ImportResult == JsonImportResult.Succeeded), string.Join("; ", model.Items.Values.SelectMany(i => i.ImportErrorMessages)));
            // Replace restores the exported values, the deleted one comes back as new, Merge keeps what the export left empty.
            CollectionAssert.AreEqual(new[] { "A:first", "B:second", "C:kept" }, repo.GetAll().OrderBy(r => r.Code).Select(r => r.Code + ":" + r.Description).ToArray());
            // A replaced record keeps its id, so the result id equals A's.
            Assert.AreEqual(a.Id.ToString(), model.Items[a.Id.ToString()].ImportResultId);
        }
        [TestMethod]
        public void ChartRows_OneRowPerCategory_OrderedWithEachChartsAggregate()
        {
            UseTestDb();
            var repo = IocContainer.Get<IRepository<AttachmentRole, short>>();
            // Two roles share the description chart-x, and one has chart-y.
            repo.Update(new[] { new AttachmentRole { Code = "R1", Description = "chart-y" }, new AttachmentRole { Code = "R3", Description = "chart-x" }, new AttachmentRole { Code = "R2", Description = "chart-x" } });
            var view = new EntityViewParameters { Plot = new EntityViewPlot() };
            view.AddColumn<AttachmentRole, short>(r => r.Description);
            // The category axis is Description; both charts aggregate Code per category, one by
            // count and one by max.
            view.Plot.SetCategoryAxis<AttachmentRole, short>(r => r.Description);
            view.Plot.Charts.Add(new EntityViewChartParameters { ValueAxis = PropertyPathInfo.New<AttachmentRole>(r => r.Code), Aggregate = AggregateFunction.Count });
            view.Plot.Charts.Add(new EntityViewChartParameters { ValueAxis = PropertyPathInfo.New<AttachmentRole>(r => r.Code), Aggregate = AggregateFunction.Max });

            var rows = Data.EntityExtenderHelper.GetWithExtendersForChart(typeof(AttachmentRole), view, null, null);

            // Row objects are read by field name through reflection; a null field gives null.
            string Field(object row, string name) => row.GetType().GetFieldOrRaise(name).GetValue(row)?.ToString();
            var code = PropertyPathInfo.New<AttachmentRole>(r => r.Code);
            // Rows are kept by their category prefix, so roles stored by other tests do not count.
            // chart-x has two roles with max code R3, and chart-y has one role with R1.
            var mine = rows.Where(r => Field(r, view.CategoryAxisColumn().GetColumnName()).StartsWith("chart-"))
                .Select(r => Field(r, view.CategoryAxisColumn().GetColumnName()) + ":" + Field(r, EntityExtenderHelperEx.GenerateColumnAlias(code, AggregateFunction.Count))
                    + ":" + Field(r, EntityExtenderHelperEx.GenerateColumnAlias(code, AggregateFunction.Max)));
            CollectionAssert.AreEqual(new[] { "chart-x:2:R3", "chart-y:1:R1" }, mine.ToArray());
        }

        private static string NewUserWithPassword(string password)
        {
            UseTestDb();
            // A random eight-character suffix makes each user's code new in the shared database.
            var user = new EntityWithExtenders<Users.User, int> { Entity = new Users.User { Code = "M" + System.Guid.NewGuid().ToString("N").Substring(0, 8) } };
            // The old password is empty because the new user has none yet.
            Assert.IsTrue(NNMembershipProvider.ChangePassword(user, string.Empty, password, false));
            // The user is saved in a transaction after the hash has been set.
            IocContainer.Get<ISessionHelper>().DoInTransaction(() => IocContainer.Get<Users.IUserRepository>().Update(user.Entity));
            // The stored hash must not contain the plain password.
            Assert.IsFalse(user.Entity.PasswordHash.Contains(password));
            return user.Entity.Code;
        }

        private static Users.User SignInNewUser()
        {
            var code = NewUserWithPassword("secret-1");
            // The user is read back from the repository, so the session holds the stored record
            // with its id.
            var user = IocContainer.Get<Users.IUserRepository>().Queryable.Single(u => u.Code == code);
            IocContainer.Get<Users.IUserSession>().CurrentUser = new EntityWithExtenders<Users.User, int> { Entity = user };
            return user;
        }

        /// <summary>An active validator of attachment roles targeting the user, with the condition (stored with it) or none (so every record meets it).</summary>
        private static void StoreValidator(Users.User target, Validation.BehaviourType behaviour, string message, Condition.EntityCondition cond = null)
        {
            // The class id is AttachmentRole's id from the registry filled in Init, so the
            // validator applies to that entity.
            var validator = new Validation.UserValidator { Code = "UV" + System.Guid.NewGuid().ToString("N").Substring(0, 8), ClassId = ClassesByIdRegistry.IdByType[typeof(AttachmentRole)].Id,
                Behaviour = behaviour, ConditionResultValue = true, Message = message };
            validator.TargetUsers.Add(target);
            // Right checks are off only while the validator and its condition are stored.
            using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryDisableFunctionalRightCheck())
                IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
                {
                    if (cond != null)
                    {
                        // The filter is stored first and its stored form is put back on the
                        // condition before the condition itself is saved.
                        cond.FilterParameters = IocContainer.Get<IEntityProjectionSettingsRepository<EntityFilterParameters>>().Update(cond.FilterParameters);
                        // The validator keeps the condition as it was saved.
                        validator.Conds.Add(IocContainer.Get<IRepository<Condition.EntityCondition, int>>().Update(cond));
                    }
                    IocContainer.Get<IRepository<Validation.UserValidator, long>>().Update(validator);
                });
        }

        /// <summary>A condition on attachment roles whose filter is the one given.</summary>
        private static Condition.EntityCondition RoleCondition(FilterOperator op, string value, System.Linq.Expressions.Expression<System.Func<AttachmentRole, object>> path)
        {
            // New random codes keep each condition and each filter distinct; the filter is marked
            // internal and set to AttachmentRole's path.
            var cond = new Condition.EntityCondition { Code = "UVC" + System.Guid.NewGuid().ToString("N").Substring(0, 8), ClassId = ClassesByIdRegistry.GetIdByTypeAsStr(typeof(AttachmentRole)),
                FilterParameters = new EntityFilterParameters { Code = "UVF" + System.Guid.NewGuid().ToString("N").Substring(0, 8), IsInternal = true }.SetPathAndSuffix(typeof(AttachmentRole), null) };
            cond.FilterParameters.AddFilter(path, op, value);
            return cond;
        }

        private static string[] Refusals(System.Action save)
            => Assert.ThrowsExactly<ValidationException>(save).InvalidEntities.Values.SelectMany(r => r).Select(r => r.Message).ToArray();

        [TestMethod]
        public void UserValidator_CanSave_RefusesTheTargetedUserOnly()
        {
            var repo = IocContainer.Get<IRepository<AttachmentRole, short>>();
            // The validator targets the first new user, who is the one signed in.
            StoreValidator(SignInNewUser(), Validation.BehaviourType.CanSave, "no saving");

            // That user's save is refused with the validator's message.
            CollectionAssert.Contains(Refusals(() => repo.Update(new AttachmentRole { Code = "UV-S1" })), "no saving");
            // A second new user replaces the first in the session, so the same kind of save goes
            // through.
            SignInNewUser();
            repo.Update(new AttachmentRole { Code = "UV-S2" });
        }

        /// <summary>A condition "Id contains" a text is true for a stored record whose text id holds it (it was asked as "Id in" that text alone).</summary>
        [TestMethod]
        public void EntityCondition_TextIdContains_IsTrueForAStoredIdHoldingIt()
        {
            UseTestDb();
            // The right's text id is UVC followed by a random part; the condition asks whether the
            // id contains its first six characters.
            var right = new FunctionalRight { Id = "UVC" + System.Guid.NewGuid().ToString("N").Substring(0, 8), Code = "UVC" };
            IocContainer.Get<ISessionHelper>().DoInTransaction(() => IocContainer.Get<IRepository<FunctionalRight, string>>().Update(right));
            var cond = new Condition.EntityCondition { FilterParameters = new EntityFilterParameters() };
            // The path is the entity itself, so the filter works on its id, which is a string.
            cond.FilterParameters.AddFilter(new PropertyPathInfo(typeof(FunctionalRight)), FilterOperator.Contains, right.Id.Substring(0, 6), typeof(string));

            Assert.IsTrue(cond.IsTrueFor(right));
        }

        /// <summary>The condition is judged on the record handed in: one on its create card (not stored) meets it.</summary>
        [TestMethod]
        public void UserValidator_CanSaveWithCondition_RefusesTheCreateOfARecordMeetingIt()
        {
            var repo = IocContainer.Get<IRepository<AttachmentRole, short>>();
            // The condition holds when the code contains ZQ.
            StoreValidator(SignInNewUser(), Validation.BehaviourType.CanSave, "no ZQ", RoleCondition(FilterOperator.Contains, "ZQ", r => r.Code));

            // UV-ZQ1 meets the condition and is refused before it is stored; UV-XY1 does not meet
            // it, so it is saved.
            CollectionAssert.Contains(Refusals(() => repo.Update(new AttachmentRole { Code = "UV-ZQ1" })), "no ZQ");
            repo.Update(new AttachmentRole { Code = "UV-XY1" });
        }

        /// <summary>An edit is judged on its new values, not on the stored ones.</summary>
        [TestMethod]
        public void UserValidator_CanSaveWithCondition_RefusesAnEditMadeToMeetIt()
        {
            var repo = IocContainer.Get<IRepository<AttachmentRole, short>>();
            StoreValidator(SignInNewUser(), Validation.BehaviourType.CanSave, "not blocked", RoleCondition(FilterOperator.Equal, "blocked", r => r.Description));
            // Saved with "open", which does not meet the condition.
            var role = repo.Update(new AttachmentRole { Code = "UV-E1", Description = "open" });

            // Only the new value meets the condition, so this save is refused.
            role.Description = "blocked";
            CollectionAssert.Contains(Refusals(() => repo.Update(role)), "not blocked");
        }

        /// <summary>Filters of an OR group: one met is enough; a negated Equal is met by null (the query's "or is null").</summary>
        [TestMethod]
        public void EntityCondition_OrGroupWithNegatedEqual_IsTrueForANullValue()
        {
            // Together with the filter below, the group reads: Code equals A, or Description does
            // not equal d.
            var cond = RoleCondition(FilterOperator.Equal, "A", r => r.Code);
            cond.FilterParameters.Filters.Single().IsInOrGroup = true;
            var notD = cond.FilterParameters.AddFilter<AttachmentRole>(r => r.Description, FilterOperator.Equal, "d");
            notD.IsNot = notD.IsInOrGroup = true;

            // Code B fails the first filter, but the null Description meets the negated Equal.
            Assert.IsTrue(cond.IsTrueFor(new AttachmentRole { Code = "B" }));
            // Neither filter holds for code B with description d.
            Assert.IsFalse(cond.IsTrueFor(new AttachmentRole { Code = "B", Description = "d" }));
            // Code A alone is enough.
            Assert.IsTrue(cond.IsTrueFor(new AttachmentRole { Code = "A", Description = "d" }));
        }

        /// <summary>Two filters through a set are met by one of its items (the query joins the set once), not by two different ones.</summary>
        [TestMethod]
        public void EntityCondition_TwoFiltersThroughASet_MetByTheSameItem()
        {
            var cond = new Condition.EntityCondition { FilterParameters = new EntityFilterParameters() };
            // Both filters go through UserRoles: one asks for code R1 and the other for
            // description d1.
            cond.FilterParameters.AddFilterDetail<Users.User, int, Users.UserRole, int>(u => u.UserRoles, r => r.Code, FilterOperator.Equal, "R1");
            cond.FilterParameters.AddFilterDetail<Users.User, int, Users.UserRole, int>(u => u.UserRoles, r => r.Description, FilterOperator.Equal, "d1");
            // R1 has d2 and R2 has d1, so the two filters are met only by different roles.
            var user = new Users.User { UserRoles = { new Users.UserRole { Id = 1, Code = "R1", Description = "d2" }, new Users.UserRole { Id = 2, Code = "R2", Description = "d1" } } };

            Assert.IsFalse(cond.IsTrueFor(user));
            // A role with both R1 and d1 meets both filters at once.
            user.UserRoles.Add(new Users.UserRole { Id = 3, Code = "R1", Description = "d1" });
            Assert.IsTrue(cond.IsTrueFor(user));
        }

        [TestMethod]
        public void UserValidator_CanDelete_RefusesTheDeleteNotTheSave()
        {
            var repo = IocContainer.Get<IRepository<AttachmentRole, short>>();
            // Only deleting is refused.
            StoreValidator(SignInNewUser(), Validation.BehaviourType.CanDelete, "no deleting");

            // The save goes through even though the validator targets this user.
            var role = repo.Update(new AttachmentRole { Code = "UV-D1" });
            CollectionAssert.Contains(Refusals(() => repo.Delete(role)), "no deleting");
        }

        [TestMethod]
        public void UserValidator_StoredAfterTheClassIsValidated_TakesEffect()
        {
            var repo = IocContainer.Get<IRepository<AttachmentRole, short>>();
            var user = SignInNewUser();
            // This save runs before the validator exists, so the class has already been validated
            // once.
            repo.Update(new AttachmentRole { Code = "UV-C1" });
            StoreValidator(user, Validation.BehaviourType.CanSave, "no saving now");

            // A validator stored after that still refuses the next save.
            CollectionAssert.Contains(Refusals(() => repo.Update(new AttachmentRole { Code = "UV-C2" })), "no saving now");
        }

        [TestMethod]
        public void ValidateUser_OnlyWithHisPassword()
        {
            var code = NewUserWithPassword("secret-1");

            // The right password passes; a wrong password or an unknown user code fails.
            Assert.IsTrue(NNMembershipProvider.DefaultProvider.ValidateUser(code, "secret-1"));
            Assert.IsFalse(NNMembershipProvider.DefaultProvider.ValidateUser(code, "secret-2"));
            Assert.IsFalse(NNMembershipProvider.DefaultProvider.ValidateUser(code + "x", "secret-1"));
        }

        [TestMethod]
        public void ChangePassword_WrongOldPassword_Refused()
        {
            var code = NewUserWithPassword("secret-1");

            // A wrong old password refuses the change and leaves the first password valid.
            Assert.IsFalse(NNMembershipProvider.DefaultProvider.ChangePassword(code, "wrong", "secret-2"));
            Assert.IsTrue(NNMembershipProvider.DefaultProvider.ValidateUser(code, "secret-1"));
        }

        public class WarnedNote : Entity<long>, IEntityWithWarnings
        {
            public virtual bool HasWarnings { get; set; }
        }

        /// <summary>The view with warnings shows the warnings column of its calculated fields.</summary>
        [TestMethod]
        public void PredefinedViewWithWarnings_ShowsTheWarningsColumn()
        {
            // The predefined view is built with an empty name and cast to EntityViewParameters.
            var view = (EntityViewParameters)new Warnings.BasePredefinedViewWithWarnings<WarnedNote, long, EntityViewParameters>("").GetView();
            // The expected path is that of the warnings column in the calculated-fields config.
            var warnings = new Warnings.BaseEntityWithWarningsCalcFieldsConfig<WarnedNote, long, EntityViewParameters>().EntityWarnings.Column.PropertyPath;

            // The view holds that one column and nothing else.
            CollectionAssert.AreEqual(new[] { warnings }, view.Columns.Select(c => c.PropertyPath).ToArray());
        }
    }
}

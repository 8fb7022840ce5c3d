/*
 * Checks that changes to an audited entity are written as audit revisions and read back through
 * the audit reader, against a live PostgreSQL database. Init builds the container and registers
 * AuditedNote for audit with Scratch left out. It then sets the revision entity and its listener,
 * maps the note and revision tables, recreates the schema and builds one session factory shared by
 * the test. The test runs an insert, an update and a delete in three separately committed
 * transactions. It then queries the revisions of entity 1 and checks their count, their kinds, the
 * stored values and the revision date.
 */
using System;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Envers;
using NHibernate.Envers.Configuration;
using NHibernate.Envers.Configuration.Fluent;
using NHibernate.Envers.Event;
using NHibernate.Envers.Query;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Tool.hbm2ddl;

namespace MiroLin.BL.Tests
{
    /// <summary>
    /// Properties are virtual so that NHibernate can proxy the entity. Scratch is there to show a
    /// property that is mapped but not audited.
    /// </summary>
    public class AuditedNote
    {
        public virtual long Id { get; set; }
        public virtual string Text { get; set; }
        public virtual string Scratch { get; set; }
    }

    public class AuditedNoteMap : ClassMapping<AuditedNote>
    {
        public AuditedNoteMap()
        {
            Table("TST_NOTE");
            // The generator is Assigned, so the caller sets Id before saving. The test uses 1 and
            // later asks the reader for that same id.
            Id(x => x.Id, m => m.Generator(Generators.Assigned));
            Property(x => x.Text);
            Property(x => x.Scratch);
        }
    }

    /// <summary>Needs PostgreSQL on 127.0.0.1 (AUDIT_TEST_DB overrides the connection string).</summary>
    [TestClass]
    public class AuditTests
    {
        /// <summary>
        /// Built once in Init and used by every session the test opens, so nothing here works
        /// before Init has run.
        /// </summary>
        private static ISessionFactory _factory;

        [ClassInitialize]
        public static void Init(TestContext _)
        {
            LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
            // Only assemblies matching the filter built from the name part MiroLin.BL are
            // inspected when the container is initialized on the next line.
            Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts("MiroLin.BL");
            Model.InitializeContainer();
            // Registered as the modules do; Scratch is kept out of the audit.
            MappingConvention.ModuleRegisterToAuditEntity<AuditedNote>().ExcludeProperty(x => x.Scratch);
            // The Envers configuration is taken from the container after the registration above
            // and is passed to IntegrateWithEnvers further down.
            var audit = IocContainer.Get<FluentConfiguration>();
            // Id and RevisionDateTime are named as the revision number and timestamp of
            // RevisionDataDef, and RevisionListener is handed over for every new revision.
            audit.SetRevisionEntity<RevisionDataDef>(e => e.Id, e => e.RevisionDateTime, new RevisionListener());

            var cfg = new Configuration().DataBaseIntegration(db =>
            {
                // AUDIT_TEST_DB wins when it is set; otherwise the built-in local connection
                // string is used.
                db.ConnectionString = System.Environment.GetEnvironmentVariable("AUDIT_TEST_DB") ?? "Host=127.0.0.1;Port=5432;Username=postgres;Database=postgres";
                db.Dialect<NHibernate.Dialect.PostgreSQL83Dialect>();
                db.Driver<NHibernate.Driver.NpgsqlDriver>();
            });
            var mapper = new MappingConventionMapper();
            mapper.ConfigureMappings();
            mapper.AddMapping<RevisionDataDefNhibMap>();
            mapper.AddMapping<AuditedNoteMap>();
            cfg.AddMapping(mapper.CompileMappingForAllExplicitlyAddedEntities());
            // With the suffix _A, the audit rows of TST_NOTE go to TST_NOTE_A.
            cfg.SetEnversProperty(ConfigurationKey.AuditTableSuffix, "_A");
            // Keeps the entity's last values in the delete revision rather than leaving them
            // empty.
            cfg.SetEnversProperty(ConfigurationKey.StoreDataAtDelete, true);
            cfg.IntegrateWithEnvers(new AuditEventListener(), audit);
            // Create(false, true) drops and recreates the schema in the database without printing
            // the script, so each run starts from empty tables and Id 1 can be inserted again.
            new SchemaExport(cfg).Create(false, true);
            _factory = cfg.BuildSessionFactory();
        }

        /// <summary>
        /// Each call gets its own session and transaction. If work throws, Commit is skipped and
        /// disposing the transaction rolls back. Each commit becomes a separate Envers revision.
        /// </summary>
        private static void InTransaction(Action<ISession> work)
        {
            using (var s = _factory.OpenSession())
            using (var t = s.BeginTransaction())
            {
                work(s);
                t.Commit();
            }
        }

        [TestMethod]
        public void ChangesOfAuditedEntity_AreRecordedAsRevisions_AndReaderAnswersThem()
        {
            // Three commits give three revisions. The second changes Text only through dirty
            // checking of the loaded entity, with no explicit Update call.
            InTransaction(s => s.Save(new AuditedNote { Id = 1, Text = "first", Scratch = "x" }));
            InTransaction(s => s.Get<AuditedNote>(1L).Text = "second");
            InTransaction(s => s.Delete(s.Get<AuditedNote>(1L)));

            using (var s = _factory.OpenSession())
            {
                var reader = s.Auditer();
                // Entity 1 was added, modified and deleted, so exactly 3 revision numbers are
                // expected.
                var revisions = reader.GetRevisions(typeof(AuditedNote), 1L).ToList();
                Assert.AreEqual(3, revisions.Count);

                // With false, each row is an object array of entity, revision entity and revision
                // type rather than the bare entity. With true, the delete revision is included.
                // Ascending order makes rows[0] the insert.
                var rows = reader.CreateQuery().ForRevisionsOfEntity(typeof(AuditedNote), false, true)
                                 .Add(AuditEntity.Id().Eq(1L)).AddOrder(AuditEntity.RevisionNumber().Asc()).GetResultList()
                                 .Cast<object[]>().ToList();
                CollectionAssert.AreEqual(new[] { RevisionType.Added, RevisionType.Modified, RevisionType.Deleted }, rows.Select(r => (RevisionType)r[2]).ToArray());
                Assert.AreEqual("second", ((AuditedNote)rows[1][0]).Text);
                // Scratch was "x" when saved but reads back as null from the audit row.
                Assert.IsNull(((AuditedNote)rows[0][0]).Scratch, "an excluded property is not audited");
                // The timestamp stored on the first revision entity must match the date the reader
                // gives for the first revision number.
                Assert.AreEqual(((RevisionDataDef)rows[0][1]).RevisionDateTime, reader.GetRevisionDate(revisions[0]));
            }
        }
    }
}

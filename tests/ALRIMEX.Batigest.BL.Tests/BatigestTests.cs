/*
 * Checks the Batigest business module as the container loads it: a setup run once for the class
 * builds the container from the MiroLin.BL, MiroLin.Tech.BL and ALRIMEX.Batigest.BL assemblies,
 * and every test then reads its services through IocContainer. The tests cover the module's
 * operation code and descriptor, the rights in its read and admin security policies, and the code
 * that quotes and invoices require. The last test configures every module, compiles the NHibernate
 * mappings for the module assembly's types and drops and recreates their tables on PostgreSQL. It
 * then saves a quote with a line and a cost line plus two invoices linked to each other, and reads
 * them back in a second session.
 */
using System;
using System.Linq;
using ALRIMEX.Batigest.BL.Devis;
using ALRIMEX.Batigest.BL.Facture;
using ALRIMEX.Batigest.BL.Modularity;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.BL.Modularity;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.Modularity;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Tool.hbm2ddl;

namespace ALRIMEX.Batigest.BL.Tests
{
    /// <summary>Like the batch host's accessor: tests run outside any web request.</summary>
    public class NoRequestHttpContextAccessor : Microsoft.AspNetCore.Http.IHttpContextAccessor
    {
        /// <summary>
        /// Nothing assigns this in these tests, so HttpContext stays null, as it is outside a
        /// request.
        /// </summary>
        public Microsoft.AspNetCore.Http.HttpContext HttpContext { get; set; }
    }

    /// <summary>The module as the programs load it: found by its assembly name. The mapping test needs PostgreSQL (AUDIT_TEST_DB).</summary>
    [TestClass]
    public class BatigestTests
    {
        /// <summary>
        /// The lifestyle configurer and the assembly filter are assigned before
        /// InitializeContainer, which builds the container every test below reads.
        /// </summary>
        [ClassInitialize]
        public static void Init(TestContext _)
        {
            LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
            Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts("MiroLin.BL,MiroLin.Tech.BL,ALRIMEX.Batigest.BL");
            Model.InitializeContainer();
        }

        [TestMethod]
        public void Module_FoundByAssemblyName_RegistersItsCodesAndDescriptor()
        {
            // Single throws unless exactly one IRegOperationCodes is registered, so this also
            // proves no other inspected assembly adds one.
            Assert.AreEqual("BG_MR", IocContainer.GetAll<IRegOperationCodes>().Single().CodeMR);
            var module = ModuleDescriptorHelper.GetModuleByType(typeof(Devis.Devis));
            Assert.AreEqual(16, module.ModuleId);
            // The localization function is expected to give back "Module_Name" for the module's
            // name key.
            Assert.AreEqual("Module_Name", module.LocalizationFunc(module.LocalizationNameKey));
        }

        [TestMethod]
        public void DefaultPolicies_ReadGetsAccessRights_AdminAllRights()
        {
            var container = IocContainer.Get<IDefSecurityPoliciesContainer>();
            // Single fails unless exactly one Batigest initializer is registered; its OnInitRole
            // has to run before GetDefPolicies so that the Batigest policies are in the container.
            IocContainer.GetAll<IDefSecurityPolicyInitializer>().OfType<BatigestDefSecurityPolicies>().Single().OnInitRole();
            // ToDictionary throws if two policies share a code, so codes must be unique.
            var policies = container.GetDefPolicies().ToDictionary(p => p.Code, p => p.FunctionalRights.ToList());

            Assert.AreEqual(2, policies[BatigestDefSecurityPolicies.BATIGEST_R].Count);
            Assert.IsTrue(policies[BatigestDefSecurityPolicies.BATIGEST_R].All(r => r.SimpleRight.Category == FunctionalRightCategory.Access));
            Assert.AreEqual(18, policies[BatigestDefSecurityPolicies.BATIGEST_A].Count);
            // AreEquivalent ignores order but compares counts, so the admin policy must hold the
            // same 18 rights as ADMIN_WITHOUT_SBY, with no more duplicates of any right.
            CollectionAssert.AreEquivalent(policies[BatigestDefSecurityPolicies.BATIGEST_A], policies[SecurityPolicyInitializer.ADMIN_WITHOUT_SBY]);
        }

        [TestMethod]
        public void Validation_DevisAndFactureNeedACode()
        {
            // An empty Code, like a Code never set, must yield exactly one validation result, and
            // it must be on Code.
            Assert.AreEqual("Code", new Devis.Devis { Code = "" }.ValidationResults().Single().PropertyName);
            Assert.AreEqual("Code", new Facture.Facture().ValidationResults().Single().PropertyName);
            Assert.IsTrue(new Devis.Devis { Code = "D1" }.IsValid());
        }

        [TestMethod]
        public void Mapping_SavesDevisAndFactureWithLinesAndCosts()
        {
            foreach (var module in IocContainer.GetAll<IBLModuleConfigure>()) module.Configure();
            var cfg = new Configuration().DataBaseIntegration(db =>
            {
                db.ConnectionString = System.Environment.GetEnvironmentVariable("AUDIT_TEST_DB") ?? "Host=127.0.0.1;Port=5432;Username=postgres;Database=postgres";
                db.Dialect<NHibernate.Dialect.PostgreSQL83Dialect>();
                db.Driver<NHibernate.Driver.NpgsqlDriver>();
                // Keywords quoted as the programs' dialect does ("Date"): the web tests share these tables.
                db.KeywordsAutoImport = NHibernate.Cfg.Hbm2DDLKeyWords.AutoQuote;
            });
            var mapper = new MappingConventionMapper();
            mapper.ConfigureMappings();
            // Generic type definitions are left out, as NHibernate cannot map an open generic type
            // as an entity.
            var types = typeof(Modularity.BLConfigure).Assembly.GetTypes().Where(t => !t.IsGenericType).ToList();
            mapper.AddMappings(types);
            cfg.AddMapping(mapper.CompileMappingFor(types));
            // Create(false, true) prints no script and runs it against the database: it drops and
            // then recreates the mapped tables, so the rows stored there before are lost.
            new SchemaExport(cfg).Create(false, true);
            CollectionAssert.AreEqual(new[] { "BG_DEVIS", "BG_DEVIS_LN", "BG_DEVIS_FRSLN", "BG_FACTURE_FRSLN" },
                new[] { typeof(Devis.Devis), typeof(DevisLigne), typeof(DevisFraisLigne), typeof(FactureFraisLigne) }.Select(t => cfg.GetClassMapping(t).Table.Name).ToArray());

            using (var factory = cfg.BuildSessionFactory())
            {
                // Holds the second invoice's identifier, the only one the reading session needs.
                long id;
                using (var s = factory.OpenSession())
                using (var t = s.BeginTransaction())
                {
                    var devis = new Devis.Devis { Code = "D1", Date = new DateTime(2024, 5, 1) };
                    devis.Lignes.Add(new DevisLigne { NumLig = 1, Libelle = "Pose" });
                    devis.Frais.MontantMO = 120m;
                    devis.Frais.Lignes.Add(new DevisFraisLigne { NumLig = 1, Libelle = "Main d'oeuvre", Qte = 2m, Montant = 120m });
                    var first = new Facture.Facture { Code = "F1", DevOrig = devis, Date = devis.Date };
                    var next = new Facture.Facture { Code = "F2", FacPrec = first, Date = devis.Date };
                    first.FacSuiv = next;
                    s.Save(devis);
                    s.Save(first);
                    // Save returns the new identifier as an object; the cast assumes a long key.
                    id = (long)s.Save(next);
                    t.Commit();
                }
                // A fresh session has an empty first-level cache, so everything below is loaded
                // from the database rather than from the saving session's objects.
                using (var s = factory.OpenSession())
                {
                    var next = s.Get<Facture.Facture>(id);
                    // Going from the second invoice to the first and back again checks that both
                    // FacPrec and FacSuiv were stored.
                    Assert.AreEqual("F2", next.FacPrec.FacSuiv.Code);
                    var devis = next.FacPrec.DevOrig;
                    Assert.AreEqual("Pose", devis.Lignes.Single().Libelle);
                    Assert.AreEqual(120m, devis.Frais.MontantMO);
                    // Within one session each row is loaded as a single instance, so the cost
                    // line's Owner must be the very quote reached through the invoice.
                    Assert.AreSame(devis, devis.Frais.Lignes.Single().Owner);
                }
            }
        }
    }
}

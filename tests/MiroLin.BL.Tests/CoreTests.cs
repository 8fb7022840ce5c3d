/*
 * Tests core business-layer pieces without a database: conventional NHibernate mapping of sample
 * entities, a paired many-to-many set, container start-up, parametrized SQL parsing, sliding dates
 * and filter value conversion. The small types at the top are helpers. They are an accessor with
 * no HTTP context, an installer for a fixed-culture user localization, two sample entities to map
 * and an owner/item pair for many-to-many. Each mapping test builds a fresh convention mapper and
 * configuration with the SQL Server 2012 dialect. It compiles only the sample types and reads
 * names back from the resulting mappings.
 */
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.DB;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace MiroLin.BL.Tests
{
    /// <summary>Like the batch host's accessor: tests run outside any web request.</summary>
    public class NoRequestHttpContextAccessor : Microsoft.AspNetCore.Http.IHttpContextAccessor
    {
        /// <summary>
        /// Null unless a test assigns it, as outside any request.
        /// </summary>
        public Microsoft.AspNetCore.Http.HttpContext HttpContext { get; set; }
    }

    /// <summary>What the user session gives a program: the user's culture (installed with the other installers).</summary>
    public class TestUserSessionInstaller : Castle.MicroKernel.Registration.IWindsorInstaller
    {
        /// <summary>
        /// Registers the test localization as the IUserLocalization component under the name
        /// UserSession.
        /// </summary>
        public void Install(Castle.Windsor.IWindsorContainer container, Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store) =>
            container.Register(Castle.MicroKernel.Registration.Component.For<Localization.IUserLocalization>().ImplementedBy<TestUserLocalization>().Named("UserSession"));
    }

    public class TestUserLocalization : Localization.IUserLocalization
    {
        /// <summary>
        /// Starts with the invariant culture, so formatting and parsing do not depend on the
        /// machine's settings; assigning replaces it.
        /// </summary>
        public System.Globalization.CultureInfo CultureInfo { get; set; } = System.Globalization.CultureInfo.InvariantCulture;
        /// <summary>
        /// Always false.
        /// </summary>
        public bool UseLocalizationConst => false;
    }

    /// <summary>
    /// Members are virtual so NHibernate can proxy the entity. Parent references the same type and
    /// Days is a set of plain values, giving the mapping tests a reference column and a value
    /// collection to name.
    /// </summary>
    public class MappedDeal : Entity<long>
    {
        public virtual string Code { get; set; }
        public virtual MappedDeal Parent { get; set; }
        public virtual string Notes { get; set; }
        public virtual System.Collections.Generic.ISet<System.DayOfWeek> Days { get; set; }
    }

    /// <summary>
    /// Also has a Days set, so its collection table can be checked against MappedDeal's.
    /// </summary>
    public class MappedLimit : Entity<long>
    {
        public virtual System.Collections.Generic.ISet<System.DayOfWeek> Days { get; set; }
    }

    /// <summary>A many-to-many side: its items' paired sets hold the owners that have them.</summary>
    public class MnOwner
    {
        /// <summary>
        /// _items holds the plain set and _wrappedItems the evented wrapper that is handed out.
        /// Both are passed by ref so the helpers can create or replace them.
        /// </summary>
        private System.Collections.Generic.ISet<MnItem> _items;
        private EventedSetWrapper<MnItem> _wrappedItems;
        public virtual System.Collections.Generic.ISet<MnItem> Items
        {
            // The getter hands out the wrapper, configured so that changes to this owner's items
            // are mirrored in each item's Owners set.
            get => EventedCollectionExtensions.ConfigureRelationForPureMN(ref _items, ref _wrappedItems, this, x => x.Owners);
            // Assigning a set makes it this owner's container; the many-to-many test shows the
            // items then pair with the new owner only.
            set => EventedCollectionExtensions.SetContainer(ref _items, ref _wrappedItems, value, this);
        }
    }

    public class MnItem
    {
        /// <summary>
        /// A plain set with no pairing logic of its own, filled here only through an owner's Items.
        /// </summary>
        public System.Collections.Generic.ISet<MnOwner> Owners { get; } = new System.Collections.Generic.HashSet<MnOwner>();
    }

    [TestClass]
    public class CoreTests
    {
        [TestMethod]
        public void ConventionalMapping_NamesTableKeyAndReferenceColumns()
        {
            var mapper = new MappingConventionMapper();
            mapper.ConfigureMappings();
            // Only the dialect is configured; these tests open no connection.
            var cfg = new NHibernate.Cfg.Configuration().DataBaseIntegration(db => db.Dialect<NHibernate.Dialect.MsSql2012Dialect>());
            cfg.AddMapping(mapper.CompileMappingFor(new[] { typeof(MappedDeal) }));

            var map = cfg.GetClassMapping(typeof(MappedDeal));
            // The table name is X_ plus the upper-cased class name, here X_MAPPEDDEAL.
            Assert.AreEqual("X_MAPPEDDEAL", map.Table.Name);
            // The key column is the upper-cased class name plus _ID.
            Assert.AreEqual("MAPPEDDEAL_ID", map.Identifier.ColumnIterator.Single().Text);
            Assert.AreEqual("PARENT_ID", map.GetProperty("Parent").ColumnIterator.Single().Text);
            // The entity metadata gives the same column for Parent as the NHibernate mapping.
            Assert.AreEqual("PARENT_ID", EntityMetaDataManager.EntityMetaData(typeof(MappedDeal)).Relations["Parent"].DBColName);
        }

        [TestMethod]
        public void ConventionalMapping_NotesAreATextOfAnyLength()
        {
            var mapper = new MappingConventionMapper();
            mapper.ConfigureMappings();
            var cfg = new NHibernate.Cfg.Configuration().DataBaseIntegration(db => db.Dialect<NHibernate.Dialect.MsSql2012Dialect>());
            cfg.AddMapping(mapper.CompileMappingFor(new[] { typeof(MappedDeal) }));

            // The Notes column must get this length from the convention alone, since MappedDeal
            // declares no length.
            Assert.AreEqual(1073741823, ((NHibernate.Mapping.Column)cfg.GetClassMapping(typeof(MappedDeal)).GetProperty("Notes").ColumnIterator.Single()).Length);
        }

        [TestMethod]
        public void ConventionalMapping_PlainValueCollectionLiesInItsOwnersTable()
        {
            var mapper = new MappingConventionMapper();
            mapper.ConfigureMappings();
            var cfg = new NHibernate.Cfg.Configuration().DataBaseIntegration(db => db.Dialect<NHibernate.Dialect.MsSql2012Dialect>());
            cfg.AddMapping(mapper.CompileMappingFor(new[] { typeof(MappedDeal), typeof(MappedLimit) }));
            // BuildMappings runs before the collection mapping is read.
            cfg.BuildMappings();

            // The collection is looked up by its role: the owner's full name plus .Days.
            var days = cfg.GetCollectionMapping(typeof(MappedDeal).FullName + ".Days");
            // A value set gets a table named after its owner's table plus the property name, keyed
            // by the owner's id column.
            Assert.AreEqual("X_MAPPEDDEAL_DAYS", days.CollectionTable.Name);
            Assert.AreEqual("MAPPEDDEAL_ID", days.Key.ColumnIterator.Single().Text);
            // MappedLimit's Days lands in its own table, so two owners with the same property name
            // do not share one.
            Assert.AreEqual("X_MAPPEDLIMIT_DAYS", cfg.GetCollectionMapping(typeof(MappedLimit).FullName + ".Days").CollectionTable.Name);
        }

        /// <summary>A many-to-many set of one owner given to another moves its items to the new owner: their paired sets no longer hold the old one.</summary>
        [TestMethod]
        public void ManyToMany_SetOfAnotherOwnerAssigned_ItemsPairedWithTheNewOwnerOnly()
        {
            var item = new MnItem();
            var first = new MnOwner();
            first.Items.Add(item);
            // second takes first's set. Afterwards the item's Owners must hold second and no
            // longer first.
            var second = new MnOwner { Items = first.Items };

            CollectionAssert.AreEqual(new[] { second }, item.Owners.ToArray());
        }

        [TestMethod]
        public void InitializeContainer_ResolvesRegisteredComponent()
        {
            // The thread lifestyle is set before initialising, and only MiroLin.BL is scanned, so
            // IMapperHelper must resolve from that assembly.
            LifeStyleConfigurer.Instance = new ThreadLifeStyleConfigurer();
            Model.AssembliesToInspect = Model.CreateFilterBasedOnNameParts("MiroLin.BL");
            Model.InitializeContainer();

            Assert.IsInstanceOfType(IocContainer.Get<IMapperHelper>(), typeof(MapperHelper));
        }

        [TestMethod]
        public void ParseParametrizedSQL_TurnsPlaceholdersIntoTypedParameters()
        {
            // Both placeholders name Entity with the same type. Each becomes @Entity, and the name
            // appears only once in ParameterTypes.
            var p = ParametrizedDBCommandBuilder.ParseParametrizedSQL("SELECT 1 WHERE A = &@Entity TYPE UNIQUEIDENTIFIER@& AND B = &@Entity TYPE UNIQUEIDENTIFIER@&");

            Assert.AreEqual("SELECT 1 WHERE A = @Entity AND B = @Entity", p.Sql);
            Assert.AreEqual("UNIQUEIDENTIFIER", p.ParameterTypes.Single().Value);
        }

        [TestMethod]
        public void SetParameterValue_UnknownParameter_Throws()
        {
            // The parsed SQL declares only parameter A.
            var cmd = new DatabaseCommand(ParametrizedDBCommandBuilder.ParseParametrizedSQL("SELECT &@A TYPE INT@&"));

            // Setting B, which no placeholder declared, throws ArgumentException.
            Assert.ThrowsException<System.ArgumentException>(() => cmd.SetParameterValue("B", 1));
        }

        [TestMethod]
        public void SlidingDate_PreviousWorkingDaySkipsTheWeekend()
        {
            // Subtraction with the Working day kind asks for the previous working day.
            var formula = new SlidingDate.SlidingDateModel
            {
                DateShift = SlidingDate.CalculatedDateShift.Subtraction,
                DateDay = SlidingDate.CalculatedDateDay.Working
            }.ToFormula();

            // The given date falls on a Monday, so stepping back one working day skips Saturday
            // and Sunday and lands on the Friday before.
            Assert.AreEqual(new System.DateTime(2018, 8, 24), SlidingDate.SlidingDateCalculator.CalculateSlidingDate(formula, null, new System.DateTime(2018, 8, 27), null));
        }

        /// <summary>A date filter's value as the KPIs' list links write it (the program's date-with-time format) is read with its time.</summary>
        [TestMethod]
        public void FilterValue_InTheProgramsDateTimeFormat_IsReadWithItsTime()
        {
            var endOfTheDay = new System.DateTime(2026, 12, 15, 23, 59, 59);
            // Written in the program's date-with-time format with the invariant culture, keeping
            // the seconds.
            var value = endOfTheDay.ToString(Localization.BaseLocalizationHelper.CSharpDateTimeFormat, System.Globalization.CultureInfo.InvariantCulture);

            // Reading it back must give the same instant, time of day included.
            Assert.AreEqual(endOfTheDay, new FilterParameterConverter(typeof(System.DateTime)).ConvertValue(value, System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>A filter on a nullable amount column gets its value as a number, like one on a plain amount column.</summary>
        [TestMethod]
        public void FilterValue_OfANullableNumber_IsReadAsANumber()
        {
            // The nullable type is handled like decimal: "12.5" is parsed with the invariant
            // culture into 12.5m.
            Assert.AreEqual(12.5m, new FilterParameterConverter(typeof(decimal?)).ConvertValue("12.5", System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}

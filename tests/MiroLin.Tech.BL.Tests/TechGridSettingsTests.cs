using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Users;

namespace MiroLin.Tech.BL.Tests
{
    [TestClass]
    public class TechGridSettingsTests
    {
        [ClassInitialize]
        public static void Init(TestContext context) => TechBTests.Init(context);

        private static EntityFilterParameter Condition(string path, string value) =>
            new EntityFilterParameter(new PropertyPathInfo(typeof(User), path)) { Operator = FilterOperator.Equal, FilterPropertyValue = value };

        [TestMethod]
        public void MergedFilterTakesTheOtherFiltersConditionOnTheSamePathAndLeavesTheFilterAsItWas()
        {
            var saved = new EntityFilterParameters { Id = 7, Code = "F" };
            saved.Filters.Add(Condition("Code", "A"));
            saved.Filters.Add(Condition("Name", "N"));
            var client = new EntityFilterParameters();
            client.Filters.Add(Condition("Code", "B"));

            var merged = saved.MergeFilters(client);

            Assert.AreEqual(7, merged.Id);
            CollectionAssert.AreEquivalent(new[] { "B", "N" }, merged.Filters.Select(f => f.FilterPropertyValue).ToList());
            CollectionAssert.AreEquivalent(new[] { "A", "N" }, saved.Filters.Select(f => f.FilterPropertyValue).ToList());
            Assert.AreEqual(2, saved.MergeFilters(null).Filters.Count);
        }

        [TestMethod]
        public void DetailPageAddedToAConfigurationBelongsToIt()
        {
            var configuration = new DetailConfiguration { Mode = DetailMode.Advanced };
            var page = new DetailPageConfiguration { Name = "P1", Order = 1 };

            configuration.Pages.Add(page);
            Assert.AreSame(configuration, page.Owner);
            configuration.Pages.Remove(page);
            Assert.IsNull(page.Owner);
        }
    }
}

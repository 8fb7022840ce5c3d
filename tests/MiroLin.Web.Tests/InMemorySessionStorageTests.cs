using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace MiroLin.Web.Tests
{
    [TestClass]
    public class InMemorySessionStorageTests
    {
        /// <summary>A session's storage lists its own entries only, as its Count says, not another session's.</summary>
        [TestMethod]
        public void Enumeration_GivesTheCurrentSessionsEntriesOnly()
        {
            var mine = new InMemorySessionStorage("InMemorySessionStorageTests#mine", false);
            new InMemorySessionStorage("InMemorySessionStorageTests#other", false).Set("key", "other");
            mine.Set("key", "mine");

            var entries = mine.Cast<object>().ToList();

            Assert.AreEqual(mine.Count, entries.Count);
            Assert.AreEqual("[key, mine]", entries.Single().ToString());
        }
    }
}

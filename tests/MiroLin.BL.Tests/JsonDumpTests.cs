using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL.Serialization;
using Newtonsoft.Json;

namespace MiroLin.BL.Tests
{
    [TestClass]
    public class JsonDumpTests
    {
        private class Settings
        {
            [JsonIgnore] public string Code { get; set; } = "C1";
            [JsonIgnore, CustomJsonIgnore] public string Tree { get; set; } = "huge";
        }

        [TestMethod]
        public void FullDumpWritesIgnoredPropertiesButNotCustomIgnoredOnes()
        {
            var json = JsonConvert.SerializeObject(new Settings(), new JsonSerializerSettings { ContractResolver = new JsonIgnoreAttributeIgnorerContractResolver() });

            Assert.AreEqual("{\"Code\":\"C1\"}", json);
        }
    }
}

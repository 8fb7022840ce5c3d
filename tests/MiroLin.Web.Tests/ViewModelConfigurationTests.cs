using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.Web.ViewModelConfiguration;

namespace MiroLin.Web.Tests
{
    [TestClass]
    public class ViewModelConfigurationTests
    {
        /// <summary>A configurator created with parameters and no variation (a card test's, UseEntityViewModelOf's) has a cache key.</summary>
        [TestMethod]
        public void GetKey_CreationParametersWithoutVariation_NameTheTypeAndTheParameters()
        {
            var key = new ViewModelData { ViewModelType = typeof(string), VmCreationParameters = new object[] { true } }.GetKey();

            Assert.AreEqual(BaseViewModelVariationParameters.GetTypeLongName(typeof(string)) + "]].[[]].[[True", key);
        }
    }
}

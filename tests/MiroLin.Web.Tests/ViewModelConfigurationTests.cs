using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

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

        /// <summary>Two table fields alike are equal.</summary>
        [TestMethod]
        public void TableFields_WithTheSameOrder_AreEqual()
        {
            Assert.AreEqual(new TableField { Order = 2 }, new TableField { Order = 2 });
        }
    }
}

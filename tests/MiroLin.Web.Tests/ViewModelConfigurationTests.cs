using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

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

        /// <summary>A condition added to a field disabled outright keeps it disabled (Or), rather than failing when the card is drawn.</summary>
        [TestMethod]
        public void SetDisabled_AConditionAfterAFixedFlag_KeepsTheFlag()
        {
            var desc = new PropertyMetadataDescriptor("Code", typeof(string), null, typeof(object), ViewModelInheritanceType.LastWinUnion)
                .SetDisabled().SetDisabled((h, model) => false);

            Assert.IsTrue(desc.GetAttributesOfType<DisabledAttribute>().Single().ConditionFunc(null, null));
        }

        /// <summary>With the caption shown, the none value, required flag and hide setting are kept, and a later call replaces an earlier one.</summary>
        [TestMethod]
        public void SetFlagsEnum_WithTheCaptionShown_KeepsTheLastOptions()
        {
            var desc = new PropertyMetadataDescriptor("Flags", typeof(System.IO.FileAccess), null, typeof(object), ViewModelInheritanceType.LastWinUnion)
                .SetFlagsEnum().SetFlagsEnum(true, true, 4, false, false);

            var options = desc.GetAttributesOfType<FlagsEnumAttribute>().Single();
            Assert.AreEqual((byte)4, options.NoneValue);
            Assert.IsFalse(options.IsRequired);
            Assert.IsFalse(options.HideNoneValue);
        }

        /// <summary>Two table fields alike are equal.</summary>
        [TestMethod]
        public void TableFields_WithTheSameOrder_AreEqual()
        {
            Assert.AreEqual(new TableField { Order = 2 }, new TableField { Order = 2 });
        }
    }
}

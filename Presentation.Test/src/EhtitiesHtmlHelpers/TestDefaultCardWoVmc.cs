/*
 * Renders the DefaultCard view once for a ModelWithStringEnumProperty with no custom configurator
 * and checks the resulting HTML. ClassInitialize narrows model registration to the test model,
 * builds the view model, and stores the parsed document in a static field that every test reads.
 * ClassCleanup restores the Model settings saved at start-up. The tests check the hidden Id input,
 * the enum select with its options and default selection, and the table layout of the card.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using HtmlAgilityPack;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Views.Shared;
using RazorGenerator.Testing;

namespace Presentation.Test.EhtitiesHtmlHelpers {
    [NonMapped]
    public class ModelWithStringEnumProperty : Entity<int> {
        /// <summary>
        /// Sets EnumProperty to TypeCode.Object, so the rendered select is expected to mark that
        /// option as selected.
        /// </summary>
        public ModelWithStringEnumProperty() { EnumProperty = TypeCode.Object; }

        public virtual string StringProperty { get; set; }

        public virtual TypeCode EnumProperty { get; set; }
    }

    [TestClass]
    public class TestDefaultCardWoVmc {
        private static Predicate<AssemblyName> _assembliesToInspect;
        private static Func<Assembly, IEnumerable<Type>> _typeToInspect;
        /// <summary>
        /// Shared by all tests in the class and never changed after ClassInitialize, so the tests
        /// do not depend on running order.
        /// </summary>
        private static HtmlNode _docNode;

        [ClassInitialize]
        public static void ClassInitialize(TestContext _) {
            // Only ModelWithStringEnumProperty is registered from this assembly, so other test
            // models defined here do not affect the rendered card.
            CardTestUtility.InitializeWebUItest(ref _assembliesToInspect, ref _typeToInspect,
                typeof(ModelWithStringEnumProperty));
            var view = new DefaultCard();
            var entityWithExtenders =
                CardTestUtility.CreateCardViewModel<ModelWithStringEnumProperty, int>(view.ViewData);
            _docNode = view.RenderAsHtml(entityWithExtenders).DocumentNode;
        }

        [ClassCleanup]
        public static void TestCleanup() {
            CardTestUtility.RestoreStaticPropertiesAfterWebUItest(_assembliesToInspect, _typeToInspect);
        }

        [TestMethod]
        public void TestHiddenId() {
            // If no input exists, the null-conditional chain yields null for the whole expression
            // and the following assertion fails with a message instead of throwing.
            var node = _docNode.SelectNodes(".//input")?.ToList()[0];
            Assert.IsTrue(node != null, "Id input does not exist");
            Assert.IsTrue(string.Equals(node.Id, "Entity_Id", StringComparison.OrdinalIgnoreCase),
                "Id attribute is not correct");
            CardTestUtility.CheckNodeAttribute(node, "name", "Entity.Id");
            CardTestUtility.CheckNodeAttribute(node, "type", "hidden");
            // The value is "0" because the model is created new and its integer Id keeps the
            // default value.
            CardTestUtility.CheckNodeAttribute(node, "value", "0");
        }

        [TestMethod]
        public void TestEnumProperty() {
            var node = _docNode.SelectNodes(".//select")?.ToList()[0];
            Assert.IsTrue(node != null, "Select element does not exist");
            Assert.IsTrue(string.Equals(node.Id, "Entity_EnumProperty", StringComparison.OrdinalIgnoreCase),
                "Id attribute is not correct");
            CardTestUtility.CheckNodeAttribute(node, "name", "Entity.EnumProperty");
        }

        [TestMethod]
        public void TestEnumOptions() {
            var objNodes = _docNode.SelectNodes(".//option");
            // Names and values are read in the same declaration order, so index listCount pairs
            // each option with one TypeCode member.
            var list = FastEnumUtility.FastEnum.GetNames<TypeCode>();
            Assert.IsTrue(objNodes.Count == list.Count, "Number of enum options is not correct");
            var typeCodes = FastEnumUtility.FastEnum.GetValues<TypeCode>();
            var listCount = 0;
            foreach (var item in objNodes) {
                CardTestUtility.CheckNodeAttribute(item, "value", typeCodes[listCount].ToStringEnum());
                // HtmlAgilityPack parses option as an empty element by default, so the label text
                // becomes the next sibling node rather than the option's inner text.
                var name = item.NextSibling.InnerText;
                Assert.IsTrue(string.Equals(name, list[listCount], StringComparison.OrdinalIgnoreCase), "");
                //Checking that default value is selected
                var selected = item.GetAttributeValue("selected", null);
                // Only options that carry a selected attribute are checked, and each of them must
                // be the TypeCode.Object option.
                if (!string.IsNullOrWhiteSpace(selected)) {
                    Assert.IsTrue(
                        string.Equals(selected, "selected", StringComparison.OrdinalIgnoreCase) && string.Equals(name,
                            TypeCode.Object.ToStringEnum(),
                            StringComparison.InvariantCulture),
                        $"{name} is selected instead of TypeCode.Object");
                }

                listCount++;
            }
        }

        [TestMethod]
        public void TestIfCardUsesTableLayout() {
            var tables = _docNode.SelectNodes(".//table");
            Assert.IsTrue(tables?.Count > 0, "Table layout is not used");
            var rows = tables[0].SelectNodes(".//tr");
            // Two rows are expected, one for each of StringProperty and EnumProperty, while Id is
            // rendered as the hidden input checked above.
            Assert.IsTrue(rows.Count == 2, "Number of rows in table does not equal to number of visible entity properties");
            var rowCount = 0;
            foreach (var item in rows) {
                rowCount++;
                Assert.IsTrue(item.SelectNodes(".//td").Count == 2, "Table row #" + rowCount + " contains wrong number of columns (<> 2)");
            }
        }
    }
}

/*
 * Tests ComponentBuilders.Html.AddToHtml, which merges the properties of an anonymous object into
 * the opening tag of an HTML string under one of three AdditionType modes. Input with no tag,
 * whether an empty string or plain text, comes back unchanged in every mode. When there is a tag,
 * the new attributes are written before the existing ones, existing attributes are rewritten
 * without spaces around '=', and a space is placed before the closing '>'. The modes differ only
 * when an attribute already exists: Add appends the new value after a space, AddIfNotExist keeps
 * the old value, and ReplaceIfExist overwrites it.
 */
using MvcFakes;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using System.Web.Mvc;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Presentation.Test.EhtitiesHtmlHelpers
{
    [TestClass]
    public class TestHtmlAttributesAdding
    {
        public TestHtmlAttributesAdding()
        {
        }
		/// <summary>
		/// Assigned by the MSTest runner before each test runs.
		/// </summary>
		public TestContext TestContext { get; set; }

        #region Emty sImple tag
        [TestMethod]
        [TestCategory("Nightly")]
        public void AddSomeAttributesToEmptyTag_AddIfExist()
        {
            // "@class" is needed because class is a C# keyword; the attribute name emitted is
            // "class", as the expected strings in the tag tests show.
            string actual =
                ComponentBuilders.Html.AddToHtml(string.Empty, new { @class = "testClass", disabled = "disabled" }, AdditionType.Add);
            Assert.AreEqual(actual, string.Empty, "Attributes are not added");
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void AddSomeAttributesToEmptyTag_IgnoreIfExist()
        {
            string actual =
                ComponentBuilders.Html.AddToHtml(string.Empty, new { @class = "testClass", disabled = "disabled" }, AdditionType.AddIfNotExist);
            Assert.AreEqual(actual, string.Empty, "Attributes are not added");
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void AddSomeAttributesToEmptyTag_ReplaceIfExist()
        {
            string actual =
                ComponentBuilders.Html.AddToHtml(string.Empty, new { @class = "testClass", disabled = "disabled" }, AdditionType.ReplaceIfExist);
            Assert.AreEqual(actual, string.Empty, "Attributes are not added");
        }

        /// <summary>
        /// Plain text such as "123" has no tag to take the attributes, so the text comes back
        /// exactly as given whatever the mode.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void AddSomeAttributesToNotTag_AddIfExist()
        {
            string actual =
                ComponentBuilders.Html.AddToHtml("123", new { @class = "testClass", disabled = "disabled" }, AdditionType.Add);
            Assert.AreEqual("123", actual, "Attributes are not added");
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void AddSomeAttributesToNotTag_IgnoreIfExist()
        {
            string actual =
                ComponentBuilders.Html.AddToHtml("123", new { @class = "testClass", disabled = "disabled" }, AdditionType.AddIfNotExist);
            Assert.AreEqual("123", actual, "Attributes are not added");
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void AddSomeAttributesToNotTag_ReplaceIfExist()
        {
            string actual =
                ComponentBuilders.Html.AddToHtml("123", new { @class = "testClass", disabled = "disabled" }, AdditionType.ReplaceIfExist);
            Assert.AreEqual("123", actual, "Attributes are not added");
        }
        #endregion

        #region Ok simple tag
        /// <summary>
        /// When none of the attributes are present yet, all three modes must give the same result,
        /// so these three tests share one expected string.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void AddSomeAttributesToTagWoAttrs_AddIfExist()
        {
            string actual =
                ComponentBuilders.Html.AddToHtml("<a>123</a>", new { @class = "testClass", disabled = "disabled" }, AdditionType.Add);
            // The attributes go straight after the tag name, in the order the anonymous object
            // declares them, each followed by a space; the inner text and the closing tag are left
            // untouched.
            Assert.AreEqual("<a class=\"testClass\" disabled=\"disabled\" >123</a>", actual, "Attributes are not added");
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void AddSomeAttributesToTagWoAttrs_IgnoreIfExist()
        {
            string actual =
                ComponentBuilders.Html.AddToHtml("<a>123</a>", new { @class = "testClass", disabled = "disabled" }, AdditionType.AddIfNotExist);
            Assert.AreEqual("<a class=\"testClass\" disabled=\"disabled\" >123</a>", actual, "Attributes are not added");
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void AddSomeAttributesToTagWoAttrs_ReplaceIfExist()
        {
            string actual =
                ComponentBuilders.Html.AddToHtml("<a>123</a>", new { @class = "testClass", disabled = "disabled" }, AdditionType.ReplaceIfExist);
            Assert.AreEqual("<a class=\"testClass\" disabled=\"disabled\" >123</a>", actual, "Attributes are not added");
        }

        /// <summary>
        /// Leading whitespace before the tag must survive and must not stop the tag from being
        /// found.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void AddSomeAttributesToStringWithSpacesBeforeTag_AddIfExist()
        {
            string actual =
                ComponentBuilders.Html.AddToHtml("\r\n<a id = \"test\" href=\"#\"></a>", new { @class = "testClass", disabled = "disabled" }, AdditionType.Add);
            // The leading "\r\n" is kept as it is, and the spaced "id = \"test\"" comes back as
            // id="test", placed after the new attributes.
            Assert.AreEqual("\r\n<a class=\"testClass\" disabled=\"disabled\" id=\"test\" href=\"#\" ></a>", actual, "Attributes are not added");
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void AddSomeAttributesToStringWithSpacesBeforeTag_IgnoreIfExist()
        {
            string actual =
                ComponentBuilders.Html.AddToHtml("\r\n<a id = \"test\" href=\"#\"></a>", new { @class = "testClass", disabled = "disabled" }, AdditionType.AddIfNotExist);
            Assert.AreEqual("\r\n<a class=\"testClass\" disabled=\"disabled\" id=\"test\" href=\"#\" ></a>", actual, "Attributes are not added");
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void AddSomeAttributesToStringWithSpacesBeforeTag_ReplaceIfExist()
        {
            string actual =
                ComponentBuilders.Html.AddToHtml("\r\n<a id = \"test\" href=\"#\"></a>", new { @class = "testClass", disabled = "disabled" }, AdditionType.ReplaceIfExist);
            Assert.AreEqual("\r\n<a class=\"testClass\" disabled=\"disabled\" id=\"test\" href=\"#\" ></a>", actual, "Attributes are not added");
        }

        /// <summary>
        /// Same input without the leading line break, showing that the result does not depend on
        /// it.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void AddSomeNonExistingAttributes_AddIfExist()
        {
            string actual =
                ComponentBuilders.Html.AddToHtml("<a id = \"test\" href=\"#\"></a>", new { @class = "testClass", disabled = "disabled" }, AdditionType.Add);
            Assert.AreEqual("<a class=\"testClass\" disabled=\"disabled\" id=\"test\" href=\"#\" ></a>", actual, "Attributes are not added");
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void AddSomeNonExistingAttributes_IgnoreIfExist()
        {
            string actual =
                ComponentBuilders.Html.AddToHtml("<a id = \"test\" href=\"#\"></a>", new { @class = "testClass", disabled = "disabled" }, AdditionType.AddIfNotExist);
            Assert.AreEqual("<a class=\"testClass\" disabled=\"disabled\" id=\"test\" href=\"#\" ></a>", actual, "Attributes are not added");
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void AddSomeNonExistingAttributes_ReplaceIfExist()
        {
            string actual =
                ComponentBuilders.Html.AddToHtml("<a id = \"test\" href=\"#\"></a>", new { @class = "testClass", disabled = "disabled" }, AdditionType.ReplaceIfExist);
            Assert.AreEqual("<a class=\"testClass\" disabled=\"disabled\" id=\"test\" href=\"#\" ></a>", actual, "Attributes are not added");
        }

        /// <summary>
        /// From here on, one of the attributes (id) is already on the tag, and this is the only
        /// case where the three modes differ.
        /// </summary>
        [TestMethod]
        [TestCategory("Nightly")]
        public void AddSomeExistingAttributes_AddIfExist()
        {
            string actual =
                ComponentBuilders.Html.AddToHtml("<a id = \"test\" href=\"#\"></a>", new { id = "testId", disabled = "disabled" }, AdditionType.Add);
            // In Add mode the existing id keeps its position and its value is extended, "test"
            // plus a space plus "testId"; disabled is new, so it still goes first.
            Assert.AreEqual("<a disabled=\"disabled\" id=\"test testId\" href=\"#\" ></a>", actual, "Attributes are not added");
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void AddSomeExistingAttributes_IgnoreIfExist()
        {
            string actual =
                ComponentBuilders.Html.AddToHtml("<a id = \"test\" href=\"#\"></a>", new { id = "testId", disabled = "disabled" }, AdditionType.AddIfNotExist);
            // In AddIfNotExist mode the existing id="test" is left alone, and only disabled is
            // added.
            Assert.AreEqual("<a disabled=\"disabled\" id=\"test\" href=\"#\" ></a>", actual, "Attributes are not added");
        }

        [TestMethod]
        [TestCategory("Nightly")]
        public void AddSomeExistingAttributes_ReplaceIfExist()
        {
            string actual =
                ComponentBuilders.Html.AddToHtml("<a id = \"test\" href=\"#\"></a>", new { id = "testId", disabled = "disabled" }, AdditionType.ReplaceIfExist);
            // In ReplaceIfExist mode id takes the new value "testId" but stays in its original
            // position after the new disabled attribute.
            Assert.AreEqual("<a disabled=\"disabled\" id=\"testId\" href=\"#\" ></a>", actual, "Attributes are not added");
        }
        #endregion
    }
}

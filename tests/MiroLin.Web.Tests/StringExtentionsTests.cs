using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.Web.Extenders;

namespace MiroLin.Web.Tests
{
    [TestClass]
    public class StringExtentionsTests
    {
        /// <summary>An empty attribute value ends at its own closing quote, so the markup after it stays as it was.</summary>
        [TestMethod]
        public void ReplaceHtmlAttribute_EmptyValueIsReplacedInPlace()
        {
            Assert.AreEqual("<input name=\"Code\" type=\"text\">", "<input name=\"\" type=\"text\">".ReplaceHtmlAttribute("name", "Code"));
        }
    }
}

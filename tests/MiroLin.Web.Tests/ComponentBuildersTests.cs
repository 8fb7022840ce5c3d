using System.Web.Mvc;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.HtmlExtensions;
using MiroLin.Web.ViewModelConfiguration.Metadata;

namespace MiroLin.Web.Tests
{
    [TestClass]
    public class ComponentBuildersTests
    {
        /// <summary>Attributes without a value, before the first quoted one and after the last, stay in the tag.</summary>
        [TestMethod]
        public void AddToHtml_KeepsAttributesWithoutValue()
        {
            Assert.AreEqual("<input disabled id=\"x\" class=\"a\" readonly >", "<input disabled class=\"a\" readonly>".AddToHtml(new { id = "x" }));
        }
    }
}

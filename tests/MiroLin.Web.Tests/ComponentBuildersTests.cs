using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MiroLin.BL;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders.TabControls;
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

        /// <summary>A name that is the tag's last attribute keeps the tag's closing bracket.</summary>
        [TestMethod]
        public void GetHtmlWithOldNameAttibute_KeepsTheClosingBracket()
        {
            Assert.AreEqual("<select id=\"C\" name=\"Code\" data-old-name=\"Code\" ><option></option></select>",
                "<select id=\"C\" name=\"Code\"><option></option></select>".GetHtmlWithOldNameAttibute(true));
        }

        /// <summary>An empty nullable number is shown empty, so it is posted back empty, not as 0.</summary>
        [TestMethod]
        public void Int32Builder_ShowsAnEmptyNullableEmpty()
        {
            var helper = new HtmlHelper(new ViewContext { ViewData = new ViewDataDictionary() }, new ViewPage());
            var metadata = new ModelMetadata(new EmptyModelMetadataProvider(), null, () => null, typeof(int?), "Qty");

            StringAssert.Contains(new Int32Builder(helper, metadata, "Qty").ToHtml().ToHtmlString(), "value=\"\"");
        }

        /// <summary>SelectedIndex returns the tab strip builder itself, so a call can be chained on it.</summary>
        [TestMethod]
        public void TabStripSelectedIndex_ReturnsTheBuilder()
        {
            var builder = new TelericTabStripBuilder(null, null);

            Assert.AreSame<object>(builder, builder.SelectedIndex(1));
        }

        public class Leaf : ITreeNode, IListEntity
        {
            public string Code { get; set; }
        }

        /// <summary>A tree of an ordinary entity type shows the entities it is given, in the tree and in the drop-down.</summary>
        [TestMethod]
        public void TreeViewEntity_OfAnOrdinaryType_ListsTheGivenEntities()
        {
            var tree = new TreeViewEntity<Leaf, ISet<Leaf>>(new[] { new Leaf { Code = "A" }, new Leaf { Code = "B" } });

            CollectionAssert.AreEqual(new[] { "A", "B" }, tree.SelectTreeList.Select(n => n.Text).ToArray());
            Assert.AreEqual(2, tree.SelectList.Count);
        }

        /// <summary>No value for a nullable type is null, as a rule filter with no right-hand value gives.</summary>
        [TestMethod]
        public void ChangeTypeAndNullable_NullForANullableIsNull()
        {
            Assert.IsNull(typeof(int?).ChangeTypeAndNullable(null));
        }

        /// <summary>A nullable enum is of the numeric function type, as the enum itself is.</summary>
        [TestMethod]
        public void GetFunctionValueType_NullableEnumIsNumeric()
        {
            Assert.AreEqual("numeric", typeof(System.DayOfWeek?).GetFunctionValueType());
        }

        /// <summary>A grid of the view's own list, with no property name, is drawn.</summary>
        [TestMethod]
        public void CardGrid_OfTheViewsOwnList_IsDrawn()
        {
            var viewData = new ViewDataDictionary(new List<Leaf> { new Leaf { Code = "A" } });
            var helper = new HtmlHelper(new ViewContext { ViewData = viewData }, new ViewPage { ViewData = viewData });

            StringAssert.Contains(new CardGridBuilder(helper, false).ToHtml<Leaf>().ToHtmlString(), "id=\"Grid\"");
        }
    }
}

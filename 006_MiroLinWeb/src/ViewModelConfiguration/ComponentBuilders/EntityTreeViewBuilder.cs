using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.Metadata;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    /// <summary>
    /// A property shown as a checkbox tree of the entities its TreeView attribute lists; the entities the property holds
    /// are checked and their ids posted, comma-separated, under the property name.
    /// </summary>
    public class EntityTreeViewBuilder
    {
        public EntityTreeViewBuilder(HtmlHelper helper, string propertyName, bool isForEdit = false)
        {
            HtmlHelper = helper;
            PropertyName = propertyName;
            Editable = isForEdit;
        }

        public HtmlHelper HtmlHelper { get; }
        public string PropertyName { get; }
        public bool Editable { get; }

        public MvcHtmlString ToHtml()
        {
            var metadata = HtmlHelper.ViewData.ModelMetadata.GetPropertyMetadata(PropertyName);
            var treeEntity = metadata.AdditionalValues.TryGetValue("TreeView", out var te) ? te as ISelectTreeEntity : null;
            var selected = new HashSet<string>(((metadata.Model as IEnumerable) ?? new object[0]).OfType<IEntity>().Select(e => Convert.ToString(e.Id, Tools.Cult.Inv())));
            var name = PropertyName.Replace('.', '_');
            var tree = HtmlHelper.Kendo().TreeView().Name("entityTree_" + name)
                .Items(items => AddItems(items, (treeEntity?.SelectTreeList ?? new List<TreeViewNode>()).Cast<ITreeViewNode>(), selected));
            var hidden = new TagBuilder("input");
            hidden.MergeAttribute("type", "hidden");
            hidden.MergeAttribute("name", PropertyName);
            hidden.MergeAttribute("value", string.Join(",", selected));
            return new MvcHtmlString("<label for=\"" + name + "\">" + HtmlHelper.Encode(metadata.DisplayName ?? metadata.PropertyName) + "</label>"
                + tree.ToHtmlString() + hidden.ToString(TagRenderMode.SelfClosing));
        }

        private void AddItems(TreeViewItemFactory items, IEnumerable<ITreeViewNode> nodes, ISet<string> selected)
        {
            foreach (var node in nodes.Where(n => n.Visible))
                items.Add().Text(node.Text).Id(node.Value).Expanded(node.Expanded)
                    .Checked(node.Checked || node.Value != null && selected.Contains(node.Value)).Enabled(Editable && node.Checkable)
                    .Items(children => AddItems(children, node.Children ?? Enumerable.Empty<ITreeViewNode>(), selected));
        }
    }
}

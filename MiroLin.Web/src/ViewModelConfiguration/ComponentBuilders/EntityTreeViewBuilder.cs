using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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
            // An item of a tagged type (its static TagType, as the binder takes it) stands for its Tag's entity, and is posted as "id=value" when its type serializes it.
            var items = ((metadata.Model as IEnumerable) ?? new object[0]).OfType<IEntity>().ToList();
            var posted = items.Select(e => e.GetType().GetProperty("TagType") != null && e.GetType().GetProperty("Tag")?.GetValue(e) is IEntity tag
                ? Convert.ToString(tag.Id, Tools.Cult.Inv()) + (e.GetType().GetMethod("Serialize", new[] { e.GetType() }) is MethodInfo serialize ? "=" + serialize.Invoke(null, new object[] { e }) : string.Empty)
                : Convert.ToString(e.Id, Tools.Cult.Inv())).ToList();
            var selected = new HashSet<string>(posted.Select(p => p.Split('=')[0]));
            var name = PropertyName.Replace('.', '_');
            var tree = HtmlHelper.Kendo().TreeView().Name("entityTree_" + name)
                .Items(items => AddItems(items, (treeEntity?.SelectTreeList ?? new List<TreeViewNode>()).Cast<ITreeViewNode>(), selected));
            var hidden = new TagBuilder("input");
            hidden.MergeAttribute("type", "hidden");
            hidden.MergeAttribute("name", PropertyName);
            hidden.MergeAttribute("value", string.Join(",", posted));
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

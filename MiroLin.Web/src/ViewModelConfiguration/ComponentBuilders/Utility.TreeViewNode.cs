/*
 * Models one tree view node on top of MVC's SelectListItem and renders the node and its children
 * as nested li and ul markup. The interface's Value, Text and Selected forward to the base item,
 * so both views of the node share one state. InnerHtml builds the node's tag from
 * GetAttributesStr, which takes its state text from GetStateData, and then recurses into each
 * child's InnerHtml.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using Newtonsoft.Json;
using System.Text;

using MiroLin.Tech.BL.XEye;
using MiroLin.Tools;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders {
    public class TreeViewNode : SelectListItem, ITreeViewNode
    {
        /// <summary>
        /// These explicit implementations forward to SelectListItem, so setting a value through the
        /// interface or through the base class changes the same value.
        /// </summary>
        string ITreeViewNode.Value {
            get { return base.Value; }
            set { base.Value = value; }
        }

        string ITreeViewNode.Text {
            get { return base.Text; }
            set { base.Text = value; }
        }

        bool ITreeViewNode.Selected {
            get { return base.Selected; }
            set { base.Selected = value; }
        }

        public string Description { get; set; }
        public bool Checked { get; set; }

        public bool Expanded { get; set; }

        public bool Selectable { get; set; }

        public bool Checkable { get; set; }

        public bool Expandable { get; set; }
        /// <summary>
        /// Determines if this node should be visible in the treeview
        /// </summary>
        public bool Visible { get; set; }

        public bool Conditionable { get; set; }

        public CheckTypes? CheckTypes { get; set; }

        public string ClassId { get; set; }

        /// <summary>
        /// Defaults to true, while the other flags start false.
        /// </summary>
        public bool Enabled { get; set; } = true;
        public MultiBoxState? State { get; set; }

        /// <summary>
        /// Uses the first source that is set, in this order: State as lowercase text, then
        /// SecPolCondsData, then XEyePolCondsData, each serialized as camelCase JSON. It returns
        /// null when none is set.
        /// </summary>
        public string GetStateData() {
            if (State.HasValue) {
                return State.Value.ToStringEnum().ToLowerInvariant();
            }

            if (SecPolCondsData != null) {
                return JsonConvert.SerializeObject(SecPolCondsData, new JsonSerializerSettings() {
                    ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver {
                        NamingStrategy = new Newtonsoft.Json.Serialization.CamelCaseNamingStrategy()
                    }
                });
            }

            if (XEyePolCondsData != null) {
                return JsonConvert.SerializeObject(XEyePolCondsData, new JsonSerializerSettings() {
                    ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver {
                        NamingStrategy = new Newtonsoft.Json.Serialization.CamelCaseNamingStrategy()
                    }
                });
            }
            
            return null;
        }

        public SecPolCondsData SecPolCondsData { get; set; }
        public XEyePolCondsData XEyePolCondsData { get; set; }
        public IReadOnlyCollection<ITreeViewNode> Children { get; set; }

        /// <summary>
        /// Is kept out of both JavaScriptSerializer and Json.NET output, so serializing a node
        /// gives its data, not the rendered subtree. Value is attribute-encoded and Text is
        /// HTML-encoded.
        /// </summary>
        [System.Web.Script.Serialization.ScriptIgnore]
        [JsonIgnore]
        public string InnerHtml => "<li id=\"" + HttpUtility.HtmlAttributeEncode(Value) + "\" " + GetAttributesStr() + ">" + HttpUtility.HtmlEncode(Text) + GetChildInnerHtml() + "</li>";

        string GetAttributesStr() {
            string stateData = GetStateData();
            // State text gets a k-state- prefix, so checked becomes k-state-checked. JSON is kept
            // as is, and its quotes are later encoded as &quot;. Null becomes empty, so data-state
            // is always written, empty when no state exists.
            stateData = stateData != null ? State.HasValue ? $"k-state-{stateData}" : stateData : string.Empty;

            return (stateData != null ? $"data-state=\"{HttpUtility.HtmlAttributeEncode(stateData)}\" " : string.Empty) +
                   "class=\"" + (Checked ? "checked " : string.Empty) +
                   (Selected ? "selected " : string.Empty) +
                   (Children?.Count > 0 ? "expanded folder" : string.Empty) +
                   "\" " + (Visible ? string.Empty : "style=\"display:none\"");
        }

        string GetChildInnerHtml()
        {
            if (Children?.Count > 0)
            {
                // Each child renders through its own InnerHtml, so the whole subtree is built
                // recursively. The pooled builder is released when its string is taken.
                StringBuilder builder = PooledStringBuilder.Get(512).Append("<ul>");
                foreach (ITreeViewNode node in Children)
                {
                    builder.Append(node.InnerHtml);
                }

                builder.Append("</ul>");
                return PooledStringBuilder.GetStringAndRelease(builder);
            }

            return string.Empty;
        }
    }
}

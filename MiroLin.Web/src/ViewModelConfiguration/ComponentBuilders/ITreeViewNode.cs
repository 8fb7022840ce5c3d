/*
 * Describes one node of a checkable tree: its value, text and description, flags for check,
 * selection, expansion, visibility and interaction, an optional rights check type, a box state,
 * security and XEye policy condition data, and child nodes of the same interface, so trees nest to
 * any depth.
 */
using System.Collections.Generic;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.XEye;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    public interface ITreeViewNode
    {
        string Value { get; set; }
        string Text { get; set; }
        string Description { get; set; }
        bool Checked { get; set; }
        bool Selected { get; set; }
        bool Expanded { get; set; }
        bool Enabled { get; set; }
        bool Selectable { get; set; }
        bool Checkable { get; set; }
        bool Expandable { get; set; }
        bool Visible { get; set; }
        bool Conditionable { get; set; }
        /// <summary>
        /// CheckTypes and State are both nullable, so null marks an unset value apart from every
        /// enum member.
        /// </summary>
        MiroLin.Tech.BL.Security.Rights.CheckTypes? CheckTypes { get; set; }
        string ClassId { get; set; }
        MultiBoxState? State { get; set; }
        SecPolCondsData SecPolCondsData { get; set; }
        XEyePolCondsData XEyePolCondsData { get; set; }
        /// <summary>
        /// Typed IReadOnlyCollection, so children cannot be added or removed through it; the whole
        /// collection is replaced through the setter.
        /// </summary>
        IReadOnlyCollection<ITreeViewNode> Children { get; set; }
        string InnerHtml { get; }
        string GetStateData();
    }
}

/*
 * Extends the select list with tree nodes, per-node MultiBoxState values and the tree's
 * TreeViewType.
 */
using System.Collections.Generic;

namespace MiroLin.Web.ViewModelConfiguration.ComponentBuilders
{
    public interface ISelectTreeEntity : ISelectListEntity
    {
        IList<TreeViewNode> SelectTreeList { get; }
        IList<MultiBoxState> NodeStates { get; }
        TreeViewType TreeType { get; }
    }
}

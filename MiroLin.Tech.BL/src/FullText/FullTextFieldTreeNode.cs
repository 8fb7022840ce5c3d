using System.Collections.Generic;
using MiroLin.BL;

namespace MiroLin.Tech.BL.FullText
{
    /// <summary>A field declared for full-text search.</summary>
    public class FullTextField
    {
        public string Id => PropertyPath_Info?.ToString();
        public PropertyPathInfo PropertyPath_Info { get; set; }
    }

    /// <summary>A node of the tree of declared full-text fields: its fields and the nodes under it.</summary>
    public class FullTextFieldTreeNode
    {
        public string NodeName { get; set; }
        public IEnumerable<FullTextField> Fields { get; set; }
        public List<FullTextFieldTreeNode> Childs { get; } = new List<FullTextFieldTreeNode>();
    }

    public interface IDeclaredFullTextFieldManager
    {
        FullTextFieldTreeNode GetFullTextFieldsTree();
    }
}

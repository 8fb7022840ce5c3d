using System;
using System.Collections.Generic;

namespace MiroLin.Tech.BL.Security
{
    public interface IFunctionalRightsContainer
    {
        string NodeName { get; }
        Type ParentNode { get; }
    }

    /// <summary>A rights container whose rights apply to an entity type.</summary>
    public interface IFunctionalRightsContainerWithEntity
    {
        Type EntityType { get; }
    }

    /// <summary>A rights container that gives the display order of its rights.</summary>
    public interface IFunctionalRightsContainerOrdered
    {
        IComparer<FunctionalRight> GetRightsComparer();
    }

    /// <summary>A node of the rights tree: a rights container (null for a group node) and the nodes under it.</summary>
    public class FunctionalRightTreeNode
    {
        private string _nodeName;

        public FunctionalRightsContainer Rights { get; set; }
        public FunctionalRightTreeNode Parent { get; set; }
        public string NodeName { get => _nodeName ?? Rights?.NodeName; set => _nodeName = value; }
        public string NodeDescription { get; set; }
        public bool DisplayInGUI { get; set; } = true;
        /// <summary>The node of the rights that belong to no entity.</summary>
        public bool IsGeneral => Rights is MainFunctionalRightsContainer;
        public List<FunctionalRightTreeNode> Childs { get; } = new List<FunctionalRightTreeNode>();

        /// <summary>This node and all the nodes under it, parents before their children.</summary>
        public IEnumerable<FunctionalRightTreeNode> Flatten()
        {
            yield return this;
            foreach (var child in Childs)
                foreach (var n in child.Flatten())
                    yield return n;
        }
    }
}

namespace MiroLin.Tech.BL.Security
{
    /// <summary>A name and description a container shows for one of its rights (Right) instead of the right's own.</summary>
    public class OverridenRightDescription
    {
        public Rights.ISimpleRight Right { get; set; }
        public string LocalizedName { get; set; }
        public string Description { get; set; }
    }
}

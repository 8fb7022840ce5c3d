using System;
using System.Collections.Generic;

namespace MiroLin.Tech.BL.Security
{
    public interface IFunctionalRightsContainer
    {
        string NodeName { get; }
        Type ParentNode { get; }
    }

    /// <summary>A node of the rights tree: a container, its rights and the containers under it.</summary>
    public class FunctionalRightTreeNode
    {
        public FunctionalRightsContainer Container { get; set; }
        public string NodeName => Container?.NodeName;
        public List<FunctionalRight> Rights { get; } = new List<FunctionalRight>();
        public List<FunctionalRightTreeNode> Children { get; } = new List<FunctionalRightTreeNode>();
    }
}

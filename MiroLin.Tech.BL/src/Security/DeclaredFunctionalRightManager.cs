/*
 * Builds the rights tree from each concrete, non-generic rights container registered with a class
 * id. Each node is created once and hung under the container its ParentNode names, or under the
 * main container when that is null. A filter decides which nodes keep their container as Rights;
 * the others still appear, but as group nodes that carry only a name. The tree is rebuilt on every
 * call, and name lookups walk up from a right's node to the root. The installer registers the
 * manager as a singleton.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MiroLin.BL;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Security
{
    /// <summary>The rights tree of the rights containers with a class id: each under the container its ParentNode names, else under the main one.</summary>
    public class DeclaredFunctionalRightManager : IDeclaredFunctionalRightManager
    {
        public FunctionalRightTreeNode GetFunctionalRightsTree() => BuildTree(c => true);

        /// <summary>Only the containers of the entities of TBaseEntity declare their rights; the others stay as group nodes.</summary>
        public FunctionalRightTreeNode GetFunctionalRightsTree<TBaseEntity>() where TBaseEntity : IEntity
            => BuildTree(c => c.EntityType != null && typeof(TBaseEntity).IsAssignableFrom(c.EntityType));

        public IList<FunctionalRight> GetAllDeclaredRights() => FunctionalRightRepository.GetDefinedRights().Values.ToList();

        /// <summary>The right's name after the names of its node and the nodes above it.</summary>
        public string GetFunctinalRightNameWithAccessPath(string id)
        {
            // Depth-first search over every node, parents first. Group nodes (Rights null) are
            // skipped, and the first node that declares the id wins.
            var node = GetFunctionalRightsTree().Flatten().FirstOrDefault(n => n.Rights != null && n.Rights.GetFunctionalRights().Any(r => r.Id == id));
            if (node == null)
                return null;
            var names = new List<string> { node.Rights.GetFunctionalRights().First(r => r.Id == id).Name };
            // Each ancestor's name is put in front, so a right "Update" in container "C" under
            // root "R" gives "R / C / Update".
            for (; node != null; node = node.Parent)
                names.Insert(0, node.NodeName);
            return string.Join(" / ", names);
        }

        private static FunctionalRightTreeNode BuildTree(Func<FunctionalRightsContainer, bool> withRights)
        {
            var nodes = new Dictionary<Type, FunctionalRightTreeNode>();
            // Memoized by type, so a parent named by several containers becomes one shared node,
            // and a parent is created recursively before a child links to it.
            FunctionalRightTreeNode NodeOf(Type t)
            {
                if (nodes.TryGetValue(t, out var node))
                    return node;
                var container = FunctionalRightsContainer.GeInstByType(t);
                // NodeName is copied even when Rights is null, so group nodes keep a display name.
                nodes.Add(t, node = new FunctionalRightTreeNode { Rights = withRights(container) ? container : null, NodeName = container.NodeName });
                if (t != typeof(MainFunctionalRightsContainer))
                {
                    node.Parent = NodeOf(container.ParentNode ?? typeof(MainFunctionalRightsContainer));
                    node.Parent.Childs.Add(node);
                }
                return node;
            }
            // The root is built first, so the main container is in the dictionary and never gets a
            // parent.
            var root = NodeOf(typeof(MainFunctionalRightsContainer));
            foreach (var t in ClassesByIdRegistry.IdByType.Keys.Where(t => typeof(FunctionalRightsContainer).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters))
                NodeOf(t);
            return root;
        }
    }

    public class DeclaredFunctionalRightIocInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store) =>
            container.Register(Component.For<IDeclaredFunctionalRightManager>().ImplementedBy<DeclaredFunctionalRightManager>().LifestyleSingleton());
    }
}

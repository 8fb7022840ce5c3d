/*
 * Marks a property as rendered with the "TreeView" template and supplies the tree entity that
 * template receives. The SetTreeView extensions create the attribute on a
 * PropertyMetadataDescriptor. The attribute's constructor rejects unsuitable source types, so a
 * bad type fails when the descriptor is configured. Process later sets the metadata's template
 * hint and adds a freshly built tree entity under the "TreeView" key.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class TreeViewAttribute : Attribute, IMetadataAttribute, IConventionalDataTypeAttribute
    {
        Type SourceEntityType { get; }

        TreeViewType? SpecificTreeView { get; }

        /// <summary>
        /// sourceEntityType must pass IsTreeViewEntityProperty, be generic, and have a first
        /// generic argument that passes IsListEntityProperty. Otherwise an ArgumentException names
        /// the failed check. states is stored as given and may be null.
        /// </summary>
        public TreeViewAttribute(Type sourceEntityType, IReadOnlyList<MultiBoxState> states, TreeViewType? specificTreeView = null)
        {
            if (sourceEntityType == null)
                throw new ArgumentNullException(nameof(sourceEntityType));
            if (!sourceEntityType.IsTreeViewEntityProperty())
                throw new ArgumentException("Not treeview property", nameof(sourceEntityType));

            if (!sourceEntityType.IsGenericType)
                throw new ArgumentException("Not generic type", nameof(sourceEntityType));

            if (!sourceEntityType.GetGenericArguments()[0].IsListEntityProperty())
                throw new ArgumentException("Not list entity property set", nameof(sourceEntityType));

            SourceEntityType = sourceEntityType;

            NodeStates = states;
            SpecificTreeView = specificTreeView;
        }

        public IReadOnlyList<MultiBoxState> NodeStates { get; }

        /// <summary>
        /// Builds a new tree entity on every read, using the specific tree view type when one was
        /// given. Null from the factory is returned as is. The entity list accessor is set to
        /// RepositoryHelper.GetAll only when the first generic argument of the source type yields
        /// an entity id type.
        /// </summary>
        public ISelectTreeEntity ListEntity
        {
            get
            {
                var treeViewEntity = SpecificTreeView == null
                    ? TreeViewEntityFactory.CreateTreeViewEntity(SourceEntityType)
                    : TreeViewEntityFactory.CreateTreeViewEntity(SourceEntityType, SpecificTreeView.Value);

                if (treeViewEntity != null)
                {
                    Type entityType;
                    if (SourceEntityType.GetGenericArguments()[0].TryGetEntityIdType(out entityType))
                    {
                        treeViewEntity.SetEntityListAccessor(RepositoryHelper.GetAll);
                    }
                }
                return treeViewEntity;
            }
        }

        public string TemplateHint => "TreeView";

        /// <summary>
        /// Each call builds a new ListEntity. The entry is stored with Add under the template hint
        /// text "TreeView", so that key must not already be present.
        /// </summary>
        public void Process(ModelMetadata metadata)
        {
            if (metadata == null)
                throw new ArgumentNullException(nameof(metadata));

            metadata.TemplateHint = TemplateHint;
            metadata.AdditionalValues.Add(metadata.TemplateHint, ListEntity);
        }
    }

    public static class TreeViewEntityPropertyDescriptor
    {
        /// <summary>
        /// Has no null check of its own, so the public overloads check the descriptor before
        /// reaching it.
        /// </summary>
        internal static PropertyMetadataDescriptor SetTreeViewAttr(this PropertyMetadataDescriptor propertyDescriptor, Type sourceEntityType, IReadOnlyList<MultiBoxState> states, TreeViewType? specificTreeView = null)
        {
            propertyDescriptor.AddOrReplaceAttribute(new TreeViewAttribute(sourceEntityType, states, specificTreeView));

            return propertyDescriptor;
        }

        /// <summary>
        /// When the flag is false, the descriptor is returned untouched and no type validation
        /// happens.
        /// </summary>
        public static PropertyMetadataDescriptor SetTreeView(this PropertyMetadataDescriptor propertyDescriptor, Type sourceEntityType, bool isPropertyTypeTreeView)
        {
            return isPropertyTypeTreeView ? SetTreeView(propertyDescriptor, sourceEntityType) : propertyDescriptor;
        }

        public static PropertyMetadataDescriptor SetTreeView(this PropertyMetadataDescriptor propertyDescriptor, Type sourceEntityType)
        {

            // Default node states, in this order: Unknown, Checked, Unchecked.
            return SetTreeView(propertyDescriptor, sourceEntityType, new List<MultiBoxState>() { MultiBoxState.Unknown, MultiBoxState.Checked, MultiBoxState.Unchecked });
        }

        public static PropertyMetadataDescriptor SetTreeView(this PropertyMetadataDescriptor propertyDescriptor, Type sourceEntityType, IReadOnlyList<MultiBoxState> states)
        {
            if (propertyDescriptor == null)
                throw new ArgumentNullException(nameof(propertyDescriptor));

            return propertyDescriptor.SetTreeViewAttr(sourceEntityType, states);
        }

        /// <summary>
        /// Passes null states, so NodeStates is null for attributes created through this overload.
        /// </summary>
        public static PropertyMetadataDescriptor SetTreeView(this PropertyMetadataDescriptor propertyDescriptor, Type sourceEntityType, TreeViewType specificTreeView)
        {
            if (propertyDescriptor == null)
                throw new ArgumentNullException(nameof(propertyDescriptor));

            return propertyDescriptor.SetTreeViewAttr(sourceEntityType, null, specificTreeView);
        }
    }
}

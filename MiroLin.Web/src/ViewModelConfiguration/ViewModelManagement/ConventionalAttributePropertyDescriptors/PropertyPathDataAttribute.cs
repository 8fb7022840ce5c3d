using System;
using System.Collections.Generic;
using System.Web.Mvc;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    /// <summary>
    /// Provides entity types for a property path tree, along with the tree type. Nothing is written
    /// to metadata.
    /// </summary>
    public sealed class PropertyPathDataAttribute : Attribute, IMetadataAttribute
    {
        Func<IList<KeyValuePair<Guid, string>>> GetEntitiesTypesFunc { get; }

        public TreeType TreeType { get; }

        /// <param name="treeType">
        /// Default - Properties.
        /// </param>
        private PropertyPathDataAttribute(TreeType treeType = TreeType.Properties)
        {
            TreeType = treeType;
        }

        /// <param name="getEntitiesTypes">
        ///     Func may return
        ///     Null of Key "value null" - to show a list of BVs
        ///     Empty list of KeyValue - to show Default BV_Guid EntityTypes
        ///     Any list of entity types - to to show this list
        /// </param>
        /// <param name="treeType"></param>
        public PropertyPathDataAttribute(Func<IList<KeyValuePair<Guid, string>>> getEntitiesTypes, TreeType treeType = TreeType.Properties)
            : this(treeType)
        {
            GetEntitiesTypesFunc = getEntitiesTypes;
        }

        /// <summary>
        /// A single entity type is wrapped in a one-item list; getEntityType is called on each
        /// GetEntitiesTypes call, not at construction.
        /// </summary>
        public PropertyPathDataAttribute(Func<KeyValuePair<Guid, string>> getEntityType, TreeType treeType = TreeType.Properties)
            : this(() => new List<KeyValuePair<Guid, string>> { getEntityType() }, treeType)
        {
        }

        public void Process(ModelMetadata metadata)
        {
        }

        /// <summary>
        /// Calls the function on every request, so the results are never cached.
        /// </summary>
        public IList<KeyValuePair<Guid, string>> GetEntitiesTypes()
        {
            return GetEntitiesTypesFunc();
        }
    }
}

/*
 * Checks a source entity type when constructed and, when processed, sets the property's
 * TemplateHint to "SettingsTreeView" so MVC picks that template. It writes nothing to
 * AdditionalValues and keeps the type private.
 */
using System;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class SettingsTreeViewAttribute : Attribute, IMetadataAttribute, IConventionalDataTypeAttribute
	{

        /// <summary>
        /// Construction fails early: the type must be non-null, must pass
        /// IsSettingsTreeViewEntityProperty and must be generic. Otherwise ArgumentNullException or
        /// ArgumentException is thrown while configuring, before any rendering.
        /// </summary>
        public SettingsTreeViewAttribute(Type sourceEntityType)
        {
            if (sourceEntityType == null)
            {
                throw new ArgumentNullException(nameof(sourceEntityType));
            }

            if (!sourceEntityType.IsSettingsTreeViewEntityProperty())
            {
                throw new ArgumentException("Not settings treeview property", nameof(sourceEntityType));
            }

            if (!sourceEntityType.IsGenericType)
            {
                throw new ArgumentException("Not generic type", nameof(sourceEntityType));
            }

            this.SourceEntityType = sourceEntityType;
        }

        private Type SourceEntityType { get;  }

		public void Process(ModelMetadata metadata)
		{
            if (metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }

			// The assignment replaces any TemplateHint set earlier in processing.
			metadata.TemplateHint = this.TemplateHint;
		}

        public string TemplateHint => "SettingsTreeView";
    }
}

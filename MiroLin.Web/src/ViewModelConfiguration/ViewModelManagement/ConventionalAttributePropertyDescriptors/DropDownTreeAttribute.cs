/*
 * Configures a property as a drop-down tree that uses the "DropDownTree" template. The attribute
 * has two forms. One loads its nodes on the server through a delegate that runs in Process. The
 * parameterless one sets InitOnClient and leaves Data null. Both SetDropDownTree overloads add the
 * attribute first and then give the property the custom data type "DropDownTree" with
 * CustomType.None. Process sets the template hint and stores the attribute under that same key.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class DropDownTreeAttribute : Attribute, IMetadataAttribute
    {
        public const string DROP_DOWN_TREE = "DropDownTree";
        private readonly Func<IEnumerable<DropDownTreeData>> _dataFunc;

        public bool SelectMultiple { get; set; }
        public bool SelectableRoots { get; set; }

        public bool InitOnClient { get; set; }
        public string DataUrl { get; set; }
        public IEnumerable<DropDownTreeData> Data { get; set; }
        /// <summary>
        /// Server-loaded form. The delegate does not run here; it runs in each Process call.
        /// InitOnClient is set to false explicitly.
        /// </summary>
        public DropDownTreeAttribute(Func<IEnumerable<DropDownTreeData>> dataFunc, bool selectMultiple, bool selectableRoots)
        {
            SelectMultiple = selectMultiple;
            SelectableRoots = selectableRoots;
            _dataFunc = dataFunc;
            InitOnClient = false;
        }

        /// <summary>
        /// Client-loaded form. The delegate that returns null keeps Process the same for both forms
        /// and leaves Data null. DataUrl is not set by either constructor.
        /// </summary>
        public DropDownTreeAttribute()
        {
            InitOnClient = true;
            _dataFunc = () => null;
        }

        public void Process(ModelMetadata metadata)
        {
            if(metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }
            // Each Process call replaces Data with the delegate's current result.
            Data = _dataFunc.Invoke();
            metadata.TemplateHint = DROP_DOWN_TREE;
            metadata.AdditionalValues.Add(metadata.TemplateHint, this);
        }

    }

    public static class DropDownTreeDescriptor
    {
        /// <summary>
        /// By default only one node can be selected and root nodes are selectable.
        /// </summary>
        public static PropertyMetadataDescriptor SetDropDownTree(this PropertyMetadataDescriptor propertyDescriptor, Func<IEnumerable<DropDownTreeData>> dataFunc, bool selectMultiple = false, bool selectableRoots = true)
        {
            if(propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }
            propertyDescriptor.AddAttribute(new DropDownTreeAttribute(dataFunc, selectMultiple, selectableRoots));
            DataTypePropertyDescriptor.SetCustomDataType(propertyDescriptor, DropDownTreeAttribute.DROP_DOWN_TREE, CustomType.None);
            return propertyDescriptor;
        }

        public static PropertyMetadataDescriptor SetDropDownTree(this PropertyMetadataDescriptor propertyDescriptor)
        {
            if(propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }
            propertyDescriptor.AddAttribute(new DropDownTreeAttribute());
            DataTypePropertyDescriptor.SetCustomDataType(propertyDescriptor, DropDownTreeAttribute.DROP_DOWN_TREE, CustomType.None);
            return propertyDescriptor;
        }
    }
}

/*
 * Makes a property render as a simple drop-down list. The attribute holds two delegates. The item
 * delegate runs in each Process call and fills Data. The default-item delegate runs again on every
 * read of DefaultVal, so its result is never cached. Process also sets the template hint to
 * "DropDownListSimple" and stores the attribute under that same key.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DropDownListSimpleAttribute : Attribute, IMetadataAttribute
    {
        public const string DROP_DOWN_LIST_SIMPLE = "DropDownListSimple";
        private readonly Func<IEnumerable<DropDownListItem>> _dataFunc;
        private readonly Func<DropDownListItem> _defaultValFunc;

        public IEnumerable<DropDownListItem> Data { get; private set; }

        /// <summary>
        /// Returns null when no default delegate was given; otherwise it invokes the delegate on
        /// every read.
        /// </summary>
        public DropDownListItem DefaultVal { get { return _defaultValFunc?.Invoke(); } }
        public DropDownListSimpleAttribute(Func<IEnumerable<DropDownListItem>> dataFunc, Func<DropDownListItem> defaultValFunc = null)
        {
            _dataFunc = dataFunc;
            _defaultValFunc = defaultValFunc;
        }

        public void Process(ModelMetadata metadata)
        {
            if(metadata == null)
            {
                throw new ArgumentNullException(nameof(metadata));
            }

            // Data is null until Process runs, and each call replaces it with a new result from
            // the delegate.
            Data = _dataFunc.Invoke();
            metadata.TemplateHint = DROP_DOWN_LIST_SIMPLE;
            // The key is the template hint just assigned, so it always equals
            // DROP_DOWN_LIST_SIMPLE.
            metadata.AdditionalValues.Add(metadata.TemplateHint, this);
        }

    }

    public static class DropDownListSimpleDescriptor
    {
        public static PropertyMetadataDescriptor SetDropDownListSimple(this PropertyMetadataDescriptor propertyDescriptor, Func<IEnumerable<DropDownListItem>> dataFunc, Func<DropDownListItem> defautValFunc = null)
        {
            if(propertyDescriptor == null)
            {
                throw new ArgumentNullException(nameof(propertyDescriptor));
            }
            propertyDescriptor.AddAttribute(new DropDownListSimpleAttribute(dataFunc, defautValFunc));
            return propertyDescriptor;
        }
    }

    public class DropDownListItem
    {
        public string Id { get; set; }
        public string Text { get; set; }
    }
}

/*
 * Display-text attribute for lookup properties. It passes a template and sub-property paths to
 * EntityDisplayTextAttribute, and also registers an EntityDisplayTextAttribute on the property's
 * type through TypeDescriptor. It can also carry an HTML template of hidden inputs. The offsets
 * constructor builds that template once, with one hidden input per chosen sub-path whose value is
 * a format placeholder. GetHiddenFieldsHtml later fills those placeholders with HTML-encoded
 * values, and Process publishes the attribute in ModelMetadata.AdditionalValues under KEY_NAME.
 */
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.Metadata.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web.Mvc;
using MiroLin.Tools;
using MiroLin.BL.Localization;

namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors
{
    public sealed class LookupPropertyDisplayTextAttribute : EntityDisplayTextAttribute, IMetadataAttribute
    {
        public const string KEY_NAME = "LookupPropertyDisplayText";

        public string HiddenFieldsTemplate { get; set; }

        public LookupPropertyDisplayTextAttribute(Type propertyType, string template, PropertyPathInfo[] subPropertyPaths, string hiddenFieldsTemplate)
            : base(template, subPropertyPaths)
        {
            // A ready-made hidden-fields template is stored as given and is not checked.
            this.HiddenFieldsTemplate = hiddenFieldsTemplate;
            InitEntityDisplayAttribute(propertyType, template, subPropertyPaths);
        }

        public LookupPropertyDisplayTextAttribute(Type propertyType, string template, PropertyPathInfo[] subPropertyPaths, IEnumerable<int> hiddenFieldsOffsets)
            : base(template, subPropertyPaths)
        {
            if (subPropertyPaths == null) throw new ArgumentNullException("subPropertyPaths");
            // A null offsets sequence makes ToArray throw. Each offset must be a valid index into
            // subPropertyPaths.
            var offsets = hiddenFieldsOffsets.ToArray();
            var lazyHiddenFieldsBuilder = PooledStringBuilder.GetLazy(512);
            try
            {
                for (int i = 0; i < offsets.Length; i++)
                {
                    var offset = offsets[i];
                    // Arguments 0 to 2 fill the path, the type name and the field name, which is
                    // used for both id and data-field-name. The sequence {{{3}}} yields a literal
                    // placeholder, so offset 2 writes value="{2}".
                    lazyHiddenFieldsBuilder.Value.AppendFormat(Cult.Inv(),
                        "<input type=\"hidden\" id=\"{2}\" data-field-path=\"{0}\" data-field-type=\"{1}\" data-field-name=\"{2}\" value=\"{{{3}}}\">",
                        subPropertyPaths[offset].PropertyPathFromRoot, subPropertyPaths[offset].PropertyType.Name, subPropertyPaths[offset].PropertyPath_AsFieldName, offset.ToStringInvariant());
                }

                // The template becomes null when there are no offsets, which leaves Value
                // untouched, or when nothing was appended. Otherwise the inputs are wrapped in a
                // single div.
                HiddenFieldsTemplate = !lazyHiddenFieldsBuilder.IsValueCreated || lazyHiddenFieldsBuilder.Value.Length == 0
                ? null : "<div>" + lazyHiddenFieldsBuilder.Value?.ToString() + "</div>";
            }
            finally
            {
                // Freeing inside finally gives the builder back even if formatting throws, for
                // example on a bad offset.
                PooledStringBuilder.Free(lazyHiddenFieldsBuilder);
            }
            InitEntityDisplayAttribute(propertyType, template, subPropertyPaths);
        }

        public LookupPropertyDisplayTextAttribute(Type propertyType, PropertyPathInfo subPropertyPath)
            : this(propertyType, "{0}", new PropertyPathInfo[] { subPropertyPath })
        { }

        public LookupPropertyDisplayTextAttribute(Type propertyType, string template, PropertyPathInfo[] subPropertyPaths)
            : base(template, subPropertyPaths)
        {
            InitEntityDisplayAttribute(propertyType, template, subPropertyPaths);
        }

        private static void InitEntityDisplayAttribute(Type propertyType, string template, PropertyPathInfo[] subPropertyPaths)
        {
            // TypeDescriptor.AddAttributes applies to the type as a whole. Any code reading
            // attributes for propertyType through TypeDescriptor sees this template, and each
            // construction adds another provider.
            TypeDescriptor.AddAttributes(propertyType, new EntityDisplayTextAttribute(template, subPropertyPaths));
        }

        public string GetHiddenFieldsHtml(object[] propertyValues)
        {
            // If there is no template, there is no HTML.
            if (string.IsNullOrWhiteSpace(HiddenFieldsTemplate)) return null;
            // The values are indexed like subPropertyPaths, because the placeholders use the
            // offsets. The array needs an entry at every position up to the highest offset, or
            // string.Format throws FormatException.
            var encodedPropertyValues = propertyValues.Select(o => (object)System.Web.HttpUtility.HtmlEncode(o)).ToArray();
            // For example, with offset 1 and propertyValues[1] = "A&B", the input receives
            // value="A&amp;B".
            var hiddenFieldsHtmlValues = string.Format(Cult.Inv(), HiddenFieldsTemplate, encodedPropertyValues);
            return hiddenFieldsHtmlValues.Trim();
        }

        public void Process(ModelMetadata metadata)
        {
            if (metadata == null) throw new ArgumentNullException("metadata");
            metadata.AdditionalValues.Add(KEY_NAME, this);
        }
    }
}

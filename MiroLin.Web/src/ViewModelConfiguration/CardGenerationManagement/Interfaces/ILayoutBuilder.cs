/*
 * Declares the layout-level builders that render a whole set of model properties into one HTML
 * string, along with the delegates they are composed from. ILayoutBuilder holds the render state
 * (helper, target property name, edit mode) and a replaceable IPropertiesLayoutBuilder, and can
 * clone itself around another properties builder type. IGeneralLayoutBuilder adds rendering from
 * an explicit property list through caller-supplied per-property delegates and per-group
 * delegates.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.Metadata;

namespace MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces
{
    public interface IGeneralLayoutBuilder : ILayoutBuilder
    {
        /// <summary>
        /// The two overloads differ only in the element type of the list, raw ModelMetadata or
        /// ViewProperty; both take the Local per-property delegates, delegates for the simple and
        /// complex group HTML, and an IPropertyGroup.
        /// </summary>
        string GetHtmlStringFrom(IEnumerable<ModelMetadata> modelProperties,
            GetSimplePropertyDelegateLocal getSimpleProperty, GetComplexPropertyDelegateLocal getComplexProperty,
            GetSimplePropertiesDelegate getSimpleProperties, GetComplexPropertiesDelegate getComplexProperties, IPropertyGroup propertyGroup);

        string GetHtmlStringFrom(IEnumerable<ViewProperty> modelProperties,
            GetSimplePropertyDelegateLocal getSimpleProperty, GetComplexPropertyDelegateLocal getComplexProperty,
            GetSimplePropertiesDelegate getSimpleProperties, GetComplexPropertiesDelegate getComplexProperties, IPropertyGroup propertyGroup);
    }

    /// <summary>
    /// IsDefault and IsDefaultPropertiesLayoutBuilder have no setters, so through this interface
    /// callers can test the default state but not set it.
    /// </summary>
    public interface ILayoutBuilder
    {
        HtmlHelper HtmlHelper { get; set; }
        string ForPropertyName { get; set; }
        bool Editable { get; set; }
        bool IsDefault { get; }
        IPropertiesLayoutBuilder PropertiesLayoutBuilder { get; set; }
        bool IsDefaultPropertiesLayoutBuilder { get; }
        /// <summary>
        /// Both this method and the PropertiesLayoutBuilder setter replace the properties builder,
        /// so a caller can swap one in and later hand back the previous instance.
        /// </summary>
        void RestorePropertiesLayoutBuilder(IPropertiesLayoutBuilder propertyLayout);
        string GetHtmlString();
        /// <summary>
        /// The Type argument selects the properties layout builder for the copy; isForEdit defaults
        /// to false and forProperty to null.
        /// </summary>
        ILayoutBuilder Clone(Type propertyLayoutBuilderType, bool isForEdit = default(bool), string forProperty = null);
    }
}

namespace MiroLin.Web.ViewModelConfiguration.CardGenerationManagement
{
    /// <summary>
    /// Delegate forms of the GetHtmlStringFrom overloads that take the layout builder and
    /// properties builder as explicit first arguments instead of being called on an instance.
    /// </summary>
    public delegate string GetHtmlStringFromDelegate(ILayoutBuilder layoutBuilder,
        IPropertiesLayoutBuilder builder, IEnumerable<ModelMetadata> modelProperties, GetSimplePropertyDelegateLocal getSimpleProperty,
        GetComplexPropertyDelegateLocal getComplexProperty);

    public delegate string GetHtmlStringFromDelegateView(ILayoutBuilder layoutBuilder,
        IPropertiesLayoutBuilder builder, IEnumerable<ViewProperty> modelProperties, GetSimplePropertyDelegateLocal getSimpleProperty,
        GetComplexPropertyDelegateLocal getComplexProperty);

    /// <summary>
    /// Takes no arguments, so the HTML it returns can come only from state captured by the
    /// delegate's target.
    /// </summary>
    public delegate string GetSimplePropertiesDelegate();
}

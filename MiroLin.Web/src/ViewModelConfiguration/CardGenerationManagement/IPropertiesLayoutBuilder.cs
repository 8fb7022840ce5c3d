/*
 * Declares the contracts for turning model property metadata into card HTML: delegates that render
 * one simple or one complex property to a string, the per-property builder interface, and a group
 * that ties a general layout builder to two such delegates. The builder's members cover each
 * decision made for a property: whether to skip it, whether it is simple and with which
 * CustomType, whether it is hidden, and which owner tags hold its label and control. Simple and
 * complex properties are collected under separate owner tags, and Clone produces a builder for
 * another type, edit mode or target property.
 */
using System;
using System.Web.Mvc;
using MiroLin.Tech.BL.Security;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration.CardGenerationManagement
{
    /// <summary>
    /// The Local variants take the outer ILayoutBuilder as first argument, whereas
    /// GetSimplePropertyDelegate below takes an IPropertiesLayoutBuilder; otherwise the signatures
    /// match and each returns the rendered HTML string.
    /// </summary>
    public delegate string GetSimplePropertyDelegateLocal(ILayoutBuilder layoutBuilder, ModelMetadata property, string propertyName,
        CustomType customType);

    public delegate string GetComplexPropertyDelegateLocal(ILayoutBuilder layoutBuilder, ModelMetadata property, string propertyName,
        CustomType customType);
}

namespace MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces
{
    public delegate string GetSimplePropertyDelegate(IPropertiesLayoutBuilder builder, ModelMetadata property, string propertyName,
        CustomType customType);

    /// <summary>
    /// Same signature as GetComplexPropertyDelegateLocal, but the two are distinct delegate types,
    /// so an instance of one cannot be assigned to the other without wrapping it.
    /// </summary>
    public delegate string GetComplexPropertyDelegate(ILayoutBuilder builder, ModelMetadata property, string propertyName,
        CustomType customType);

    /// <summary>
    /// Editable and ForPropertyName mirror the same-named members of ILayoutBuilder, while
    /// PropertyPrefix has no setter here.
    /// </summary>
    public interface IPropertiesLayoutBuilder
    {
        HtmlHelper HtmlHelper { get; set; }
        bool Editable { get; set; }
        string ForPropertyName { get; set; }
        string PropertyPrefix { get; }
        void SetContextHtmlHelper(HtmlHelper htmlHelper);
        void EndHtmlHelperContext();
        bool IsPropertyToSkip(HtmlHelper helper, ModelMetadata propertyMd);
        /// <summary>
        /// customType is an out parameter, so it is assigned whether the result is true or false;
        /// its type matches the CustomType argument the render delegates and owner-tag methods
        /// take.
        /// </summary>
        bool IsPropertySimple(ModelMetadata propertyMd, string propertyName, out CustomType customType);
        void SavePropertyData(ModelMetadata propertyMd, string propertyName);
        /// <summary>
        /// Try pattern: the result says whether the property was handled as hidden, and hiddenHtml
        /// carries its markup, assigned on both results as any out parameter must be.
        /// </summary>
        bool TryProcessHiddenProperty(ModelMetadata propertyMd, string propertyName, out string hiddenHtml);
        TagBuilder GetPropertyLabelOwnerTag(ModelMetadata propertyMd, string propertyName);

        /// <summary>
        /// Of the two overloads, this one receives the layout builder and an isDefault flag
        /// defaulting to false, while the next takes editability and already-rendered html
        /// explicitly, with isComplex defaulting to false.
        /// </summary>
        TagBuilder GetPropertyControlOwnerTag(ILayoutBuilder layoutBuilder, ModelMetadata propertyMd, string propertyName,
            CustomType customType, bool isDefault = default(bool));

        TagBuilder GetPropertyControlOwnerTag(ModelMetadata propertyMd, string propertyName, CustomType customType, bool isEditable, string html,
            bool isComplex = default(bool));

        TagBuilder GetComplexPropertyOwnerTag(ILayoutBuilder layoutBuilder, ModelMetadata propertyMd, string propertyName,
            CustomType customType, bool isDefault = default(bool));

        TagBuilder GetSimplePropertiesOwnerTag();
        TagBuilder GetComplexPropertiesOwnerTag();
        /// <summary>
        /// Parameters match ILayoutBuilder.Clone: a Type, isForEdit defaulting to false and
        /// forProperty defaulting to null.
        /// </summary>
        IPropertiesLayoutBuilder Clone(Type type, bool isForEdit = default(bool), string forProperty = null);
    }

    /// <summary>
    /// Uses the non-Local delegate types, so its simple-property delegate receives an
    /// IPropertiesLayoutBuilder rather than the layout builder.
    /// </summary>
    public interface IPropertyGroup
    {
        IGeneralLayoutBuilder LayoutBuilder { get; set; }
        GetSimplePropertyDelegate GetSimpleProperty { get; set; }
        GetComplexPropertyDelegate GetComplexProperty { get; set; }
    }
}

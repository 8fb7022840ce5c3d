/*
 * Builds the HTML for a card layout from view-model property metadata. It hands the markup for
 * each property to an IPropertiesLayoutBuilder, and it keeps its HtmlHelper, Editable and
 * ForPropertyName values in sync with that builder through the property setters. GetHtmlString
 * first selects the visible properties (GetModelProperties). It renders only when the prefix marks
 * a new component (GetHtmlFrom). It flattens nested components depth-first into ViewProperty items
 * (GetPropertiesInfoFrom) and then emits the markup through a GetHtmlStringFrom overload. That
 * overload puts every simple property's markup ahead of one block holding the complex properties.
 * Subclasses customise the result through the virtual hooks, and Clone recreates the same concrete
 * type through LayoutFactory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web.Mvc;
using FluentSecurity;
using MiroLin.BL.NhibTune;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.Metadata;

namespace MiroLin.Web.ViewModelConfiguration.CardGenerationManagement
{
    /// <summary>
    /// Base implementation whose virtual members (property selection, label and data
    /// post-processing, the empty column, and the per-property and group renderers) are the
    /// extension points for derived layouts.
    /// </summary>
    public class BaseLayoutBuilder : ILayoutBuilder
    {
        /// <summary>
        /// Setting HtmlHelper through its property may create a default PropertiesLayoutBuilder, so
        /// assigning this field directly skips that setup.
        /// </summary>
        private HtmlHelper _htmlHelper;
        private bool _editable;
        private string _forPropertyName;
        /// <summary>
        /// Lazily resolved metadata for ForPropertyName, filled by EntityMetadata and reset to null
        /// whenever ForPropertyName changes.
        /// </summary>
        private ModelMetadata _entityMetadata;
        /// <summary>
        /// Read by almost every rendering method; when it is null, GetHtmlStringFrom returns null
        /// and the group renderers return null.
        /// </summary>
        private IPropertiesLayoutBuilder _propertiesLayoutBuilder;

        // ReSharper disable once UnusedMember.Local
        private BaseLayoutBuilder()
        {
        }

        /// <summary>
        /// Chains with a null helper, so no default builder is created first. The assignment below
        /// goes through SetPropertiesLayoutBuilder, which copies the supplied builder's HtmlHelper
        /// and Editable over isForEdit and leaves IsDefaultPropertiesLayoutBuilder false. A null
        /// builder throws before any assignment happens.
        /// </summary>
        public BaseLayoutBuilder(IPropertiesLayoutBuilder propertiesLayoutBuilder, bool isForEdit,
            string propertyName)
            : this((HtmlHelper)null, isForEdit, propertyName)
        {
            IsDefaultPropertiesLayoutBuilder = true;
            PropertiesLayoutBuilder =
                propertiesLayoutBuilder ?? throw new ArgumentNullException("propertiesLayoutBuilder");
        }

        /// <summary>
        /// HtmlHelper is assigned before Editable and ForPropertyName. A default builder created by
        /// that assignment therefore starts with false and null, and it receives the real values
        /// through the forwarding in the two setters that follow.
        /// </summary>
        public BaseLayoutBuilder(HtmlHelper htmlHelper, bool isForEdit, string propertyName)
        {
            IsDefaultPropertiesLayoutBuilder = true;
            HtmlHelper = htmlHelper;
            Editable = isForEdit;
            ForPropertyName = propertyName;
        }

        /// <summary>
        /// Adds IsDefault to the builder-based constructor; IsDefault is later passed to the
        /// properties builder when control and complex-property tags are created.
        /// </summary>
        public BaseLayoutBuilder(IPropertiesLayoutBuilder propertiesLayoutBuilder, bool isForEdit = false,
            string propertyName = null, bool isDefault = false) : this(propertiesLayoutBuilder, isForEdit, propertyName)
        {
            IsDefault = isDefault;
        }

        /// <summary>
        /// Same as the helper-based constructor, plus the IsDefault flag.
        /// </summary>
        public BaseLayoutBuilder(HtmlHelper htmlHelper, bool isForEdit = false,
            string propertyName = null, bool isDefault = false)
            : this(htmlHelper, isForEdit, propertyName)
        {
            IsDefault = isDefault;
        }


        /// <summary>
        /// Creates a builder with no helper and no properties builder; one appears only when
        /// HtmlHelper or PropertiesLayoutBuilder is assigned later.
        /// </summary>
        public BaseLayoutBuilder(bool isForEdit, string propertyName = null, bool isDefault = false)
            : this((HtmlHelper)null, isForEdit, propertyName)
        {
            IsDefault = isDefault;
        }

        #region ILayoutBuilder impl

        /// <summary>
        /// Assigning the same reference does nothing. Assigning null clears the helper but keeps
        /// any existing properties builder. Assigning a non-null helper either creates a
        /// PropertiesLayoutBuilder from the current Editable and ForPropertyName, or pushes the
        /// helper into the builder already held.
        /// </summary>
        public HtmlHelper HtmlHelper
        {
            get => _htmlHelper;
            set
            {
                if (_htmlHelper == value)
                {
                    return;
                }

                _htmlHelper = value;
                if (_htmlHelper == null)
                {
                    return;
                }

                // A builder created here counts as the default one, unlike a builder supplied
                // through PropertiesLayoutBuilder.
                if (_propertiesLayoutBuilder == null)
                {
                    _propertiesLayoutBuilder = new PropertiesLayoutBuilder(HtmlHelper, Editable, ForPropertyName);
                    IsDefaultPropertiesLayoutBuilder = true;
                }
                else
                {
                    _propertiesLayoutBuilder.HtmlHelper = HtmlHelper;
                }
            }
        }

        /// <summary>
        /// The value is forwarded to the properties builder only when it actually changes, which
        /// avoids repeated pushes.
        /// </summary>
        public bool Editable
        {
            get => _editable;
            set
            {
                if (_editable == value)
                {
                    return;
                }

                _editable = value;

                if (_propertiesLayoutBuilder != null)
                {
                    _propertiesLayoutBuilder.Editable = Editable;
                }
            }
        }

        /// <summary>
        /// Compared ordinally, so "Address" and "address" count as different names. A change is
        /// forwarded to the properties builder and drops the cached entity metadata so that the
        /// next read re-resolves it.
        /// </summary>
        public string ForPropertyName
        {
            get => _forPropertyName;
            set
            {
                if (string.CompareOrdinal(_forPropertyName, value) == 0)
                {
                    return;
                }

                if (PropertiesLayoutBuilder != null)
                {
                    PropertiesLayoutBuilder.ForPropertyName = value;
                }

                _entityMetadata = null;
                _forPropertyName = value;
            }
        }

        /// <summary>
        /// "Address" becomes "Address.", and a null or whitespace name becomes an empty string; the
        /// prefix helpers below parse this form.
        /// </summary>
        protected string PropertyPrefix
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(ForPropertyName))
                {
                    return ForPropertyName + ".";
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns null without a helper. Otherwise it caches either the root model metadata (no
        /// property name) or the metadata of the named property.
        /// </summary>
        protected ModelMetadata EntityMetadata
        {
            get
            {
                if (HtmlHelper == null)
                {
                    return null;
                }

                return _entityMetadata ?? (_entityMetadata = string.IsNullOrWhiteSpace(ForPropertyName) ? HtmlHelper.ViewData.ModelMetadata : HtmlHelper.ViewData.ModelMetadata.GetPropertyMetadata(ForPropertyName));
            }
        }

        public IPropertiesLayoutBuilder PropertiesLayoutBuilder
        {
            get => _propertiesLayoutBuilder;
            set => SetPropertiesLayoutBuilder(value);
        }

        /// <summary>
        /// Passed as the isDefault flag to the properties builder's control and complex owner tags.
        /// </summary>
        public bool IsDefault { get; internal set; }

        /// <summary>
        /// True when the properties builder was created by this class or restored through
        /// RestorePropertiesLayoutBuilder, and false after any other assignment.
        /// </summary>
        public bool IsDefaultPropertiesLayoutBuilder { get; private set; }

        /// <summary>
        /// Adopting a builder also adopts its HtmlHelper, unless that helper's
        /// ViewBag.IsForBatchUpdate is true, in which case this builder keeps its own helper. A
        /// missing ViewBag entry reads as null and falls back to false.
        /// </summary>
        private void SetPropertiesLayoutBuilder(IPropertiesLayoutBuilder builder)
        {
            if (_propertiesLayoutBuilder == builder)
            {
                return;
            }

            _propertiesLayoutBuilder = builder;
            if (!(bool)(_propertiesLayoutBuilder?.HtmlHelper?.ViewBag.IsForBatchUpdate ?? false))
            {
                // The HtmlHelper setter sees that the field already holds the new builder, so it
                // pushes the helper back into that same builder and creates no new one.
                HtmlHelper = _propertiesLayoutBuilder?.HtmlHelper;
            }

            // A null builder resets Editable to false. Otherwise the builder's value wins, and the
            // builder then receives this layout's ForPropertyName.
            Editable = _propertiesLayoutBuilder?.Editable ?? false;
            if (_propertiesLayoutBuilder != null)
            {
                _propertiesLayoutBuilder.ForPropertyName = ForPropertyName;
            }

            IsDefaultPropertiesLayoutBuilder = false;
        }

        /// <summary>
        /// Chooses the property list in one of three ways: the root entity when there is no prefix,
        /// the current view data when it already is the named property, or the named property
        /// looked up from the root. The list is null when no helper or metadata is available.
        /// </summary>
        protected virtual IEnumerable<ModelMetadata> GetModelProperties()
        {
            // Root case: every property of the entity, kept only when ShowForEdit is true and the
            // MVC TemplateInfo has not already visited it in this render, so nothing is emitted
            // twice.
            if (String.IsNullOrWhiteSpace(PropertyPrefix) && HtmlHelper != null && EntityMetadata != null)
            {
                var allProperties =
                    ModelMetadataProviders.Current.GetMetadataForProperties(EntityMetadata.Model,
                        EntityMetadata.ModelType);
                if (allProperties == null)
                {
                    return null;
                }

                // ReSharper disable once RedundantBoolCompare
                // ReSharper disable once PossibleNullReferenceException
                return HtmlHelper == null
                    ? null
                    : allProperties.Where(pm =>
                        pm.ShowForEdit == true && HtmlHelper.ViewData.TemplateInfo.Visited(pm) == false).ToList();
            }

            // Matches case-insensitively, for example when rendering inside a template whose model
            // is the "Address" property itself.
            if (HtmlHelper != null && String.Equals(HtmlHelper.ViewData.ModelMetadata.PropertyName, ForPropertyName,
                StringComparison.InvariantCultureIgnoreCase))
            {
                var entityMetadata = HtmlHelper.ViewData.ModelMetadata;
                // When IsNHibProxy() is true for the real model type, the provider is queried
                // again for the declared type, and that list is returned without the ShowForEdit
                // or Visited filter.
                return !entityMetadata.GetRealModelType().IsNHibProxy() ? entityMetadata.Properties.Where(
                    // ReSharper disable once RedundantBoolCompare
                    pm => pm.ShowForEdit == true && HtmlHelper.ViewData.TemplateInfo.Visited(pm) == false) :
                    ModelMetadataProviders.Current.GetMetadataForProperties(entityMetadata.Model,
                        entityMetadata.ModelType);
            }

            // Null helper or unknown property name both end with a null result.
            var metadata = HtmlHelper?.ViewData.ModelMetadata.GetPropertyMetadata(ForPropertyName);
            if (metadata == null)
            {
                return null;
            }

            // The runtime type of the value is preferred when it differs from the declared type.
            // When IsNHibProxy() is true, the type's base class is used instead.
            var metadataModelType = metadata.Model?.GetType();
            var modelType = metadata.Model != null && metadata.ModelType != metadataModelType
                ? metadataModelType
                : metadata.ModelType;
            if (modelType.IsNHibProxy())
            {
                modelType = modelType?.BaseType;
            }

            // If the declared type is the direct base of the runtime type, the declared type wins.
            // Declared Person holding an Employee : Person therefore resolves to Person, and so
            // does a proxy subclass of Person.
            if (metadata.ModelType == metadataModelType?.BaseType)
            {
                modelType = metadata.ModelType;
            }

            var provider = ModelMetadataProviders.Current;
            // Only EntityModelMetadataProvider also receives the property prefix when building the
            // child metadata.
            var allModelProperties = (provider is EntityModelMetadataProvider entityModelProvider)
                ? entityModelProvider.GetMetadataForProperties(metadata.Model, modelType,
                    PropertyPrefix)
                : provider.GetMetadataForProperties(metadata.Model, modelType);
            if (allModelProperties == null)
            {
                return null;
            }

            // ReSharper disable once RedundantBoolCompare
            // ReSharper disable once PossibleNullReferenceException
            return HtmlHelper == null
                ? null
                : allModelProperties.Where(pm =>
                    pm.ShowForEdit == true && HtmlHelper.ViewData.TemplateInfo.Visited(pm) == false).ToList();
        }

        /// <summary>
        /// Materialises the input once, because it is enumerated both to build ViewProperty items
        /// and again for rendering. Without a new component the result is an empty string.
        /// </summary>
        protected virtual string GetHtmlFrom(IEnumerable<ModelMetadata> originalProperties)
        {
            if (originalProperties == null)
            {
                return string.Empty;
            }

            List<ModelMetadata> properties = originalProperties.ToList();

            if (IsNewComponemt())
            {
                IEnumerable<ViewProperty> viewProperties = GetPropertiesInfoFrom(properties, ForPropertyName);
                IEnumerable processedProperties = GetViewPropertiesFrom(viewProperties);
                return ProcessViewProperties(properties, processedProperties);
            }

            return string.Empty;
        }

        // Helpers

        private static bool IsStrEndsWith(string source, string ending)
        {
            // True when source ends with ending, ignoring case. "Items[0]." with "]." is true, and
            // so is a prefix with an earlier match, such as "a].b].".
            return source.EndsWith(ending, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// True when the only dot is the last character: "Address." gives IndexOf 7 and Length-1 7,
        /// while "A.B." gives 1 against 3. An empty prefix gives -1 against -1, so the root also
        /// counts.
        /// </summary>
        private bool IsHasSinglePrefix()
        {
            var prefix = PropertyPrefix;
            return (prefix.Length - 1) == prefix.IndexOf(".", StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Indexed collection items such as "Items[0]." or "Order.Lines[2].value." end a prefix
        /// with "]." or "].value.".
        /// </summary>
        protected bool IsIndexedProperty()
        {
            var prefix = PropertyPrefix;
            return IsStrEndsWith(prefix, "].") || IsStrEndsWith(prefix, "].value.");
        }

        /// <summary>
        /// "Address.", "", and "A.Items[1]." render, while a plain nested path like "A.B." makes
        /// GetHtmlFrom return an empty string.
        /// </summary>
        protected virtual bool IsNewComponemt()
        {
            return IsHasSinglePrefix() || IsIndexedProperty();
        }

        // Collection Modifications //

        #region Collection created functions

        /// <summary>
        /// Extract list of view properties, including the properties of components
        /// </summary>
        /// <param name="properties">Original properties</param>
        /// <param name="prefix">Prefix for properties</param>
        /// <returns>List of view properties</returns>
        protected IEnumerable<ViewProperty> GetPropertiesInfoFrom(IEnumerable<ModelMetadata> properties,
            string prefix)
        {
            // Unlike PropertyPrefix, the prefix argument arrives without a trailing dot, so one is
            // appended below: "Home" becomes "Home.".
            if (properties == null)
            {
                throw new ArgumentNullException("properties");
            }

            var result = new List<ViewProperty>();
            prefix = String.IsNullOrWhiteSpace(prefix) ? String.Empty : (prefix + ".");

            foreach (ModelMetadata metadata in properties)
            {
                var propertyName = prefix + metadata.PropertyName;
                CustomType propertyType;
                // The properties builder decides both whether the property is simple and which
                // CustomType it has; that decision is stored in the ViewProperty and not asked
                // again during rendering.
                var simpleProperty = PropertiesLayoutBuilder.IsPropertySimple(metadata, propertyName, out propertyType);
                result.Add(new ViewProperty { Prefix = prefix, CustomType = propertyType, IsSimple = simpleProperty, Metadata = metadata });
                // A component is listed before its own properties, giving depth-first order, for
                // example Home, Home.Street, Home.City.
                if (propertyType == CustomType.Component)
                {
                    var propertyMetadata = metadata.Properties.ToList();
                    // Child metadata is fetched again when its count differs from the type's
                    // reflected property count, when any child has empty AdditionalValues, or when
                    // the container holds more than one property of this type (such as Home and
                    // Work both of type Address).
                    if (propertyMetadata.Count != metadata.ModelType.GetProperties().Length || propertyMetadata.Any(p => p.AdditionalValues.Count == 0) || metadata.ContainerType.GetProperties().Count(p => p.PropertyType == metadata.ModelType) > 1)
                    {
                        ViewModelFactory.PrepareForGettingPropertiesMetadata(metadata.ModelType, propertyName);
                        // The paired false call sits in finally, so the preparation is undone even
                        // if the provider throws.
                        try
                        {
                            propertyMetadata = ModelMetadataProviders.Current.GetMetadataForProperties(metadata.Model, metadata.ModelType).ToList();
                        }
                        finally
                        {
                            ViewModelFactory.PrepareForGettingPropertiesMetadata(metadata.ModelType, metadata.PropertyName, false);
                        }
                    }
                    // Recurses with the full name as the new prefix, so children of "Home" get
                    // names such as "Home.Street".
                    result.AddRange(GetPropertiesInfoFrom(propertyMetadata, propertyName));
                }
            }

            return result;
        }

        /// <summary>
        /// Hook for derived layouts to regroup or transform the flattened list; the base returns it
        /// as given.
        /// </summary>
        protected virtual IEnumerable GetViewPropertiesFrom(IEnumerable<ViewProperty> properties)
        {
            return properties;
        }

        /// <summary>
        /// The base renders the original metadata through the ModelMetadata overload and does not
        /// read the processed list; derived layouts can override this to use it.
        /// </summary>
        protected virtual string ProcessViewProperties(IEnumerable<ModelMetadata> originalProperties,
            IEnumerable properties)
        {
            if (originalProperties == null)
            {
                return null;
            }

            return GetHtmlStringFrom(originalProperties);
        }
        #endregion

        #region GetHtmlStringFrom IEnumerable<string> as parameter

        /// <summary>
        /// The default delegates are bound to the virtual methods, so overrides in derived layouts
        /// take effect.
        /// </summary>
        public virtual string GetHtmlStringFrom(IEnumerable<ViewProperty> modelProperties)
        {
            return GetHtmlStringFrom(modelProperties,
                GetSimpleProperty,
                GetComplexProperty,
                GetSimpleProperties,
                GetComplexProperties);
        }

        /// <summary>
        /// A missing properties builder returns null before the arguments are checked. The
        /// per-property delegates are checked lazily, so a null getSimpleProperty only throws once
        /// a simple property that is not skipped or hidden reaches that point.
        /// </summary>
        public virtual string GetHtmlStringFrom(IEnumerable<ViewProperty> modelProperties,
            GetSimplePropertyDelegateLocal getSimpleProperty,
            GetComplexPropertyDelegateLocal getComplexProperty,
            GetSimplePropertiesDelegate getSimpleProperties,
            GetComplexPropertiesDelegate getComplexProperties)
        {
            if (PropertiesLayoutBuilder == null)
            {
                return null;
            }

            if (modelProperties == null)
            {
                throw new ArgumentNullException(nameof(modelProperties));
            }

            if (getSimpleProperties == null)
            {
                throw new ArgumentNullException(nameof(getSimpleProperties));
            }

            if (getComplexProperties == null)
            {
                throw new ArgumentNullException(nameof(getComplexProperties));
            }

            // Lazy pooled builders; each one is returned to the pool by GetStringAndRelease below.
            var simpleProperties = PooledStringBuilder.GetLazy(512);
            var complexProperties = PooledStringBuilder.GetLazy(512);
            foreach (var property in modelProperties)
            {
                // ReSharper disable once AssignNullToNotNullAttribute
                if (PropertiesLayoutBuilder.IsPropertyToSkip(HtmlHelper, property.Metadata))
                {
                    continue;
                }

                // The stored prefix already ends with a dot, for example "Home." + "Street" giving
                // "Home.Street".
                var propertyName = property.Prefix + property.Metadata.PropertyName;
                // Property data is saved before the hidden check, so hidden properties are
                // recorded as well.
                PropertiesLayoutBuilder.SavePropertyData(property.Metadata, propertyName);
                // Hidden markup always goes into the simple section and replaces the regular
                // rendering of that property.
                if (PropertiesLayoutBuilder.TryProcessHiddenProperty(property.Metadata, propertyName, out var hideContent))
                {
                    simpleProperties.Value.AppendLine(hideContent);
                    continue;
                }

                var customType = property.CustomType;
                if (property.IsSimple)
                {
                    if (getSimpleProperty == null)
                    {
                        throw new ArgumentNullException(nameof(getSimpleProperty));
                    }

                    simpleProperties.Value.AppendLine(getSimpleProperty(this, property.Metadata, propertyName,
                        customType));
                }
                else
                {
                    if (getComplexProperty == null)
                    {
                        throw new ArgumentNullException(nameof(getComplexProperty));
                    }

                    complexProperties.Value.AppendLine(getComplexProperty(this, property.Metadata, propertyName,
                        customType));
                }
            }

            // Group-level owner markup comes after the per-property entries of its section;
            // whitespace-only results are dropped.
            var simpleProperty = getSimpleProperties();
            if (!string.IsNullOrWhiteSpace(simpleProperty))
            {
                simpleProperties.Value.Append(simpleProperty);
            }

            var complexProperty = getComplexProperties();
            if (!string.IsNullOrWhiteSpace(complexProperty))
            {
                complexProperties.Value.Append(complexProperty);
            }

            // The whole complex section is appended as one line after all simple markup, so simple
            // properties always come first in the output.
            var resultComplexProperties = PooledStringBuilder.GetStringAndRelease(complexProperties);
            if (!string.IsNullOrWhiteSpace(resultComplexProperties))
            {
                simpleProperties.Value.AppendLine(resultComplexProperties);
            }

            return PooledStringBuilder.GetStringAndRelease(simpleProperties);
        }

        #endregion

        #region GetHtmlStringFrom IEnumerable<ModelMetadata> as parameter

        /// <summary>
        /// Uses the virtual renderers as defaults, as the ViewProperty overload does.
        /// </summary>
        public virtual string GetHtmlStringFrom(IEnumerable<ModelMetadata> modelProperties)
        {
            return GetHtmlStringFrom(modelProperties,
                GetSimpleProperty,
                GetComplexProperty,
                GetSimpleProperties,
                GetComplexProperties);
        }

        /// <summary>
        /// Same algorithm as the ViewProperty overload, except that names use the properties
        /// builder's PropertyPrefix and simplicity is decided per property at render time.
        /// </summary>
        public virtual string GetHtmlStringFrom(IEnumerable<ModelMetadata> modelProperties,
            GetSimplePropertyDelegateLocal getSimpleProperty,
            GetComplexPropertyDelegateLocal getComplexProperty,
            GetSimplePropertiesDelegate getSimpleProperties,
            GetComplexPropertiesDelegate getComplexProperties)
        {
            if (PropertiesLayoutBuilder == null)
            {
                return null;
            }

            if (modelProperties == null)
            {
                throw new ArgumentNullException(nameof(modelProperties));
            }

            if (getSimpleProperties == null)
            {
                throw new ArgumentNullException(nameof(getSimpleProperties));
            }

            if (getComplexProperties == null)
            {
                throw new ArgumentNullException(nameof(getComplexProperties));
            }

            var simpleProperties = PooledStringBuilder.GetLazy(512);
            var complexProperties = PooledStringBuilder.GetLazy(512);
            // Read once; every property in this call shares the same prefix.
            var prefix = PropertiesLayoutBuilder.PropertyPrefix;

            foreach (var property in modelProperties)
            {
                if (PropertiesLayoutBuilder.IsPropertyToSkip(HtmlHelper, property))
                {
                    continue;
                }

                var propertyName = prefix + property.PropertyName;
                PropertiesLayoutBuilder.SavePropertyData(property, propertyName);
                if (PropertiesLayoutBuilder.TryProcessHiddenProperty(property, propertyName, out var hideContent))
                {
                    simpleProperties.Value.AppendLine(hideContent);
                    continue;
                }

                // Unlike the ViewProperty overload, the simple-or-complex test and the CustomType
                // come from the properties builder here.
                if (PropertiesLayoutBuilder.IsPropertySimple(property, propertyName, out var customType))
                {
                    if (getSimpleProperty == null)
                    {
                        throw new ArgumentNullException(nameof(getSimpleProperty));
                    }

                    simpleProperties.Value.AppendLine(getSimpleProperty(this, property, propertyName, customType));
                }
                else
                {
                    if (getComplexProperty == null)
                    {
                        throw new ArgumentNullException(nameof(getComplexProperty));
                    }

                    complexProperties.Value.AppendLine(getComplexProperty(this, property, propertyName,
                        customType));
                }
            }

            var simpleProperty = getSimpleProperties();
            if (!string.IsNullOrWhiteSpace(simpleProperty))
            {
                simpleProperties.Value.Append(simpleProperty);
            }

            var complexProperty = getComplexProperties();
            if (!string.IsNullOrWhiteSpace(complexProperty))
            {
                complexProperties.Value.Append(complexProperty);
            }

            var resultComplexProperties = PooledStringBuilder.GetStringAndRelease(complexProperties);
            if (!string.IsNullOrWhiteSpace(resultComplexProperties))
            {
                simpleProperties.Value.AppendLine(resultComplexProperties);
            }

            return PooledStringBuilder.GetStringAndRelease(simpleProperties);
        }
        #endregion

        /// <summary>
        /// Returns null when the given layout has no properties builder; AppendLine then adds only
        /// a line break.
        /// </summary>
        protected virtual string GetSimpleProperty(ILayoutBuilder layoutBuilder,
            ModelMetadata propertyMd,
            string propertyName,
            CustomType customType)
        {
            return layoutBuilder?.PropertiesLayoutBuilder != null
                ? GetSimplePropertyEx(layoutBuilder, propertyMd, propertyName, customType)
                : null;
        }

        /// <summary>
        /// Emits the label, when IsLabelVisibale() is true, followed by the data tag. A
        /// PolicyViolationException or NoFunctionalRightException replaces the data tag with one
        /// built from the violation handler's HTML, which needs this builder's HtmlHelper and its
        /// controller context.
        /// </summary>
        public string GetSimplePropertyEx(ILayoutBuilder layoutBuilder,
            ModelMetadata property, string propertyName, CustomType customType)
        {
            string htmlLabel = string.Empty;
            var labelVisible = property.IsLabelVisibale();
            if (labelVisible) htmlLabel = ProcessLabelForSimpleProperty(layoutBuilder,
                                        GetLabelTagForSimpleProperty(layoutBuilder?.PropertiesLayoutBuilder, property, propertyName),
                                        property).ToString();

            // Taken from the pool here and returned by GetStringAndRelease in the return
            // statement.
            StringBuilder fullPropertyHtml = PooledLargeStringBuilder.Get(1024).Append(htmlLabel);
            string Handle_PolicyException(Exception ex)
            {
                string result = ProcessDataForSimpleProperty(
                    layoutBuilder,
                    GetDataTagForSimpleProperty(
                        layoutBuilder,
                        property, propertyName, customType,
                        DefaultPolicyViolationHandler.Handle(
                            ex, HtmlHelper.ViewContext.Controller.ControllerContext)),
                    property, labelVisible)?.ToString();
                return result;
            }

            string htmlData;
            try
            {
                TagBuilder tagBuilder = ProcessDataForSimpleProperty(layoutBuilder,
                    GetDataTagForSimpleProperty(layoutBuilder, property, propertyName, customType), property,
                    labelVisible);
                // A null tag from a derived ProcessDataForSimpleProperty yields no data markup.
                htmlData = tagBuilder != null ? tagBuilder.ToString() : string.Empty;

                // The extra empty column is added only when the data rendered without a policy
                // exception.
                if (TryProcessEmptyCol(property, out var tag))
                {
                    htmlData += tag.ToString();
                }
            }
            catch (PolicyViolationException PolicyViolation_ex)
            {
                htmlData = Handle_PolicyException(PolicyViolation_ex);
            }
            catch (NoFunctionalRightException NoFunctionalRight_ex)
            {
                htmlData = Handle_PolicyException(NoFunctionalRight_ex);
            }

            return PooledLargeStringBuilder.GetStringAndRelease(fullPropertyHtml.AppendLine(htmlData));
        }

        /// <summary>
        /// When overridden adds to the label tag. Inserts after label container (before </div> that represents container)
        /// </summary>
        /// <param name="layoutBuilder"></param>
        /// <param name="labelTag">Tag to add to ide of</param>
        /// <param name="propertyMd">Metadata for current property</param>
        /// <returns>Tag for property</returns>
        protected virtual TagBuilder ProcessLabelForSimpleProperty(ILayoutBuilder layoutBuilder, TagBuilder labelTag,
            ModelMetadata propertyMd)
        {
            return labelTag;
        }

        /// <summary>
        /// When overridden adds to the data tag. Inserts after all default data tags
        /// </summary>
        /// <param name="layoutBuilder"></param>
        /// <param name="dataTag">Tag to add to ide of</param>
        /// <param name="propertyMd">Metadata for current property</param>
        /// <param name="labelVisible"></param>
        /// <returns>Tag for property</returns>
        protected virtual TagBuilder ProcessDataForSimpleProperty(ILayoutBuilder layoutBuilder, TagBuilder dataTag,
            ModelMetadata propertyMd, bool labelVisible = true)
        {
            // May return null, which GetSimplePropertyEx turns into an empty string.
            return dataTag;
        }

        /// <summary>
        /// When overridden returns col div
        /// </summary>
        /// <param name="propertyMd">Metadata for current property</param>
        /// <param name="tagBuilder">Tag that will be added</param>
        /// <returns>Flag is added</returns>
        protected virtual bool TryProcessEmptyCol(ModelMetadata propertyMd, out TagBuilder tagBuilder)
        {
            // The base adds no column.
            tagBuilder = null;
            return false;
        }

        /// <summary>
        /// The explicitly passed builder is preferred, and this layout's own builder is the
        /// fallback when it is null.
        /// </summary>
        protected TagBuilder GetLabelTagForSimpleProperty(IPropertiesLayoutBuilder propertiesLayoutBuilder,
            ModelMetadata property, string propertyName)
        {
            return propertiesLayoutBuilder == null
                ? PropertiesLayoutBuilder?.GetPropertyLabelOwnerTag(property, propertyName)
                : propertiesLayoutBuilder.GetPropertyLabelOwnerTag(property, propertyName);
        }

        /// <summary>
        /// Uses the passed layout's properties builder when it has one, but always passes this
        /// layout's IsDefault flag.
        /// </summary>
        protected TagBuilder GetDataTagForSimpleProperty(ILayoutBuilder layoutBuilder,
            ModelMetadata property, string propertyName, CustomType customType)
        {
            return layoutBuilder?.PropertiesLayoutBuilder == null
                ? PropertiesLayoutBuilder?.GetPropertyControlOwnerTag(layoutBuilder, property, propertyName, customType,
                    IsDefault)
                : layoutBuilder.PropertiesLayoutBuilder.GetPropertyControlOwnerTag(layoutBuilder, property, propertyName,
                    customType, IsDefault);
        }

        /// <summary>
        /// Overload used after a policy exception: the handler's HTML is passed in as the control
        /// content, with both flags fixed to false.
        /// </summary>
        protected TagBuilder GetDataTagForSimpleProperty(ILayoutBuilder layoutBuilder,
            ModelMetadata property, string propertyName, CustomType customType, string html)
        {
            return layoutBuilder?.PropertiesLayoutBuilder == null
                ? PropertiesLayoutBuilder?.GetPropertyControlOwnerTag(property, propertyName, customType, false, html,
                    false)
                : layoutBuilder.PropertiesLayoutBuilder.GetPropertyControlOwnerTag(property, propertyName, customType,
                    false, html, false);
        }

        /// <summary>
        /// The same preference order as the data tag; a null tag becomes an empty string.
        /// </summary>
        protected virtual string GetComplexProperty(ILayoutBuilder layoutBuilder, ModelMetadata propertyMd,
            string propertyName, CustomType customType)
        {
            var tagBuilder = layoutBuilder?.PropertiesLayoutBuilder != null
                ? layoutBuilder.PropertiesLayoutBuilder.GetComplexPropertyOwnerTag(layoutBuilder, propertyMd,
                    propertyName, customType, IsDefault)
                : PropertiesLayoutBuilder?.GetComplexPropertyOwnerTag(layoutBuilder, propertyMd, propertyName, customType,
                    IsDefault);
            return tagBuilder != null ? tagBuilder.ToString() : String.Empty;
        }

        /// <summary>
        /// Null without a builder; GetHtmlStringFrom ignores null or whitespace group markup.
        /// </summary>
        protected virtual string GetSimpleProperties()
        {
            if (PropertiesLayoutBuilder == null)
            {
                return null;
            }

            var tagBuilder = PropertiesLayoutBuilder.GetSimplePropertiesOwnerTag();
            return tagBuilder != null ? tagBuilder.ToString() : String.Empty;
        }

        /// <summary>
        /// Same contract as GetSimpleProperties, for the complex group.
        /// </summary>
        protected virtual string GetComplexProperties()
        {
            if (PropertiesLayoutBuilder == null)
            {
                return null;
            }

            var tagBuilder = PropertiesLayoutBuilder.GetComplexPropertiesOwnerTag();
            return tagBuilder != null ? tagBuilder.ToString() : String.Empty;
        }

        /// <summary>
        /// Adopts the builder like the setter, then marks it as the default, overriding the false
        /// that SetPropertiesLayoutBuilder leaves.
        /// </summary>
        public void RestorePropertiesLayoutBuilder(IPropertiesLayoutBuilder propertyLayout)
        {
            SetPropertiesLayoutBuilder(propertyLayout);
            IsDefaultPropertiesLayoutBuilder = true;
        }

        #endregion

        /// <summary>
        /// Entry point that ties property selection to rendering; a null property list yields an
        /// empty string, not null.
        /// </summary>
        public string GetHtmlString()
        {
            var properties = GetModelProperties();
            return properties == null ? String.Empty : GetHtmlFrom(properties);
        }

        /// <summary>
        /// Recreates the same concrete type through GetType. Without a properties builder and
        /// without a type, the clone is built from the helper. Otherwise the properties builder is
        /// cloned, or created from the type, and a null result makes Clone return null.
        /// </summary>
        public ILayoutBuilder Clone(Type propertyLayoutBuilderType, bool isForEdit = false, string forProperty = null)
        {
            Type layoutType = GetType();
            if (PropertiesLayoutBuilder == null && propertyLayoutBuilderType == null)
            {
                return LayoutFactory.CreateLayoutBuilder(layoutType, HtmlHelper, isForEdit, forProperty);
            }

            var propertyLayoutBuilder = PropertiesLayoutBuilder == null
                ? LayoutFactory.CreatePropertyLayoutBuilder(propertyLayoutBuilderType, HtmlHelper, isForEdit,
                    forProperty)
                : PropertiesLayoutBuilder.Clone(propertyLayoutBuilderType, isForEdit, forProperty);
            if (propertyLayoutBuilder == null)
            {
                return null;
            }

            return LayoutFactory.CreateLayoutBuilder(layoutType, propertyLayoutBuilder, isForEdit, forProperty);
        }
    }
}

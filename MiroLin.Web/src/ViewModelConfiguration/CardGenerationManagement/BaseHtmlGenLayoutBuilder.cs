/*
 * Renders a sequence of property metadata into one HTML string. For each property it picks either
 * a simple-cell path or a complex-block path, and abstract hooks in derived layouts produce the
 * actual markup. Both GetHtmlStringFrom overloads share one flow. They point the shared
 * PropertiesLayoutBuilder at this builder's property name and create a row builder. Hidden
 * properties are written straight into a pooled StringBuilder; visible ones go to the row builder
 * or to a list of stacked complex rows. Finally the row container is filled and rendered.
 * ColumnNumber and RowNumber decide whether complex properties join the grid or stack below it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using System.Text;
using NHibernate.Validator.Engine;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Tools;
using MiroLin.BL;

namespace MiroLin.Web.ViewModelConfiguration.CardGenerationManagement
{
    public abstract class BaseHtmlGenLayoutBuilder : PagedLayoutBuilder
    {
        /// <summary>Data-поставщик параметров, которые задается из настроек другой модели, которая использует текущую</summary>
        public const string CustomPropertyPrefix = "CustomPropertyPrefix";

        /// <summary>
        /// Called once per render with the count of every incoming property, including ones later
        /// skipped or hidden.
        /// </summary>
        protected abstract IRowBuilder GetRowBuilder(int propertyCount);
        /// <summary>
        /// Supplies the element that wraps one complex property's rendered HTML before it becomes a
        /// grid cell or a stacked row.
        /// </summary>
        protected abstract TagBuilder GetContainerDataTag(ModelMetadata propertyMd = null);
        /// <summary>
        /// Used only when IsMultiColumnOrRow is false: each complex property gets its own row
        /// element from here, and those rows are appended after the grid.
        /// </summary>
        protected abstract TagBuilder GetComplexDataRowContainerTag();
        /// <summary>
        /// Returns extra HTML that is appended to the container right after the grid rows; a null
        /// or whitespace result adds nothing.
        /// </summary>
        protected abstract string GetSimplePropertiesHtml(GetSimplePropertiesDelegate getSimpleProperties, IPropertyGroup propertyGroup);
        /// <summary>
        /// Returns extra HTML that is appended last, after the stacked complex rows; a null or
        /// whitespace result adds nothing.
        /// </summary>
        protected abstract string GetComplexPropertiesHtml(GetComplexPropertiesDelegate getComplexProperties, IPropertyGroup propertyGroup);

        #region IHtmlGenLayoutBuilder members

        #region Constructors

        protected BaseHtmlGenLayoutBuilder(
            IPropertiesLayoutBuilder propertiesLayoutBuilder,
            bool isForEdit,
            string propertyName)
            : this(propertiesLayoutBuilder, isForEdit, propertyName, coluumnNumber: 1, rowNumber: 0) { }

        /// <summary>
        /// Leaves RowNumber at its default of 0.
        /// </summary>
        protected BaseHtmlGenLayoutBuilder(
            HtmlHelper htmlHelper,
            bool isForEdit,
            string propertyName)
            : this(htmlHelper, isForEdit, propertyName, coluumnNumber: 1) { }

        protected BaseHtmlGenLayoutBuilder(
             IPropertiesLayoutBuilder propertiesLayoutBuilder,
             bool isForEdit,
             string propertyName,
             int coluumnNumber,
             int rowNumber = 0)
            : base(propertiesLayoutBuilder, isForEdit, propertyName)
        {
            // Assigned through the property, so a derived override of SetColumnNumber runs here,
            // during base construction and before the derived constructor body.
            ColumnNumber = coluumnNumber;
            RowNumber = rowNumber;
        }

        protected BaseHtmlGenLayoutBuilder(
            HtmlHelper htmlHelper,
            bool isForEdit,
            string propertyName,
            int coluumnNumber)
            : base(htmlHelper, isForEdit, propertyName)
        {
            ColumnNumber = coluumnNumber;
        }

        #endregion //Constructors

        /// <summary>
        /// Backing store used only by the default GetColumnNumber/SetColumnNumber; a derived class
        /// overriding both never touches it.
        /// </summary>
        private int _columnNumber;

        public int RowNumber { get; set; }
        /// <summary>
        /// Routed through virtual methods so a derived layout can keep its own column state and
        /// recompute widths on assignment.
        /// </summary>
        public int ColumnNumber
        {
            get => GetColumnNumber();
            set => SetColumnNumber(value);
        }

        protected virtual int GetColumnNumber() => _columnNumber;

        protected virtual void SetColumnNumber(int value) => _columnNumber = value;

        /// <summary>
        /// Effectively returns the group's column count when one is found, else the given value.
        /// Only the first PropertyGroup among the property's AdditionalValues is checked, and its
        /// LayoutBuilder counts only if it derives from this class. Example: columnNumber 1 with a
        /// group whose builder has ColumnNumber 3 gives 3; no group, or a builder of another type,
        /// gives 1. A null property returns columnNumber unchanged.
        /// </summary>
        protected static int GetColumnNumberFromProperyGroupSetup(ModelMetadata property, int columnNumber)
        {
            if (property == null)
                return columnNumber;

            int? newColumnNumber = (property.AdditionalValues.Values.OfType<PropertyGroup>().FirstOrDefault()?.LayoutBuilder as BaseHtmlGenLayoutBuilder)?.ColumnNumber;

            return columnNumber == newColumnNumber || newColumnNumber == null ? columnNumber : newColumnNumber.Value;
        }


        /// <summary>
        /// True for two or more columns or any positive RowNumber; in GetHtmlStringFrom this sends
        /// complex properties into the grid instead of separate rows.
        /// </summary>
        protected bool IsMultiColumnOrRow()
        {
            // Base constructors pass column 1 by default, which counts as a single-column layout.
            return ColumnNumber > 1 || RowNumber > 0;
        }


        /// <summary>
        /// The result is stored as the open bottom row after each simple property. Returning null
        /// means the loop never flushes a partial row at the end. FullResponsiveGridLayoutBuilder
        /// overrides this to return its open row.
        /// </summary>
        protected virtual TagBuilder ProcessSimpleRowCell(ModelMetadata propertyMd, IRowBuilder rowBuilder)
        {
            return null;
        }

        /// <summary>
        /// Default entry point: uses this builder's own per-property and bulk callbacks, with no
        /// property group.
        /// </summary>
        public override string GetHtmlStringFrom(IEnumerable<ModelMetadata> modelProperties)
        {
            return GetHtmlStringFrom(
                modelProperties,
                new GetSimplePropertyDelegateLocal(GetSimpleProperty),
                new GetComplexPropertyDelegateLocal(GetComplexProperty),
                new GetSimplePropertiesDelegate(GetSimpleProperties),
                new GetComplexPropertiesDelegate(GetComplexProperties),
                null);
        }

        public override string GetHtmlStringFrom(
            IEnumerable<ModelMetadata> modelProperties,
            GetSimplePropertyDelegateLocal getSimpleProperty,
            GetComplexPropertyDelegateLocal getComplexProperty,
            GetSimplePropertiesDelegate getSimpleProperties,
            GetComplexPropertiesDelegate getComplexProperties,
            IPropertyGroup propertyGroup)
        {
            // Without a PropertiesLayoutBuilder nothing can be rendered, so the result is null
            // rather than an empty string.
            if (PropertiesLayoutBuilder == null)
                return null;

            if (modelProperties == null)
                throw new ArgumentNullException("modelProperties");

            // The shared PropertiesLayoutBuilder must carry this builder's property name before
            // any of its per-property calls below.
            if (string.CompareOrdinal(PropertiesLayoutBuilder.ForPropertyName, this.ForPropertyName) != 0)
                PropertiesLayoutBuilder.ForPropertyName = this.ForPropertyName;

            // Holds the row builder's open row after the latest simple or grid-placed complex
            // property. A non-null value after the loop means a row is still unflushed.
            TagBuilder _bottomRow = null;

            // The count includes properties that are skipped or hidden below, so a layout sizing
            // columns from it sees the raw total.
            IRowBuilder rowBuilder = GetRowBuilder(modelProperties.OfType<ModelMetadata>().Count());

            // Hidden-property HTML goes in first and the finished container last;
            // GetStringAndRelease at the end returns the builder to its pool.
            StringBuilder htmlStringBuilder = PooledLargeStringBuilder.Get(capacity: 1024);
            List<TagBuilder> complexTags = new List<TagBuilder>();

            // Passed by ref, so whatever SetPropertyLabelAsReuired stores here carries over to
            // later properties in the same call.
            IClassValidator nhvClassValidator = null;

            foreach (ModelMetadata property in modelProperties)
            {
                if (PropertiesLayoutBuilder.IsPropertyToSkip(HtmlHelper, property))
                    continue;

							// Example: a stored value "Order" becomes "Order.", giving the full
							// name "Order.Name". Without the key the out variable is null, so the
							// as-cast below falls back to PropertiesLayoutBuilder.PropertyPrefix.
							if (property.AdditionalValues.TryGetValue(CustomPropertyPrefix, value: out var customPropertyPrefix))
								customPropertyPrefix = $"{customPropertyPrefix}.";

							var propertyPrefix = customPropertyPrefix as string ?? this.PropertiesLayoutBuilder.PropertyPrefix;
                string propertyFullName = propertyPrefix + property.PropertyName;

                // The prefix is handed over through TrimEndChar with '.', so a trailing dot is not
                // passed along.
                PropertiesLayoutBuilder.SavePropertyData(property, propertyPrefix.TrimEndChar(ch: '.'));

                // Обработка скрытых свойств
                if (PropertiesLayoutBuilder.TryProcessHiddenProperty(property, propertyFullName, out string resultAfterHidden))
                {
                    // Hidden properties bypass the grid and label handling; their HTML ends up
                    // before the container in the output.
                    htmlStringBuilder.AppendLine(resultAfterHidden);
                    continue;
                }

                // Paired with ClearPropertyLabelReuired in the finally below, so the
                // required-label state stays scoped to this one property.
                SetPropertyLabelAsReuired(property, ref nhvClassValidator);

                // The finally also runs on the continue statements inside, so cleanup happens even
                // for properties that render nothing.
                try
                {
                    if (PropertiesLayoutBuilder.IsPropertySimple(property, propertyFullName, out var customType))
                    {
                        // The property group is passed to choose the callback; its result is the
                        // HTML for one grid cell.
                        var simpleProperty = GetSimplePropertyDelegateFrom(getSimpleProperty, propertyGroup);
                        string rowHtmlString = simpleProperty.Invoke(this, property, propertyFullName, customType);

                        // Empty output leaves the property out of the grid, and _bottomRow keeps
                        // its previous value.
                        if (string.IsNullOrWhiteSpace(rowHtmlString))
                            continue;

                        rowBuilder.SetRow(property, rowHtmlString);
                        // Refreshed after every simple cell, so the end of the loop knows whether
                        // the last row is still open.
                        _bottomRow = ProcessSimpleRowCell(property, rowBuilder);
                    }
                    else
                    {
                        var complexProperty = GetComplexPropertyDelegateFrom(getComplexProperty, propertyGroup);
                        string rowHtmlString = complexProperty.Invoke(
                            layoutBuilder: this,
                            property: property,
                            propertyName: propertyFullName,
                            customType: customType);

                        if (string.IsNullOrWhiteSpace(rowHtmlString))
                            continue;

                        // The wrapper is built before the layout mode is checked because both
                        // branches below need it.
                        TagBuilder complexDataContainerTag = GetContainerDataTag(property);
                        complexDataContainerTag.InnerHtml += rowHtmlString;

                        // In grid mode the complex block takes a cell like a simple property and
                        // is tagged multicolumn-td. Otherwise it is wrapped in its own row and
                        // held until after the grid.
                        if (IsMultiColumnOrRow())
                        {
                            complexDataContainerTag.AddCssClass("multicolumn-td");
                            _bottomRow = rowBuilder.SetRow(property, complexDataContainerTag.ToString());
                        }
                        else
                        {
                            TagBuilder rowTag = GetComplexDataRowContainerTag();
                            rowTag.InnerHtml += complexDataContainerTag.ToString();
                            complexTags.Add(rowTag);
                        }
                    }
                }
                finally
                {
                    ClearPropertyLabelReuired(property);
                }
            }

            // Flushes the last partial row. A row the row builder already closed leaves _bottomRow
            // null, so it is not appended twice. Example: in a three-column grid, five cells leave
            // two open, and they are appended here.
            if (_bottomRow != null)
                rowBuilder.InitializeContainer();

            var tagContainer = rowBuilder.Container;

            // Final order inside the container is: grid rows, then the bulk simple HTML, then the
            // stacked complex rows, then the bulk complex HTML.
            string longHtml = GetSimplePropertiesHtml(getSimpleProperties, propertyGroup);
            if (!string.IsNullOrWhiteSpace(longHtml))
                tagContainer.InnerHtml += longHtml;

            foreach (TagBuilder complex in complexTags)
                tagContainer.InnerHtml += complex.ToString();

            string restHtml = GetComplexPropertiesHtml(getComplexProperties, propertyGroup);
            if (!string.IsNullOrWhiteSpace(restHtml))
                tagContainer.InnerHtml += restHtml;

            // Append(object) renders the container through ToString, after any hidden-property
            // lines.
            return PooledLargeStringBuilder.GetStringAndRelease(htmlStringBuilder.Append(tagContainer));
        }

        /// <summary>
        /// Same flow as the ModelMetadata overload. Here each ViewProperty already carries its
        /// prefix, custom type and simple/complex flag, and the HtmlFieldPrefix is switched for
        /// each property.
        /// </summary>
        public override string GetHtmlStringFrom(
            IEnumerable<ViewProperty> modelProperties,
            GetSimplePropertyDelegateLocal getSimpleProperty,
            GetComplexPropertyDelegateLocal getComplexProperty,
            GetSimplePropertiesDelegate getSimpleProperties,
            GetComplexPropertiesDelegate getComplexProperties,
            IPropertyGroup propertyGroup)
        {
            if (PropertiesLayoutBuilder == null)
                return null;

            if (modelProperties == null)
                throw new ArgumentNullException("modelProperties");

            if (string.CompareOrdinal(PropertiesLayoutBuilder.ForPropertyName, this.ForPropertyName) != 0)
                PropertiesLayoutBuilder.ForPropertyName = this.ForPropertyName;

            TagBuilder _bottomRow = null;

            IRowBuilder rowBuilder = GetRowBuilder(modelProperties.OfType<ViewProperty>().Count());

            StringBuilder htmlStringBuilder = PooledLargeStringBuilder.Get(capacity: 1024);
            List<TagBuilder> complexTags = new List<TagBuilder>();

            IClassValidator nhvClassValidator = null;

            foreach (ViewProperty property in modelProperties)
            {
                // Skipping is decided by SkipAttribute directly, not by
                // PropertiesLayoutBuilder.IsPropertyToSkip.
                if (ViewModelManagement.ConventionalAttributePropertyDescriptors.SkipAttribute.IsToSkip(this.HtmlHelper, property.Metadata))
                    continue;

                // Complex properties whose type matches CmpPsevdoOwned<,> by IsGenericSubclassLike
                // are not rendered at all.
                if (!property.IsSimple && Tools.TypeExts.IsGenericSubclassLike(property.Metadata.ModelType, typeof(CmpPsevdoOwned<,>)))
                    continue;

                // Must be undone on every exit path: the hidden branch clears it explicitly, and
                // the finally clears it for the rest.
                SetHtmlFieldPrefix(property.Metadata);
                string propertyPrefix = property.Prefix;
                string propertyFullName = propertyPrefix + property.Metadata.PropertyName;

                PropertiesLayoutBuilder.SavePropertyData(property.Metadata, propertyPrefix.TrimEndChar(ch: '.'));

                // Обработка скрытых свойств
                if (PropertiesLayoutBuilder.TryProcessHiddenProperty(property.Metadata, propertyFullName, out string resultAfterHidden))
                {
                    ClearHtmlFieldPrefix(property.Metadata);
                    htmlStringBuilder.AppendLine(resultAfterHidden);
                    continue;
                }

                CustomType type = property.CustomType;

                SetPropertyLabelAsReuired(property.Metadata, ref nhvClassValidator);

                try
                {
                    // The ViewProperty's IsSimple flag chooses the path; IsPropertySimple is not
                    // consulted in this overload.
                    if (property.IsSimple)
                    {
                        var simpleProperty = GetSimplePropertyDelegateFrom(getSimpleProperty, propertyGroup);
                        string rowHtmlString = simpleProperty.Invoke(this, property.Metadata, propertyFullName, type);

                        if (string.IsNullOrWhiteSpace(rowHtmlString))
                            continue;

                        rowBuilder.SetRow(property.Metadata, rowHtmlString);
                        _bottomRow = ProcessSimpleRowCell(property.Metadata, rowBuilder);
                    }
                    else
                    {
                        var complexProperty = GetComplexPropertyDelegateFrom(getComplexProperty, propertyGroup);
                        string rowHtmlString = complexProperty.Invoke(
                            layoutBuilder: this,
                            property: property.Metadata,
                            propertyName: propertyFullName,
                            customType: type);

                        if (string.IsNullOrWhiteSpace(rowHtmlString))
                            continue;

                        TagBuilder complexDataContainerTag = GetContainerDataTag(property.Metadata);
                        complexDataContainerTag.InnerHtml += rowHtmlString;

                        if (IsMultiColumnOrRow())
                        {
                            complexDataContainerTag.AddCssClass("multicolumn-td");
                            _bottomRow = rowBuilder.SetRow(property.Metadata, complexDataContainerTag.ToString());
                        }
                        else
                        {
                            TagBuilder rowTag = GetComplexDataRowContainerTag();
                            rowTag.InnerHtml += complexDataContainerTag.ToString();
                            complexTags.Add(rowTag);
                        }
                    }
                }
                finally
                {
                    ClearHtmlFieldPrefix(property.Metadata);
                    ClearPropertyLabelReuired(property.Metadata);
                }
            }

            if (_bottomRow != null)
                rowBuilder.InitializeContainer();

            var tagContainer = rowBuilder.Container;

            string longHtml = GetSimplePropertiesHtml(getSimpleProperties, propertyGroup);
            if (!string.IsNullOrWhiteSpace(longHtml))
                tagContainer.InnerHtml += longHtml;

            foreach (TagBuilder complex in complexTags)
                tagContainer.InnerHtml += complex.ToString();

            string restHtml = GetComplexPropertiesHtml(getComplexProperties, propertyGroup);
            if (!string.IsNullOrWhiteSpace(restHtml))
                tagContainer.InnerHtml += restHtml;

            return PooledLargeStringBuilder.GetStringAndRelease(htmlStringBuilder.Append(tagContainer));
        }

        /// <summary>
        /// Acts only for properties with a "FieldsPrefix" entry, matching SetHtmlFieldPrefix. It
        /// resets the prefix to string.Empty rather than to any earlier value.
        /// </summary>
        private void ClearHtmlFieldPrefix(ModelMetadata property)
        {
            if (property.AdditionalValues.ContainsKey("FieldsPrefix") && HtmlHelper != null)
                HtmlHelper.ViewData.TemplateInfo.HtmlFieldPrefix = string.Empty;
        }

        /// <summary>
        /// A non-string value under "FieldsPrefix" becomes a null prefix through the as-cast.
        /// </summary>
        private void SetHtmlFieldPrefix(ModelMetadata property)
        {
            if (property.AdditionalValues.ContainsKey("FieldsPrefix"))
                HtmlHelper.ViewData.TemplateInfo.HtmlFieldPrefix = property.AdditionalValues["FieldsPrefix"] as string;
        }

        /// <summary>
        /// The value under key may be an anonymous object or a dictionary.
        /// AnonymousObjectToHtmlAttributes turns it into attribute pairs, with underscores in names
        /// becoming hyphens. MergeAttributes without the replace flag keeps attributes already on
        /// the tag. A missing key leaves the tag unchanged.
        /// </summary>
        protected static void SetAttributesForTag(TagBuilder tag, ModelMetadata propertyMd, string key)
        {
            if (propertyMd == null)
                throw new ArgumentNullException(nameof(propertyMd));
            if (tag == null)
                throw new ArgumentNullException(paramName: nameof(tag));

            if (!propertyMd.AdditionalValues.ContainsKey(key))
                return;

            var attributes = System.Web.Mvc.HtmlHelper.AnonymousObjectToHtmlAttributes(propertyMd.AdditionalValues[key]);
            tag.MergeAttributes(attributes);
        }

        /// <summary>
        /// The column widths and alignments below are stored for derived layouts; each setter
        /// returns this so calls can be chained.
        /// </summary>
        protected int DataColWith { get; set; }

        /// <summary>
        /// Устанавливает ширину колонки для колонки с данными
        /// </summary>        
        /// <param name="columnWidth">The width.</param>
        public BaseHtmlGenLayoutBuilder SetDataColWith(int columnWidth)
        {
            DataColWith = columnWidth;
            return this;
        }

        /// <summary>
        /// Nullable, unlike DataColWith, so an unset label width is distinguishable from 0.
        /// </summary>
        protected int? LabelColWith { get; set; }

        /// <summary>
        /// Устанавливает ширину колонки для лейбла
        /// </summary>        
        /// <param name="columnWidth">The width.</param>
        public BaseHtmlGenLayoutBuilder SetLabelColWith(int columnWidth)
        {
            LabelColWith = columnWidth;
            return this;
        }

        protected HorizontalAlignment LabelAlign { get; set; }

        /// <summary>
        /// Устанавливает выравнивание для колонки с лейблом
        /// </summary>
        /// <param name="align">The alignment.</param>
        public BaseHtmlGenLayoutBuilder SetLableAlignment(HorizontalAlignment align)
        {
            LabelAlign = align;
            return this;
        }

        protected HorizontalAlignment DataAlign { get; set; }

        /// <summary>
        /// Устанавливает выравнивание для колонки с данными
        /// </summary>        
        /// <param name="align">The alignment.</param>
        public BaseHtmlGenLayoutBuilder SetDataAlignment(HorizontalAlignment align)
        {
            DataAlign = align;
            return this;
        }

        /// <summary>
        /// Any value other than Center or Right, including the enum's default, yields align-left.
        /// </summary>
        protected virtual void SetAlignmentForTag(TagBuilder tag, HorizontalAlignment alignment)
        {
            if (tag == null)
                throw new System.ArgumentNullException(paramName: nameof(tag));

            switch (alignment)
            {
                case HorizontalAlignment.Center:
                    tag.AddCssClass("align-center");
                    break;
                case HorizontalAlignment.Right:
                    tag.AddCssClass("align-right");
                    break;
                default:
                    tag.AddCssClass("align-left");
                    break;
            }
        }

        #endregion IHtmlGenLayoutBuilder members

        /// <summary>
        /// GetHtmlStringFrom treats a non-null SetRow result as an open row. In that case it calls
        /// InitializeContainer at the end to append the row to Container, then fills Container with
        /// the remaining HTML and renders it.
        /// </summary>
        protected interface IRowBuilder
        {
            TagBuilder Container { get; set; }
            void InitializeContainer();
            TagBuilder SetRow(ModelMetadata propertyMd, string htmlString);
        }
    }
}

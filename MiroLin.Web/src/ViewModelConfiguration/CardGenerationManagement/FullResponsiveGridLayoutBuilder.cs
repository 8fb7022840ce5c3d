/*
 * Lays properties out on a Bootstrap 12-column grid: form-group cells inside row divs inside one
 * container div. The private RowBuilder keeps a running sum of cell widths and closes a row when
 * the sum lands on a multiple of 12. It hands the open row back through ProcessSimpleRowCell so
 * the base loop can flush a last partial row. Widths come either from ColumnNumber split evenly
 * or, when ColumnSettings is set, from the ResponsiveColumnSettings entry each property names by
 * index. Alignment maps to text-* classes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;

using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes;

namespace MiroLin.Web.ViewModelConfiguration.CardGenerationManagement
{
    /// <summary>
    /// The layout has only 1 column for each row. By default.
    /// But also it is possible to set another value for the <see cref="BaseHtmlGenLayoutBuilder.ColumnNumber"/> property.
    /// Then each property will be shownd in a separated column.
    /// </summary>	
	public class FullResponsiveGridLayoutBuilder : BaseHtmlGenLayoutBuilder
    {
        /// <summary>
        /// A row is closed once the cell widths add up to this value.
        /// </summary>
        private const int MAX_BOOTSTRAP_GRID_COLS = 12;

        /// <summary>
        /// Created fresh for each render by GetRowBuilder, so its row and width sum never carry
        /// over between calls.
        /// </summary>
        private class RowBuilder : BaseHtmlGenLayoutBuilder.IRowBuilder
        {
            public TagBuilder Row { get; private set; }
            public TagBuilder Container { get; set; }
            /// <summary>
            /// Width used so far in the current row; grows with each cell and spacer and resets to
            /// 0 when the row closes.
            /// </summary>
            private int _bootstrapClassSum;
            private readonly int _columnNumber;
            /// <summary>
            /// When non-null, GetColumnClasses takes widths from the per-property settings instead
            /// of the even split.
            /// </summary>
            private readonly IReadOnlyCollection<ResponsiveColumnSettings> _columnSettings;
            private readonly int _colWidth;

            private RowBuilder() { }

            public RowBuilder(int columnNumber, IReadOnlyCollection<ResponsiveColumnSettings> columnSettings)
            {
                // A zero count, which GetRowBuilder passes for an empty property list, becomes 1
                // so the division below cannot fail.
                _columnNumber = columnNumber == 0 ? 1 : columnNumber;
                // Integer division: 1→12, 2→6, 3→4, 4→3, 5→2. With five columns each cell adds 2,
                // so the row closes after six cells, not five.
                _colWidth = MAX_BOOTSTRAP_GRID_COLS / _columnNumber;
                Container = GetContainerTag();
                _columnSettings = columnSettings;
            }

            private static TagBuilder GetContainerTag()
            {
                TagBuilder divCol = new TagBuilder("div");
                divCol.AddCssClass("container");
                divCol.AddCssClass("detailList");

                return divCol;
            }

            private static bool IsMultipleOf(int i, int m)
            {
                // Zero counts as a multiple, so a row whose sum is still 0 is treated as finished.
                return m != 0 && (i % m == 0);
            }

            /// <summary>
            ///     Check if the row is already finished
            /// </summary>
            private bool IsRowFinished()
            {
                return IsMultipleOf(_bootstrapClassSum, MAX_BOOTSTRAP_GRID_COLS);
            }

            private string GetColumnClasses(ModelMetadata metadata)
            {
                if (_columnSettings != null
                    && metadata.AdditionalValues.TryGetValue("frCollumnSetting", out var frCollumnSetting))
                {
                    // The "frCollumnSetting" value must be a string holding a valid index into the
                    // settings; otherwise the cast, int.Parse or ElementAt throws. The helper adds
                    // the chosen setting's width to the running sum through the ref argument.
                    var columnSettings = _columnSettings.ElementAt(int.Parse((string)frCollumnSetting));
                    return ResponsiveSettingHelper.GetResponsiveSetting(ref _bootstrapClassSum, columnSettings.ColumnBootstrap);
                }

                // With settings present, a property that names none gets hidden-col and adds no
                // width. If the row was empty, it then closes holding only that cell.
                if (_columnSettings != null)
                    return "hidden-col";

                _bootstrapClassSum += _colWidth;

                // Three or four columns also get col-md-6, so two cells share a row at medium
                // width; for example, three columns give "col-lg-4 col-md-6".
                switch (_columnNumber)
                {
                    case 3:
                    case 4:
                        return $"col-lg-{_colWidth.ToStringInvariant()} col-md-6";
                    default:
                        return $"col-lg-{_colWidth.ToStringInvariant()}";
                }
            }

            private bool TryGetEmptyColumnClasses(ModelMetadata metadata, out TagBuilder emptyColumn)
            {
                // Assigned up front because an out parameter must be set on every path; callers
                // use it only when true is returned.
                emptyColumn = new TagBuilder("div");

                if (!metadata.AdditionalValues.TryGetValue("frCollumnSetting", out var frCollumnSetting)
                    || _columnSettings == null)
                    return false;

                ResponsiveColumnSettings columnSettings = _columnSettings.ElementAt(int.Parse((string)frCollumnSetting));

                if (columnSettings.EmptyColumnBootstrap == null)
                    return false;

                // The spacer's width goes into the same running sum, so it counts toward closing
                // the row; the non-breaking space gives the div content.
                emptyColumn.AddCssClass(ResponsiveSettingHelper.GetResponsiveSetting(ref _bootstrapClassSum, columnSettings.EmptyColumnBootstrap));
                emptyColumn.InnerHtml = "&nbsp;";
                return true;
            }

            public void InitializeContainer()
            {
                // Row must be non-null here. The base loop calls this only when the last
                // ProcessSimpleRowCell or SetRow result was a non-null row.
                Container.InnerHtml += Row.ToString();
            }

            /// <summary>
            /// Adds one cell, then its optional spacer, then checks the sum. If the row is still
            /// open it returns the row; if it is finished, it appends the row to Container, resets
            /// the row and the sum, and returns null.
            /// </summary>
            public TagBuilder SetRow(ModelMetadata propertyMd, string htmlString)
            {
                if (Row == null)
                {
                    Row = new TagBuilder("div");
                    Row.AddCssClass("row control-row row-responsive");
                }

                TagBuilder divCol = new TagBuilder("div");
                divCol.AddCssClass("form-group");
                divCol.AddCssClass(GetColumnClasses(propertyMd));

                divCol.InnerHtml += htmlString;
                Row.InnerHtml += divCol.ToString();

                if (TryGetEmptyColumnClasses(propertyMd, out TagBuilder emptyColumn))
                    Row.InnerHtml += emptyColumn.ToString();

                // Checked after the spacer is added, so a spacer that completes the width closes
                // the row.
                if (!IsRowFinished())
                    return Row;

                InitializeContainer();
                Row = null;
                _bootstrapClassSum = 0;
                return Row;
            }

        }

        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="FullResponsiveGridLayoutBuilder"/> class.</summary>
        public FullResponsiveGridLayoutBuilder(
            IPropertiesLayoutBuilder propertiesLayoutBuilder,
            bool isForEdit,
            string propertyName)
            : this(propertiesLayoutBuilder, isForEdit, propertyName, coluumnNumber: 1, rowNumber: 0) { }

        /// <summary>Initializes a new instance of the <see cref="FullResponsiveGridLayoutBuilder"/> class.</summary>
        public FullResponsiveGridLayoutBuilder(
            IPropertiesLayoutBuilder propertiesLayoutBuilder,
            bool isForEdit,
            string propertyName,
            int coluumnNumber,
            int rowNumber = 0)
            : base(propertiesLayoutBuilder, isForEdit, propertyName)
        {
            // Set again after the base constructor, which has already routed column 1 through the
            // overridden setter.
            this.ColumnNumber = coluumnNumber;
            this.RowNumber = rowNumber;
        }

        /// <summary>Initializes a new instance of the <see cref="FullResponsiveGridLayoutBuilder"/> class.</summary>
        public FullResponsiveGridLayoutBuilder(
            IPropertiesLayoutBuilder propertiesLayoutBuilder,
            bool isForEdit,
            string propertyName,
            IReadOnlyCollection<ResponsiveColumnSettings> columnSettings)
            : base(propertiesLayoutBuilder, isForEdit, propertyName)
        {
            // ColumnNumber stays 1; with settings present, widths come from each property's
            // setting, so the even split is not used.
            this.ColumnSettings = columnSettings;
        }

        /// <summary>Initializes a new instance of the <see cref="FullResponsiveGridLayoutBuilder"/> class.</summary>
        public FullResponsiveGridLayoutBuilder(
            HtmlHelper htmlHelper,
            bool isForEdit,
            string propertyName,
            int coluumnNumber)
            : base(htmlHelper, isForEdit, propertyName)
        {
            this.ColumnNumber = coluumnNumber;
        }

        /// <summary>Initializes a new instance of the <see cref="FullResponsiveGridLayoutBuilder"/> class.</summary>
        public FullResponsiveGridLayoutBuilder(bool isForEdit, string propertyName, int coluumnNumber)
            : this(htmlHelper: null, isForEdit: isForEdit, propertyName: propertyName, coluumnNumber: coluumnNumber) { }

        /// <summary>Initializes a new instance of the <see cref="FullResponsiveGridLayoutBuilder"/> class.</summary>
        public FullResponsiveGridLayoutBuilder(bool isForEdit = false, string propertyName = null, bool a = false)
            : this(htmlHelper: null, isForEdit: isForEdit, propertyName: propertyName, coluumnNumber: 1) { }

        #endregion //Constructors

        private int ColWidth { get; set; }
        /// <summary>
        /// Like any C# field initializer, this runs before the base constructor, so that
        /// constructor's SetColumnNumber(1) finds the value equal and returns early.
        /// </summary>
        private int _columnNumber = 1;
        public IReadOnlyCollection<ResponsiveColumnSettings> ColumnSettings { get; set; }

        protected override int GetColumnNumber() => _columnNumber;

        /// <summary>
        /// A value of 0 that differs from the current one reaches the division below and throws
        /// DivideByZeroException.
        /// </summary>
        protected override void SetColumnNumber(int value)
        {
            if (this._columnNumber == value)
                return;

            this._columnNumber = value;
            ColWidth = MAX_BOOTSTRAP_GRID_COLS / this._columnNumber;
        }

        /// <summary>
        /// Returns the open row, or null right after SetRow closed one; the base loop keeps this to
        /// decide whether to flush at the end. The cast requires the builder made by GetRowBuilder.
        /// </summary>
        protected override TagBuilder ProcessSimpleRowCell(ModelMetadata propertyMd, IRowBuilder rowBuilder)
        {
            if (rowBuilder == null)
                throw new System.ArgumentNullException(nameof(rowBuilder));

            return ((RowBuilder)rowBuilder).Row;
        }

        protected override TagBuilder GetComplexDataRowContainerTag()
        {
            var div = new TagBuilder("div");
            div.AddCssClass("row control-row row-responsive");
            return div;
        }

        protected override IRowBuilder GetRowBuilder(int propertyCount)
        {
            // The column count is capped by the number of properties; for example, two properties
            // with ColumnNumber 3 give a two-column builder with width 6 per cell.
            return new RowBuilder(propertyCount < ColumnNumber ? propertyCount : ColumnNumber, ColumnSettings);
        }

        protected override TagBuilder GetContainerDataTag(ModelMetadata propertyMd = null)
        {
            return new TagBuilder("div");
        }

        /// <summary>
        /// Wraps non-empty bulk simple HTML in its own row div; returning null tells the base loop
        /// to add nothing.
        /// </summary>
        protected override string GetSimplePropertiesHtml(GetSimplePropertiesDelegate getSimpleProperties, IPropertyGroup propertyGroup)
        {
            string simplePropertiesHtml = GetSimplePropertiesDelegateFrom(getSimpleProperties, propertyGroup).Invoke();
            if (string.IsNullOrWhiteSpace(simplePropertiesHtml))
                return null;

            var div = new TagBuilder("div");
            div.AddCssClass("row control-row row-responsive");

            div.InnerHtml += simplePropertiesHtml;
            return div.ToString();
        }

        /// <summary>
        /// Same wrapping as GetSimplePropertiesHtml, for the bulk complex HTML that is appended
        /// last.
        /// </summary>
        protected override string GetComplexPropertiesHtml(GetComplexPropertiesDelegate getComplexProperties, IPropertyGroup propertyGroup)
        {
            string complexPropertiesHtml = GetComplexPropertiesDelegateFrom(getComplexProperties, propertyGroup).Invoke();
            if (string.IsNullOrWhiteSpace(complexPropertiesHtml))
                return null;

            var div = new TagBuilder("div");
            div.AddCssClass("row control-row row-responsive");

            div.InnerHtml += complexPropertiesHtml;
            return div.ToString();
        }

        /// <summary>
        /// Uses Bootstrap's text-* classes instead of the base align-* classes; any value other
        /// than Center or Right gives text-left.
        /// </summary>
        protected override void SetAlignmentForTag(TagBuilder tag, HorizontalAlignment alignment)
        {
            if (tag == null)
                throw new System.ArgumentNullException(paramName: nameof(tag));

            switch (alignment)
            {
                case HorizontalAlignment.Center:
                    tag.AddCssClass("text-center");
                    break;
                case HorizontalAlignment.Right:
                    tag.AddCssClass("text-right");
                    break;
                default:
                    tag.AddCssClass("text-left");
                    break;
            }
        }

        /// <summary>
        /// A "labelAlign" entry must hold a boxed HorizontalAlignment, or the unboxing cast throws.
        /// The attribute key switches with Editable between edit and read-only variants.
        /// </summary>
        protected override TagBuilder ProcessLabelForSimpleProperty(ILayoutBuilder layoutBuilder, TagBuilder labelTag, ModelMetadata propertyMd)
        {
            if (propertyMd == null)
                throw new System.ArgumentNullException(nameof(propertyMd));

            if (propertyMd.AdditionalValues.ContainsKey("labelAlign"))
                SetAlignmentForTag(labelTag, (HorizontalAlignment)propertyMd.AdditionalValues["labelAlign"]);
            SetAttributesForTag(labelTag, propertyMd, Editable ? "HtmlAttributesForTableLabel" : "HtmlAttributesForTableLabel_ReadOnlyMode");

            return labelTag;
        }

        /// <summary>
        /// Applies an optional dataAlign first, then cssClass, then attributes from the key for the
        /// current mode.
        /// </summary>
        protected override TagBuilder ProcessDataForSimpleProperty(ILayoutBuilder layoutBuilder, TagBuilder dataTag, ModelMetadata propertyMd, bool labelVisible = true)
        {
            if (dataTag == null)
                throw new System.ArgumentNullException(nameof(dataTag));
            if (propertyMd == null)
                throw new System.ArgumentNullException(nameof(propertyMd));

            if (propertyMd.AdditionalValues.ContainsKey("dataAlign"))
                SetAlignmentForTag(dataTag, (HorizontalAlignment)propertyMd.AdditionalValues["dataAlign"]);
            if (propertyMd.AdditionalValues.ContainsKey("cssClass"))
                dataTag.AddCssClass(propertyMd.AdditionalValues["cssClass"] as string);
            SetAttributesForTag(dataTag, propertyMd, Editable ? "HtmlAttributesForTableData" : "HtmlAttributesForTableData_ReadOnlyMode");

            return dataTag;
        }
    }
}

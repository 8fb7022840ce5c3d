/*
 * Builds Bootstrap-style grid markup for the properties of a card. The constructors set the edit
 * mode, the number of grid columns, the rows per block, the label width and where the properties
 * layout builder comes from. The nested RowBuilder receives cells one at a time through SetRow and
 * places them in per-column divs. It counts the cell positions used and, once a block's capacity
 * is reached, flushes the row into its container. The override methods wrap labels and data in
 * divs whose widths share the 12 grid columns, and they wrap simple or complex property HTML in
 * row divs, returning null when that HTML is blank.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using System.Web.Mvc;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using ConventionalAttributePropertyDescriptors = MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace MiroLin.Web.ViewModelConfiguration.CardGenerationManagement
{
    public class ResponsiveGridLayoutBuilder : BaseHtmlGenLayoutBuilder
    {
        /// <summary>
        /// Bootstrap rows are split into 12 columns, and every width computed below is a share of
        /// this number.
        /// </summary>
        private const int MAX_BOOTSTRAP_GRID_COLS = 12;

        private const string PLACE_HOLDER_HTML = @"";

        /// <summary>
        /// The shorter overloads all chain to one of the two main constructors, using a single
        /// column unless one is given.
        /// </summary>
        public ResponsiveGridLayoutBuilder(IPropertiesLayoutBuilder propertiesLayoutBuilder, bool isForEdit, string propertyName)
            : this(propertiesLayoutBuilder, isForEdit, propertyName, 1)
        {
        }

        public ResponsiveGridLayoutBuilder(IPropertiesLayoutBuilder propertiesLayoutBuilder)
            : this(propertiesLayoutBuilder, false, null, 1)
        {
        }

        public ResponsiveGridLayoutBuilder(HtmlHelper htmlHelper, bool isForEdit, string propertyName)
            : this(htmlHelper, isForEdit, propertyName, 1)
        {
        }

        public ResponsiveGridLayoutBuilder(HtmlHelper htmlHelper)
            : this(htmlHelper, false, null, 1)
        {
        }

        /// <summary>
        /// RowBuilder treats a rowNumber of 0 as one row per block.
        /// </summary>
        public ResponsiveGridLayoutBuilder(IPropertiesLayoutBuilder propertiesLayoutBuilder, bool isForEdit, string propertyName, int coluumnNumber, int rowNumber = 0)
            : base(propertiesLayoutBuilder, isForEdit, propertyName)
        {
            ColumnNumber = coluumnNumber;
            RowNumber = rowNumber;
        }

        /// <summary>
        /// A null builder is replaced by a new PropertiesLayoutBuilder. A null labelColumns leaves
        /// the label width to the default chosen in GetLabelColumnWidth.
        /// </summary>
        public ResponsiveGridLayoutBuilder(IPropertiesLayoutBuilder propertiesLayoutBuilder = null, int columns = 1, int? labelColumns = null)
            : this(propertiesLayoutBuilder ?? new PropertiesLayoutBuilder(), false, null, columns)
        {
            LabelColWith = labelColumns;
        }

        /// <summary>
        /// A null HtmlHelper is passed on purpose; with isUdfBatchUpdate false the target
        /// constructor returns before reading it.
        /// </summary>
        public ResponsiveGridLayoutBuilder(bool isForEdit, string propertyName = null)
            : this((HtmlHelper)null, isForEdit, propertyName, 1)
        {
        }

        /// <summary>
        /// With isUdfBatchUpdate set, ViewData must hold a BatchPropertiesLayoutBuilder under
        /// PropertiesLayoutBuilder, or InvalidCastException is thrown. That builder's ViewBag is
        /// marked for batch update and the builder becomes PropertiesLayoutBuilder. This path reads
        /// HtmlHelper, so HtmlHelper must not be null.
        /// </summary>
        public ResponsiveGridLayoutBuilder(HtmlHelper htmlHelper, bool isForEdit, string propertyName, int coluumnNumber, bool isUdfBatchUpdate = false)
            : base(htmlHelper, isForEdit, propertyName)
        {
            ColumnNumber = coluumnNumber;
            if (!isUdfBatchUpdate)
            {
                return;
            }

            var propLayoutBuilder = HtmlHelper.ViewData["PropertiesLayoutBuilder"] as BatchPropertiesLayoutBuilder ??
                                    throw new InvalidCastException("The type must be BatchPropertiesLayoutBuilder!");
            propLayoutBuilder.HtmlHelper.ViewBag.IsForBatchUpdate = true;
            PropertiesLayoutBuilder = propLayoutBuilder;
        }

        public ResponsiveGridLayoutBuilder(bool isForEdit, string propertyName, int coluumnNumber)
            : this((HtmlHelper)null, isForEdit, propertyName, coluumnNumber)
        {}

        public ResponsiveGridLayoutBuilder()
            : this(false, null, 1)
        {
        }

        /// <summary>
        /// Collects the cells of one group. Cells go straight into Row when there is one column, or
        /// into per-column divs when there are several, and each completed row is appended to
        /// Container.
        /// </summary>
        private class RowBuilder : IRowBuilder
        {
            private readonly int _rowNumber;
            private TagBuilder[] _cols;
            private int _columnNumber;

            /// <summary>
            /// Stays null until first read, unless SetDataColWith sets it first.
            /// </summary>
            private int? _colWidth;

            private RowBuilder()
            { }

            public RowBuilder(int columnNumber, int rowNumber)
            {
                _rowNumber = rowNumber;
                // A column count of 0, which GetRowBuilder produces for an empty group, is raised
                // to 1 so that later divisions and modulo checks have a non-zero divisor.
                _columnNumber = columnNumber == 0 ? 1 : columnNumber;
                Container = GetContainerTag();
                PropertyNo = 0;
                ColumnNo = 0;
            }

            private int ColumnNo { get; set; }

            private int PropertyNo { get; set; }

            internal TagBuilder Row { get; private set; }

            /// <summary>
            /// The array is created on first read only when more than one column is used. With one
            /// column the getter keeps returning null and cells go straight into Row.
            /// </summary>
            private TagBuilder[] Cols => _cols ?? (_cols = (_columnNumber == 1) ? null : new TagBuilder[_columnNumber]);

            public TagBuilder Container { get; set; }

            /// <summary>
            /// Example: 3 columns give 12 / 3 = 4, so each column div gets col-lg-4.
            /// </summary>
            private int ColWidth => _colWidth ?? (_colWidth = MAX_BOOTSTRAP_GRID_COLS / _columnNumber) ?? MAX_BOOTSTRAP_GRID_COLS;

            public RowBuilder SetDataColWith(int columnWidth)
            {
                _colWidth = columnWidth;
                return this;
            }

            private static TagBuilder GetContainerTag()
            {
                var container = new TagBuilder("div");
                container.AddCssClass("container");
                container.AddCssClass("detailList");
                return container;
            }

            /// <summary>
            /// Only a string value that parses to a number greater than 1 counts as a rowspan. Any
            /// other value means the property counts as one cell.
            /// </summary>
            private static bool TryGetRowspan(ModelMetadata metadata, out int rowspan)
            {
                if (metadata.AdditionalValues.ContainsKey("rowspan"))
                {
                    return int.TryParse(metadata.AdditionalValues["rowspan"] as string, out rowspan) && rowspan > 1;
                }

                rowspan = 0;
                return false;
            }

            /// <summary>
            /// A zero m returns false instead of dividing by zero.
            /// </summary>
            private static bool IsMultipleOf(int i, int m)
            {
                return m != 0 && i % m == 0;
            }

            /// <summary>
            /// Adds the rowspan, or 1, to PropertyNo. The row is finished when PropertyNo reaches a
            /// multiple of columns times rows. Example: 3 columns with rowNumber 2 finish after 6
            /// cells, and with rowNumber 0 after 3.
            /// </summary>
            private bool IsRowFinished(ModelMetadata property)
            {
                var rowspan = 0;
                PropertyNo = TryGetRowspan(property, out rowspan) ? PropertyNo + rowspan : PropertyNo + 1;
                var rn = _rowNumber == 0 ? 1 : _rowNumber;
                return IsMultipleOf(PropertyNo, _columnNumber * rn);
            }

            /// <summary>
            /// Same count for placeholder cells, which have no metadata and always count as one.
            /// </summary>
            private bool IsRowFinished()
            {
                PropertyNo += 1;
                var rn = _rowNumber == 0 ? 1 : _rowNumber;
                return IsMultipleOf(PropertyNo, _columnNumber * rn);
            }

            private TagBuilder GetColumnDivHtml()
            {
                // This equals ColumnNo modulo the column count. Example: with 3 columns, ColumnNo
                // 5 gives 5 - 3 * 1 = 2, so the sixth cell joins the third column div.
                var colNo = ColumnNo < _columnNumber ? ColumnNo : ColumnNo - (_columnNumber * (ColumnNo / _columnNumber));
                // Column divs stay in place until InitializeContainer clears them, so with several
                // rows per block the cells of one column stack inside one div. Only a newly
                // created div receives the CSS classes.
                var isNewCol = Cols[colNo] == null;

                Cols[colNo] = Cols[colNo] ?? new TagBuilder("div");
                var columnTag = Cols[colNo];

                if (!isNewCol)
                {
                    return columnTag;
                }

                string colStyle;

                // Three or four columns drop to half width on medium screens; other counts set
                // only the large-screen width.
                switch (_columnNumber)
                {
                    case 3:
                    case 4:
                        colStyle = "col-lg-" + ColWidth.ToStringInvariant() + " col-md-6";
                        break;

                    default:
                        colStyle = "col-lg-" + ColWidth.ToStringInvariant();
                        break;
                }

                columnTag.AddCssClass(colStyle);

                columnTag.AddCssClass("form-group");

                return columnTag;
            }

            /// <summary>
            /// Needs the Row created by an earlier SetRow. Appends each filled column div, in
            /// column order, after any content already in Row, empties the slots for the next
            /// block, then adds the row to Container. The string builder is taken only when at
            /// least one column holds content.
            /// </summary>
            public void InitializeContainer()
            {
                if (Cols != null)
                {
                    StringBuilder sb = null;

                    for (int i = 0; i < Cols.Length; i++)
                    {
                        if (Cols[i] != null)
                        {
                            if (sb == null)
                            {
                                sb = PooledStringBuilder.Get(512).Append(Row.InnerHtml);
                            }
                            sb.Append(Cols[i]);
                            Cols[i] = null;
                        }
                    }

                    if (sb != null)
                    {
                        Row.InnerHtml = PooledStringBuilder.GetStringAndRelease(sb);
                    }
                }

                Container.InnerHtml += Row.ToString();
            }

            public TagBuilder SetRow(ModelMetadata propertyMd, string htmlString)
            {
                // The column count can change per property: it is replaced by what
                // GetColumnNumberFromProperyGroupSetup returns for this property and the current
                // count.
                _columnNumber = GetColumnNumberFromProperyGroupSetup(propertyMd, _columnNumber);

                if (Row == null)
                {
                    Row = new TagBuilder("div");
                    Row.AddCssClass("row control-row");
                }

                // With several columns the HTML goes into the column div chosen by ColumnNo; with
                // one column it is appended directly to Row.
                if (_columnNumber > 1)
                {
                    var columnTag = Cols == null ? new TagBuilder("div") : GetColumnDivHtml();
                    columnTag.InnerHtml += htmlString;
                    if (Cols == null)
                    {
                        Row.InnerHtml += columnTag.ToString();
                    }
                }
                else
                {
                    Row.InnerHtml += htmlString;
                }

                ColumnNo++;

                // Placeholder calls pass null metadata and count as one cell, while real
                // properties may count their rowspan.
                if ((propertyMd == null && IsRowFinished()) || (propertyMd != null && IsRowFinished(propertyMd)))
                {
                    // When the block is complete, its columns are flushed and the counters reset.
                    // Row becomes null so the next call starts a new row, and the null return
                    // tells callers a row was just closed.
                    InitializeContainer();
                    ColumnNo = 0;
                    PropertyNo = 0;
                    Row = null;
                }

                return Row;
            }
        }

        protected override TagBuilder GetComplexDataRowContainerTag()
        {
            var container = new TagBuilder("div");
            container.AddCssClass("row control-row");
            return container;
        }

        /// <summary>
        /// Returns null for blank output so that no empty row div is emitted; otherwise wraps the
        /// HTML in a single row div.
        /// </summary>
        protected override string GetComplexPropertiesHtml(GetComplexPropertiesDelegate getComplexProperties,
            IPropertyGroup propertyGroup)
        {
            var html = GetComplexPropertiesDelegateFrom(getComplexProperties, propertyGroup).Invoke();

            if (string.IsNullOrWhiteSpace(html))
            {
                return null;
            }

            var row = new TagBuilder("div");
            row.AddCssClass("row control-row");
            row.InnerHtml += html;
            return row.ToString();
        }

        protected override TagBuilder GetContainerDataTag(ModelMetadata propertyMd = null)
        {
            TagBuilder container = new TagBuilder("div");

            // col-md-12 is added unless the metadata has a Supress entry whose
            // LabelSupressAttribute has IsCustomLabel set. That entry must be of this type, or the
            // cast throws.
            if (propertyMd == null || !propertyMd.AdditionalValues.ContainsKey("Supress") || 
               !((ConventionalAttributePropertyDescriptors.LabelSupressAttribute)propertyMd.AdditionalValues["Supress"]).IsCustomLabel)
            {
                container.AddCssClass("col-md-12");
            }

            return container;
        }

        protected override IRowBuilder GetRowBuilder(int propertyCount)
        {
            // Uses fewer columns when the group has fewer properties than ColumnNumber, and
            // applies RowNumber only when the full column count is used. Example: 2 properties
            // with ColumnNumber 3 give a two-column builder with row number 0.
            var rowColumnNo = propertyCount < ColumnNumber ? propertyCount : ColumnNumber;

            var rowBuilder = new RowBuilder(rowColumnNo, rowColumnNo == ColumnNumber ? RowNumber : 0);

            // A positive DataColWith replaces the width RowBuilder would compute from the column
            // count.
            if (DataColWith > 0)
            {
                return rowBuilder.SetDataColWith(DataColWith);
            }

            return rowBuilder;
        }

        /// <summary>
        /// Same blank-to-null rule as GetComplexPropertiesHtml.
        /// </summary>
        protected override string GetSimplePropertiesHtml(GetSimplePropertiesDelegate getSimpleProperties, IPropertyGroup propertyGroup)
        {
            var html = GetSimplePropertiesDelegateFrom(getSimpleProperties, propertyGroup).Invoke();

            if (string.IsNullOrWhiteSpace(html))
            {
                return null;
            }

            var row = new TagBuilder("div");
            row.AddCssClass("row control-row control-row");
            row.InnerHtml += html;
            return row.ToString();
        }

        protected override TagBuilder ProcessSimpleRowCell(ModelMetadata propertyMd, IRowBuilder rowBuilder)
        {
            if (propertyMd == null)
            {
                throw new ArgumentNullException(nameof(propertyMd));
            }

            // A HiddenPlaceholder attribute adds Count placeholder cells to the row builder, each
            // taking one cell position.
            if (propertyMd.AdditionalValues.TryGetValue("HiddenPlaceholder", out var attr))
            {
                if(rowBuilder == null)
                {
                    throw new ArgumentNullException(nameof(rowBuilder));
                }

                for (var i = 0; i < ((ConventionalAttributePropertyDescriptors.HiddenPlaceholderAttribute)attr).Count; i++)
                {
                    // Stops as soon as a placeholder closes the row, returning null just as SetRow
                    // does.
                    if (rowBuilder.SetRow(null, PLACE_HOLDER_HTML) == null)
                    {
                        return null;
                    }
                }
            }

            // Returns the currently open row, or null when rowBuilder is not a RowBuilder.
            return (rowBuilder as RowBuilder)?.Row;
        }

        protected override TagBuilder ProcessLabelForSimpleProperty(ILayoutBuilder layoutBuilder, TagBuilder labelTag, ModelMetadata propertyMd)
        {

            var labelContainer = new TagBuilder("div");

            SetAlignmentForTag(labelContainer, LabelAlign);

            // The attribute set depends on edit mode: HtmlAttributesForTableLabel when Editable,
            // otherwise the read-only variant.
            SetAttributesForTag(labelContainer, propertyMd, (Editable)?"HtmlAttributesForTableLabel" :"HtmlAttributesForTableLabel_ReadOnlyMode");

            // More than two grid columns emit both lg and md classes. Example: ColumnNumber 3
            // without LabelColWith gives col-lg-5 col-md-5, and ColumnNumber 2 gives col-md-4.
            labelContainer.AddCssClass(ColumnNumber > 2 ? "col-lg-" + GetLabelColumnWidth().ToStringInvariant() + " col-md-" + GetLabelColumnWidth().ToStringInvariant() : "col-md-" + GetLabelColumnWidth().ToStringInvariant());

            labelContainer.AddCssClass("labelCell");

            labelContainer.InnerHtml += labelTag;

            return labelContainer;
        }

        protected override TagBuilder ProcessDataForSimpleProperty(ILayoutBuilder layoutBuilder, TagBuilder dataTag, ModelMetadata propertyMd,
           bool labelVisible = true)
        {
            if (propertyMd == null)
            {
                throw new ArgumentNullException(nameof(propertyMd));
            }

            var dataContainer = new TagBuilder("div");

            SetAlignmentForTag(dataContainer, DataAlign);

            // The data cell takes whatever the label leaves of the 12 columns. It takes all 12
            // when the label is hidden or custom, and a positive DataColWith overrides both cases.
            // Example: ColumnNumber 2 gives 12 - 4 = 8, so the class is col-md-8.
            var labelColWidth = GetLabelColumnWidth();

            var dataColWidth = MAX_BOOTSTRAP_GRID_COLS;

            if (labelVisible)
            {
                if (!propertyMd.AdditionalValues.ContainsKey("Supress") || !((ConventionalAttributePropertyDescriptors.LabelSupressAttribute)propertyMd.AdditionalValues["Supress"]).IsCustomLabel)
                {
                    dataColWidth -= labelColWidth;
                }
            }

            if (DataColWith > 0)
            {
                dataColWidth = DataColWith;
            }

            dataContainer.AddCssClass(ColumnNumber > 2 ? "col-lg-" + dataColWidth.ToStringInvariant() + " col-md-" + dataColWidth.ToStringInvariant() : "col-md-" + dataColWidth.ToStringInvariant());

            dataContainer.AddCssClass("dataCell");

            SetAttributesForTag(dataContainer, propertyMd, (Editable) ? "HtmlAttributesForTableData" : "HtmlAttributesForTableData_ReadOnlyMode");

            dataContainer.InnerHtml += dataTag;

            return dataContainer;
        }

        private int GetLabelColumnWidth()
        {
            // An explicit LabelColWith wins. Otherwise labels take 4 of the 12 columns for up to
            // two grid columns and 5 for more.
            return LabelColWith ?? (ColumnNumber <= 2 ? 4 : 5);
        }
    }
}

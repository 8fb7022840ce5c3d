/*
 * Renders property layouts as an HTML table. Each simple property becomes a label cell and a data
 * cell inside a tr.control-row, and a complex or grouped block becomes one row with a single cell.
 * GetRowBuilder supplies a RowBuilder that owns a table.detailList tag and collects cells into the
 * current row through SetRow. It appends the row to the table once its running column or row
 * counter reaches a multiple of ColumnNumber or RowNumber. A colgroup set through SetColgroup
 * emits col elements and turns off the default labelCol/dataCol classes. The metadata keys
 * colspan, rowspan, EmptyColspan and Supress control cell spanning.
 */
namespace MiroLin.Web.ViewModelConfiguration.CardGenerationManagement
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Web.Mvc;
    using Tools;
    using ViewModelConfiguration.Metadata;
    using ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using static Tools.PooledStringBuilder;
    using Interfaces;

    /// <summary>
    /// The table layout builder.
    /// </summary>
    public class TableLayoutBuilder : BaseHtmlGenLayoutBuilder
    {
        /// <summary>
        /// Gets the colgroup.
        /// </summary>
        public object[] Colgroup { get; private set; }

        /// <summary>
        /// Starts with one column and a RowNumber of 0, so only the column count ends rows.
        /// </summary>
        public TableLayoutBuilder(IPropertiesLayoutBuilder propertiesLayoutBuilder, bool isForEdit, string propertyName)
            : this(propertiesLayoutBuilder, isForEdit, propertyName, 1)
        {
        }

        public TableLayoutBuilder(IPropertiesLayoutBuilder propertiesLayoutBuilder)
            : this(propertiesLayoutBuilder, false, null, 1)
        {
        }

        public TableLayoutBuilder(HtmlHelper htmlHelper, bool isForEdit, string propertyName)
            : this(htmlHelper, isForEdit, propertyName, 1)
        { }

        public TableLayoutBuilder(HtmlHelper htmlHelper)
            : this(htmlHelper, false, null, 1)
        { }

        /// <summary>
        /// A rowNumber of 0 turns off row-count breaks, because IsMultipleOf never matches a zero
        /// divisor.
        /// </summary>
        public TableLayoutBuilder(IPropertiesLayoutBuilder propertiesLayoutBuilder, bool isForEdit, string propertyName, int coluumnNumber, int rowNumber = 0)
            : base(propertiesLayoutBuilder, isForEdit, propertyName)
        {
            ColumnNumber = coluumnNumber;
            RowNumber = rowNumber;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableLayoutBuilder"/> class.
        /// </summary>
        /// <param name="isForEdit">Indicates whether for edit</param>
        /// <param name="propertyName">The property name</param>
        public TableLayoutBuilder(
            bool isForEdit, string propertyName = null)
            : this(null, isForEdit, propertyName, 1)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableLayoutBuilder"/> class.
        /// </summary>
        /// <param name="htmlHelper">The HTML Helper</param>
        /// <param name="isForEdit">Indicates whether for edit</param>
        /// <param name="propertyName">The property name</param>
        public TableLayoutBuilder(
            HtmlHelper htmlHelper, bool isForEdit, string propertyName, int coluumnNumber)
            : base(htmlHelper, isForEdit, propertyName)
        {
            // RowNumber is not assigned by this constructor.
            ColumnNumber = coluumnNumber;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableLayoutBuilder"/> class.
        /// </summary>
        /// <param name="isForEdit">Indicates whether for edit</param>
        /// <param name="propertyName">The property name</param>
        public TableLayoutBuilder(
            bool isForEdit, string propertyName, int coluumnNumber)
            : this(null, isForEdit, propertyName, coluumnNumber)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TableLayoutBuilder"/> class.
        /// </summary>
        public TableLayoutBuilder()
            : this(false, null, 1)
        {
        }

        /// <summary>
        /// Gets the complex data row container tag.
        /// </summary>
        /// <returns>The complex data row container tag.</returns>
        protected override TagBuilder GetComplexDataRowContainerTag()
        {
            // Gives complex data rows the same control-row class as the rows RowBuilder creates.
            TagBuilder row = new TagBuilder("tr");
            row.AddCssClass("control-row");
            return row;
        }

        /// <summary>
        /// Gets the complex properties HTML.
        /// </summary>
        /// <param name="getComplexProperties">The get complex properties delegate.</param>
        /// <param name="propertyGroup">The property group.</param>
        /// <returns>Properties HTML.</returns>
        protected override string GetComplexPropertiesHtml(
            GetComplexPropertiesDelegate getComplexProperties, IPropertyGroup propertyGroup)
        {
            // The delegate is built and invoked at once. Whitespace-only output yields null, so no
            // empty row is emitted.
            var html = GetComplexPropertiesDelegateFrom(getComplexProperties, propertyGroup)();
            if (string.IsNullOrWhiteSpace(html))
                return null;
            var row = new TagBuilder("tr");
            row.AddCssClass("control-row");
            // This container cell spans the full table width unless a custom label is suppressed,
            // so complex content is not squeezed into one column.
            var container = GetContainerDataTag();
            container.InnerHtml += html;
            row.InnerHtml += container;
            return row.ToString();
        }

        /// <summary>
        /// Gets the container data tag.
        /// </summary>
        /// <returns>Container data tag.</returns>
        protected override TagBuilder GetContainerDataTag(ModelMetadata propertyMd = null)
        {
            var tag = new TagBuilder("td");
            tag.AddCssClass("form-group");
            // With a colgroup, widths come from the col elements, so the width class is left off.
            if (Colgroup == null)
            {
                tag.AddCssClass("dataCol");
            }
            SetAlignmentForTag(tag, DataAlign);
            // The colspan is skipped only when the Supress entry holds a LabelSupressAttribute
            // with IsCustomLabel set. A Supress value of any other type makes the cast throw
            // InvalidCastException.
            if (propertyMd == null || !propertyMd.AdditionalValues.ContainsKey("Supress") ||
                                        !((LabelSupressAttribute)propertyMd.AdditionalValues["Supress"]).IsCustomLabel)
            {
                // Each logical column is a label cell plus a data cell, so ColumnNumber 2 gives
                // colspan 4.
                tag.MergeAttribute("colspan", (ColumnNumber * 2).ToStringInvariant());
            }
            return tag;
        }

        /// <summary>
        /// Gets the row builder.
        /// </summary>
        /// <param name="propertyCount">The property count.</param>
        /// <returns>The row builder.</returns>
        protected override IRowBuilder GetRowBuilder(int propertyCount)
        {
            return new RowBuilder(ColumnNumber, RowNumber, Colgroup);
        }

        /// <summary>
        /// Gets the simple properties HTML.
        /// </summary>
        /// <param name="getSimpleProperties">The get simple properties delegate.</param>
        /// <param name="propertyGroup">The property group.</param>
        /// <returns>Simple properties HTML.</returns>
        protected override string GetSimplePropertiesHtml(
            GetSimplePropertiesDelegate getSimpleProperties, IPropertyGroup propertyGroup)
        {
            var html = GetSimplePropertiesDelegateFrom(getSimpleProperties, propertyGroup)();
            if (string.IsNullOrWhiteSpace(html))
                return null;

            // Unlike the complex container, this single cell gets no colspan.
            var row = new TagBuilder("tr");
            row.AddCssClass("control-row");
            var cell = new TagBuilder("td");
            cell.AddCssClass("form-group");
            if (Colgroup == null)
            {
                cell.AddCssClass("dataCol");
            }
            SetAlignmentForTag(cell, DataAlign);
            cell.InnerHtml += html;
            row.InnerHtml += cell;
            return row.ToString();
        }

        /// <summary>
        /// Processes the simple row cell.
        /// </summary>
        /// <param name="propertyMd">The property metadata.</param>
        /// <param name="rowBuilder">The row builder.</param>
        /// <returns>The row.</returns>
        protected override TagBuilder ProcessSimpleRowCell(ModelMetadata propertyMd, IRowBuilder rowBuilder)
        {
            // The row builder is cast to RowBuilder, so it must come from GetRowBuilder. Any other
            // IRowBuilder throws InvalidCastException.
            if (rowBuilder == null)
            {
                throw new ArgumentNullException("rowBuilder");
            }

            // Returns null when the last SetRow has just closed the row.
            return ((RowBuilder)rowBuilder).Row;
        }

        /// <summary>
        /// Processes the label for simple property.
        /// </summary>
        /// <param name="layoutBuilder">The layout builder</param>
        /// <param name="labelTag">The label tag.</param>
        /// <param name="propertyMd">The property metadata.</param>
        /// <returns>The label tag.</returns>
        protected override TagBuilder ProcessLabelForSimpleProperty(ILayoutBuilder layoutBuilder, TagBuilder labelTag, ModelMetadata propertyMd)
        {
            var tag = new TagBuilder("td");
            tag.AddCssClass("form-group");
            // The labelCol class is added only when neither this builder nor the passed builder
            // has a colgroup. A builder that is not a TableLayoutBuilder leaves lb null, so only
            // this builder's Colgroup counts.
            var lb = layoutBuilder as TableLayoutBuilder;
            if (Colgroup == null)
            {
                if (lb?.Colgroup == null)
                {
                    tag.AddCssClass("labelCol");
                }
            }
            SetAlignmentForTag(tag, LabelAlign);
            // Edit mode and read-only mode read different metadata attribute sets for the label
            // cell.
            SetAttributesForTag(tag, propertyMd, Editable ? "HtmlAttributesForTableLabel" : "HtmlAttributesForTableLabel_ReadOnlyMode");
            tag.InnerHtml += labelTag;
            return tag;
        }

        /// <summary>
        /// Tries the process empty col.
        /// </summary>
        /// <param name="propertyMd">The property metadata.</param>
        /// <param name="tagBuilder">The tag builder</param>
        /// <returns>Indicates whether we processed empty column (should return non-null tag builder then).</returns>
        protected override bool TryProcessEmptyCol(ModelMetadata propertyMd, out TagBuilder tagBuilder)
        {
            if (propertyMd == null)
            {
                throw new ArgumentNullException("propertyMd");
            }
            // An EmptyColspan entry produces a blank cell spanning that many columns. Its value is
            // written through ToString, so any type is accepted here.
            if (propertyMd.AdditionalValues.ContainsKey("EmptyColspan"))
            {
                tagBuilder = new TagBuilder("td");
                tagBuilder.Attributes.Add("colspan", propertyMd.AdditionalValues["EmptyColspan"].ToString());
                return true;
            }
            tagBuilder = null;
            return false;
        }

        /// <summary>
        /// Processes the data for simple property.
        /// </summary>
        /// <param name="layoutBuilder">The layout builder</param>
        /// <param name="dataTag">The data tag.</param>
        /// <param name="propertyMd">The property metadata.</param>
        /// <param name="labelVisible">Indicates if label is visible.</param>
        /// <returns>The data tag.</returns>
        protected override TagBuilder ProcessDataForSimpleProperty(
            ILayoutBuilder layoutBuilder, TagBuilder dataTag, ModelMetadata propertyMd, bool labelVisible = true)
        {
            if (propertyMd == null)
            {
                throw new ArgumentNullException("propertyMd");
            }
            var tag = new TagBuilder("td");
            tag.AddCssClass("form-group");
            var lb = layoutBuilder as TableLayoutBuilder;
            if (Colgroup == null)
            {
                if (lb?.Colgroup == null)
                {
                    tag.AddCssClass("dataCol");
                }
            }
            SetAlignmentForTag(tag, DataAlign);

            int rowspan;
            // The rowspan attribute is set only for values above 1.
            if (TryGetRowspan(propertyMd, out rowspan))
            {
                tag.MergeAttribute("rowspan", rowspan.ToStringInvariant());
            }
            var hasColspan = false;
            int colspan;
            // The label's slot is absorbed when the label is hidden, so a colspan of 3 becomes 4.
            if (TryGetColspan(propertyMd, out colspan))
            {
                if(!labelVisible)
                {
                    colspan++;
                }
                tag.MergeAttribute("colspan", colspan.ToStringInvariant());
                hasColspan = true;
            }
            // A hidden label with no explicit colspan lets the data cell take both the label and
            // data positions (colspan 2), unless a custom label is suppressed.
            if(!labelVisible && !hasColspan)
            {
                if(!propertyMd.AdditionalValues.ContainsKey("Supress") ||
                    !((LabelSupressAttribute)propertyMd.AdditionalValues["Supress"]).IsCustomLabel)
                {
                    colspan = 2;
                    tag.MergeAttribute("colspan", colspan.ToStringInvariant());
                }
            }

            SetAttributesForTag(tag, propertyMd, Editable ? "HtmlAttributesForTableData" : "HtmlAttributesForTableData_ReadOnlyMode");
            tag.InnerHtml += dataTag;
            return tag;
        }

        /// <summary>
        /// Tries the get column span.
        /// </summary>
        /// <param name="metadata">The metadata.</param>
        /// <param name="colspan">The column span.</param>
        /// <returns>Returns <see langword="true"/> whether col span is greater than one.</returns>
        private static bool TryGetColspan(ModelMetadata metadata, out int colspan)
        {
            // Only a string value is parsed. Any other type becomes null through the as cast, so
            // TryParse fails and the method returns false.
            if (metadata.AdditionalValues.ContainsKey("colspan"))
            {
                // Returns true only above 1. For "1" the out value is 1 but the result is false.
                return int.TryParse(metadata.AdditionalValues["colspan"] as string, out colspan) && colspan > 1;
            }
            colspan = 0;
            return false;
        }

        /// <summary>
        /// Tries the get rowspan.
        /// </summary>
        /// <param name="metadata">The metadata.</param>
        /// <param name="rowspan">The rowspan.</param>
        /// <returns>Whether rowspan is greater than one.</returns>
        private static bool TryGetRowspan(ModelMetadata metadata, out int rowspan)
        {
            return RowBuilder.TryGetRowspanImpl(metadata, out rowspan);
        }

        /// <summary>
        /// Only RowBuilders created after this call emit the col elements. Later label and data
        /// cells also skip their width classes.
        /// </summary>
        public void SetColgroup(object[] cols)
        {
            Colgroup = cols;
        }

        /// <summary>
        /// Tracks how many columns and rows have been filled and moves cells from the current row
        /// into the table container.
        /// </summary>
        private class RowBuilder : IRowBuilder
        {
            private readonly int _columnNumber;
            private readonly int _rowNumber;
            private readonly object[] _colgroup;

            private RowBuilder()
            { }

            /// <summary>
            /// Takes a snapshot of the column count, row count and colgroup, so later changes on
            /// the outer builder do not affect it.
            /// </summary>
            public RowBuilder(int columNumber, int rowNumber, object[] colgroup)
            {
                _columnNumber = columNumber;
                _rowNumber = rowNumber;
                _colgroup = colgroup;
                // The table and its colgroup exist before any row is added, so the col elements
                // come ahead of all rows.
                Container = GetTableTag();
                InitializeTable();
            }

            internal TagBuilder Row { get; set; }

            private int ColumnNo { get; set; }

            private int RowNo { get; set; }

            public TagBuilder Container { get; set; }

            public bool IsColspanned { get; private set; }

            public bool IsRowspanned { get; private set; }

            private static TagBuilder GetTableTag()
            {
                var tag = new TagBuilder("table");
                tag.AddCssClass("detailList");
                tag.MergeAttribute("border", "0");
                tag.MergeAttribute("cellpadding", "0");
                tag.MergeAttribute("cellspacing", "0");
                return tag;
            }

            private void InitializeTable()
            {
                if (_colgroup != null && Container != null)
                {
                    StringBuilder innerHtml = Get(512);
                    foreach (var o in _colgroup)
                    {
                        var col = new TagBuilder("col");
                        // Each colgroup entry is an object whose properties become attributes of
                        // one col element, for example new { style = "width:30%" } gives a col
                        // with that style.
                        col.MergeAttributes(HtmlHelper.AnonymousObjectToHtmlAttributes(o));
                        innerHtml.Append(col);
                    }
                    // Releases the pooled builder once its text is taken, so innerHtml is not used
                    // after this point.
                    var colGroup = new TagBuilder("colgroup") { InnerHtml = innerHtml.GetStringAndRelease() };
                    Container.InnerHtml += colGroup;
                }
            }

            public static bool TryGetRowspanImpl(ModelMetadata metadata, out int rowspan)
            {
                // Applies the same rules as TryGetColspan: a string value above 1 is required.
                if (metadata.AdditionalValues.ContainsKey("rowspan"))
                {
                    return int.TryParse(metadata.AdditionalValues["rowspan"] as string, out rowspan) && rowspan > 1;
                }
                rowspan = 0;
                return false;
            }

            /// <summary>
            /// Unlike TryGetColspan, this counts EmptyColspan cells too, and the EmptyColspan value
            /// must be a boxed int or the cast throws.
            /// </summary>
            public static bool TryGetColspanImpl(ModelMetadata metadata, out int colspan)
            {
                colspan = 0;
                if (metadata.AdditionalValues.ContainsKey("colspan"))
                {
                    int.TryParse(metadata.AdditionalValues["colspan"] as string, out colspan);
                }
                if (metadata.AdditionalValues.ContainsKey("EmptyColspan"))
                {
                    var emptyColspan = (int)metadata.AdditionalValues["EmptyColspan"];
                    // For example, colspan "3" with EmptyColspan 2 gives 5. No usable colspan with
                    // EmptyColspan 1 gives 2, which adds one for the data cell itself.
                    colspan = colspan > 1 ? colspan + emptyColspan : emptyColspan + 1;
                }

                // The result is true only when one of the keys is present and the combined span
                // exceeds 1.
                return (metadata.AdditionalValues.ContainsKey("colspan") ||
                        metadata.AdditionalValues.ContainsKey("EmptyColspan")) && colspan > 1;
            }

            /// <summary>
            /// Relies on InitializeSpan having set IsColspanned for this same property. SetRow
            /// calls it first.
            /// </summary>
            private int GetNextColumnElementNumber(ModelMetadata property)
            {
                int colspan;
                // A hidden label sets IsColspanned without a real span, and such a property still
                // advances by one. A colspan of 5 advances by 3.
                if (TryGetColspanImpl(property, out colspan) && IsColspanned)
                {
                    IsColspanned = false;
                    // The label cell and the spanned data cells take colspan + 1 cells, two to a
                    // column, so a colspan of 3 takes a whole two-column row.
                    return ColumnNo + (colspan + 1) / 2;
                }
                // Resets the flag so it cannot leak into the next property.
                IsColspanned = false;
                return ColumnNo + 1;
            }

            private int GetNextRowNumber(ModelMetadata property)
            {
                int rowspan;
                if (TryGetRowspanImpl(property, out rowspan) && IsRowspanned)
                {
                    IsRowspanned = false;
                    // For example, a rowspan of 3 advances RowNo by 2 instead of 1.
                    return RowNo + rowspan - 1;
                }
                IsRowspanned = false;
                return RowNo + 1;
            }

            private static bool IsMultipleOf(int i, int m)
            {
                // A zero divisor never matches, which is how a RowNumber or ColumnNumber of 0
                // turns off that kind of break.
                return m != 0 && i % m == 0;
            }

            private bool IsRowFinished()
            {
                // The counters grow for the whole table and are never reset, so with ColumnNumber
                // 2 rows close when ColumnNo reaches 2, 4, 6 and so on.
                return IsMultipleOf(RowNo, _rowNumber) || IsMultipleOf(ColumnNo, _columnNumber);
            }

            private void InitializeSpan(ModelMetadata property)
            {
                int colspan;
                // A hidden label is treated as a span because the data cell takes over the label's
                // position.
                IsColspanned = TryGetColspanImpl(property, out colspan) || !property.IsLabelVisibale();
                IsRowspanned = TryGetRowspanImpl(property, out colspan);
            }

            public void InitializeContainer()
            {
                // Flushes the last, partly filled row. Without this call, cells added after the
                // last completed row never reach the table.
                Container.InnerHtml += Row?.ToString() ?? string.Empty;
            }

            public TagBuilder SetRow(ModelMetadata propertyMd, string htmlString)
            {
                // Must run before the counters advance, because GetNextColumnElementNumber and
                // GetNextRowNumber read the span flags it sets.
                InitializeSpan(propertyMd);
                // A new row is started lazily after the previous row was closed.
                if (Row == null)
                {
                    var row = new TagBuilder("tr");
                    row.AddCssClass("control-row");
                    Row = row;
                }
                Row.InnerHtml += htmlString;
                ColumnNo = GetNextColumnElementNumber(propertyMd);
                RowNo = GetNextRowNumber(propertyMd);
                // A completed row is moved into the container and cleared, so the next SetRow
                // starts a fresh tr.
                if (IsRowFinished())
                {
                    Container.InnerHtml += Row.ToString();
                    Row = null;
                }
                // Returns null right after a row closes, otherwise the row still being filled.
                return Row;
            }
        }
    }
}

/*
 * Builds the Kendo grid bound columns for a read-only entity view, including their titles, client
 * templates, widths, filtering, sorting and aggregate templates. AddGridColumn does the main work:
 * it resolves the column's property path and type, registers calculated fields in the data source
 * schema, and creates the bound column. It then hands width, filtering and sorting to the
 * Configure methods and adds a group header template when the column is a grouping. In grid show
 * modes it also adds footer and group templates, each built by chaining GetGridAggregateTemplate
 * over the view's aggregates. The vertical and multi-row variants call AddGridColumn and add their
 * own CSS classes and attributes on top of its result.
 */
namespace ALRIMEX.Web.Main.Models.ReadOnlyModel
{
    using Kendo.Mvc;
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI;
    using Kendo.Mvc.UI.Fluent;
    using MiroLin.BL;
    using MiroLin.BL.DB;
    using MiroLin.BL.Localization;
    using MiroLin.Tech.BL.CalcFields;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Tools;
    using System;
    using System.Linq;
    using System.Linq.Expressions;

    public partial class BaseReadOnlyModel<TEntity, TId> : ALRIMEX.Web.Main.Models.FilterGridModel.BaseGridModel, ALRIMEX.Web.Main.Models.FilterGridModel.IPredefinedSettings, IGridInitializer, IColumnsConfig
        where TEntity : IEntity<TId>
        where TId : IEquatable<TId>
    {
        /// <summary>
        /// Returns the visible column builder, even when the group header template was attached to
        /// a second, hidden column.
        /// </summary>
        private GridBoundColumnBuilder<object> AddGridColumn(GridColumnFactory<object> colFactory, IEntityViewColumn col, bool hideAggregateFunction, AggregateFunction aggregate = AggregateFunction.None,
            bool isFrozen = false, ViewColumnModifier modifier = ViewColumnModifier.None, bool hideColumn = false, (string Title, string Caption) customHint = default)
        {
            var propertyPath = col.GetPropertyPathInfo();
            var caption = col.Caption;

            // For calculated columns, the simple property path selects the calc field config by an
            // exact invariant-culture match; with no match, or for plain columns, the config is
            // null and ConfigureColumnSorting receives null.
            var calcColumnConfigSimplePPI = propertyPath.IsCalculated
                ? GetSimpleCalcColumnPPI(propertyPath)
                : null;

            var calcColumnConfig = propertyPath.IsCalculated
                ? GetCalcFieldConfig(propertyPath.PropertyRealEntityType).AllConfigs.FirstOrDefault(t => string.Equals(t.Column.PropertyPath, calcColumnConfigSimplePPI, StringComparison.InvariantCulture))
                : null;
            PropertyPathInfo aggrPropertypath = null;
            // && binds tighter than ||, so hideAggregateFunction only hides aggregated columns:
            // with it true, a Sum column is hidden, while a column with AggregateFunction.None
            // stays visible unless hideColumn or IsHidden apply.
            var hideCol = hideColumn || modifier.HasFlag(ViewColumnModifier.IsHidden) || hideAggregateFunction && aggregate != AggregateFunction.None;
            var noBreak = modifier.HasFlag(ViewColumnModifier.SplitAmountFormattedColumn);
            // exp stays null for columns that are not EntityViewColumnParameter; it drives type
            // resolution, tells filtering whether an expression exists, and must match for the
            // grouping lookup below.
            var exp = (col as EntityViewColumnParameter)?.ColumnExpression;

            Type propType;
            if (propertyPath.IsCalculated)
            {
                // When the calculation has a source column, that path becomes aggrPropertypath
                // (used by filtering and grouping), and the type is derived from it together with
                // the aggregate and expression; otherwise the calculated path's own type is used.
                var aggrPPI = EntityViewParameters.GetColumnParameterInfoListForCalculation(propertyPath).FirstOrDefault();
                if (aggrPPI != null)
                {
                    aggrPropertypath = aggrPPI.PropertyPathInfo;
                    propType = EntityExtenderHelperEx.GetColumnType(aggrPPI.PropertyPathInfo, aggregate, exp);
                }
                else
                {
                    propType = propertyPath.PropertyType;
                }

                // Calculated values are not plain entity fields, so each is registered in the data
                // source model as a read-only field under PropertyPath_AsFieldName, with a client
                // parse handler that reads the raw value.
                var field = new ModelFieldDescriptor
                {
                    Member = propertyPath.PropertyPath_AsFieldName,
                    DefaultValue = null,
                    IsEditable = false,
                    MemberType = propType,
                    Parse = new ClientHandlerDescriptor
                    {
                        HandlerName = $"braderex.moduleData[\"braderex.gridOptions\"].instance.getRawValue"
                    }
                };
                // The field is added to the shared data source schema of the whole grid, not only
                // to this column.
                colFactory.Container.DataSource.Schema.Model.Fields.Add(field);
            }
            else
            {
                // Non-calculated columns take their type directly from the column, and no schema
                // field is added for them.
                propType = col.GetColumnType();
            }

            // Only DateTime and DateTime? get a display format, the short date pattern wrapped as
            // "{0:...}"; every other type gets an empty format.
            var format = propType == typeof(DateTime)
                || propType == typeof(DateTime?)
                    ? "{0:" + Helper.Value.ShortDateFormat() + "}"
                    : "";

            // customHint defaults to a null Title, in which case the header hint falls back to the
            // caption and the last header argument is true.
            var title = customHint.Title;

            // GetColumnTitle also returns the short title length through txtLeght, which
            // ConfigureColumnWidth uses later; visible columns get the full column client
            // template, while hidden ones get only the plain value template.
            var builder = colFactory.Bound(propType, col.GetColumnName())
                .Title(GetColumnTitle(propertyPath, aggregate, caption, out var txtLeght))
                .Format(format)
                .ClientTemplate(!hideCol
                    ? GetColumnClientTemplate(aggregate, caption, col as EntityViewColumnParameter, modifier, propType)
                    : GetValueClientTemplateStr(col.GetColumnName(), propertyPath, modifier))
                .Template(template => GetColumnServerTemplate(template, propertyPath, propType))
                .HeaderHtmlAttributes(GetHeaderHtmlAttributes(propertyPath, aggregate,
                    title.IsNullOrEmpty() ? caption : title, propType, noBreak, title.IsNullOrEmpty()))
                .Hidden(hideCol);
            var columnParameter = col as EntityViewColumnParameter;
            // The per-column best-fit flag is false whenever the column is not an
            // EntityViewColumnParameter.
            var columnWithBestFitWidth = columnParameter?.ColumnWidthBestFit ?? false;
            ConfigureColumnWidth(builder, propertyPath, aggregate, caption, isFrozen, txtLeght, columnWithBestFitWidth);
            ConfigureColumnFiltering(builder, propertyPath, aggrPropertypath, exp != null, aggregate, propType);
            ConfigureColumnSorting(builder, propertyPath, aggregate, calcColumnConfig);
            //если это группировка
            if (TaskConfigurationView.Groupings.Any(g => g.GetPropertyPathInfo() == propertyPath && g.ColumnExpression == exp))
            {
                // When the grouping column is calculated from a source path, the group header
                // template goes to a second bound column with the same name that is hidden and not
                // filterable, so the visible builder keeps its own templates.
                var colBuilder = builder;
                if (aggrPropertypath is not null)
                {
                    colBuilder = colFactory.Bound(propType, col.GetColumnName())
                                    .Filterable(f => f.Enabled(false))
                                    .Hidden(true);
                }

                // The Any check above ensures a matching grouping exists, so grouping is not null
                // here.
                var grouping = TaskConfigurationView.Groupings.FirstOrDefault(g => g.GetPropertyPathInfo() == propertyPath && g.ColumnExpression == exp);

                //шаблон группировки
                var groupHeaderTemplate = string.Format(Cult.Inv(), "{0}: <span class=\"group-field-value\">{1}</span>", grouping.Caption != null || customHint.Caption == null
                                                                     ? LocalizationHelper.GetColumnCaption(EntityType, propertyPath, aggregate, grouping.Caption)
                                                                     : customHint.Caption,
                                                                    GetValueClientTemplateStr("value", propertyPath, ViewColumnModifier.None, propType));

                // True for the innermost grouping: with groupings of Order 1 and 2, only the one
                // with Order 2 counts as last.
                var isLastGrouping = !TaskConfigurationView.Groupings.Any(g => g.Order > grouping.Order);

                //шаблон групппировки для каждого агрегата в группе
                var aggregateColumnsWithGroupAggergatesVisibility = TaskConfigurationView.Columns
                    .Where(c => c.Aggregates.Any(
                            x => x.Type.HasFlag(ColumnAggregateType.Grouping) && x.Display.HasFlag(ColumnAggregateDisplay.GroupHeader)))
                            .ToList();
                // Each qualifying column appends its grouping aggregates displayed in the group
                // header, each after a " | " separator; aggregates flagged ShowInLastGroup are
                // kept only on the last grouping. Two columns with one Sum each give "caption:
                // value | Sum... | Sum...".
                if (aggregateColumnsWithGroupAggergatesVisibility.Count > 0)
                {
                    groupHeaderTemplate += aggregateColumnsWithGroupAggergatesVisibility
                                                .Aggregate(
                                                    string.Empty,
                                                    (columnsTemplate, aggrCol) =>
                                 aggrCol.GetGroupingAggregatesList()
                                     .Where(x =>
                                         (x.Display.HasFlag(ColumnAggregateDisplay.GroupHeader))
                                         &&
                                         ((isLastGrouping) || (!x.ShowInLastGroup))
                                     )
                                    .Aggregate(
                                        columnsTemplate,
                                        (current, aggrFunc) =>
                                            GetGridAggregateTemplate(
                                                current + "<span class=\"grid-aggregate-separator\"> | </span>",
                                                aggrFunc,
                                                aggrCol.GetPropertyPathInfo(),
                                                LocalizationHelper.GetColumnCaption(EntityType,
                                                    aggrCol.GetPropertyPathInfo(),
                                                    aggrCol.Aggregate,
                                                    aggrCol.Caption),
                                            isGroupHeader: true)
                                        )
                                    );
                }

                // The header template is set on colBuilder, which is the hidden duplicate column
                // when one was created above.
                colBuilder.ClientGroupHeaderTemplate(
                   groupHeaderTemplate);
            }

            // Footer and group aggregate templates are added only in the MultiSelect, SByGrid and
            // Grid modes; other show modes skip this block.
            switch (_showMode)
            {
                case GridShowMode.MultiSelect:
                case GridShowMode.SByGrid:
                case GridShowMode.Grid:
                    {
                        // Columns with the same property path that have column aggregates are
                        // concatenated into one footer; passing the Total caption prefixes every
                        // aggregate that has no caption of its own.
                        var aggregateColumnsWithFooterAggergatesVisibility = TaskConfigurationView.Columns
                                .Where(c => c.GetPropertyPathInfo() == propertyPath && c.GetColumnAggregatesList().Count > 0)
                                .ToList();
                        if (aggregateColumnsWithFooterAggergatesVisibility.Count > 0)
                        {
                            var footerTemplate = aggregateColumnsWithFooterAggergatesVisibility
                                .Aggregate(
                                string.Empty,
                                (columnsTemplate, aggr) => aggr.GetColumnAggregatesList().Aggregate(
                                            columnsTemplate,
                                            (current, aggrFunc) =>
                                                GetGridAggregateTemplate(current, aggrFunc, propertyPath, MiroLin.Tech.BL.SR.Total)
                                        )
                                );

                            // The footer lines are appended with no separator, so each aggregate
                            // renders as its own div block.
                            builder.ClientFooterTemplate(footerTemplate);
                        }

                        // ... total агрегации в группе, footer! to view
                        var aggregateColumnsWithGroupFooterAggergates = TaskConfigurationView.Columns
                                .Where(c => c.GetPropertyPathInfo() == propertyPath && c.GetGroupingAggregatesList().Count > 0)
                                .ToList();
                        // Grouping aggregates of this path are split by display flag: Footer ones
                        // form the group footer and Header ones form the group header column
                        // template.
                        if (aggregateColumnsWithGroupFooterAggergates.Count > 0)
                        {
                            var groupFooterTemplate = aggregateColumnsWithGroupFooterAggergates
                                .Aggregate(
                                    string.Empty,
                                    (columnsTemplate, aggr) =>
                                        aggr.GetGroupingAggregatesList()
                                            .Where(x => x.Display.HasFlag(ColumnAggregateDisplay.Footer))
                                            .Aggregate(
                                            columnsTemplate,
                                            (current, aggrFunc) =>
                                                                GetGridAggregateTemplate(
                                                                current,
                                                                aggrFunc,
                                                                propertyPath)
                                            )
                                        );

                            // The Footer filter can drop every aggregate and leave an empty
                            // string, so the template is only set when something remains.
                            if (!string.IsNullOrEmpty(groupFooterTemplate))
                            {
                                builder.ClientGroupFooterTemplate(groupFooterTemplate);
                            }


                            //... total агрегации в группе, header! to view
                            var groupHeaderColumnTemplate = aggregateColumnsWithGroupFooterAggergates
                                .Aggregate(
                                    string.Empty,
                                    (columnsTemplate, aggr) =>
                                        aggr.GetGroupingAggregatesList()
                                            .Where(x => x.Display.HasFlag(ColumnAggregateDisplay.Header))
                                            .Aggregate(
                                            columnsTemplate,
                                            (current, aggrFunc) =>
                                                GetGridAggregateTemplate(
                                                    current,
                                                     aggrFunc,
                                                    propertyPath)
                                            )
                                        );

                            // Same guard for the Header filter: no group header column template is
                            // set when no aggregate has the Header display flag.
                            if (!string.IsNullOrEmpty(groupHeaderColumnTemplate))
                            {

                                builder.ClientGroupHeaderColumnTemplate(groupHeaderColumnTemplate);
                            }

                        }
                    }
                    break;
            }

            // The returned builder lets callers such as the vertical and multi-row variants chain
            // further attributes.
            return builder;
        }



        private GridBoundColumnBuilder<object> AddVerticalGridColumn(GridColumnFactory<object> colFactory, EntityViewColumnParameter col, bool hideAggregateFunction, AggregateFunction aggregate = AggregateFunction.None, bool isFrozen = false, ViewColumnModifier modifier = ViewColumnModifier.None)
        {
            // hideColumn is passed as true, so vertical columns are always hidden in the grid and
            // render through the value template. Their header attributes carry the vertical
            // position for the client layout.
            return AddGridColumn(colFactory,
                col,
                hideAggregateFunction,
                aggregate,
                isFrozen,
                modifier, true)
                .HeaderHtmlAttributes(new { @class = "vertical-column-header", vertical = col.VerticalColumnNum })
                .HtmlAttributes(new { @class = "vertical-column-cell" });
        }

        /// <summary>
        /// A null column is replaced by a new multi-row column that TaskConfigurationView creates
        /// for its entity type; the column is then added without hiding aggregates and with all
        /// other defaults.
        /// </summary>
        private GridBoundColumnBuilder<object> AddMultiRowGridColumn(GridColumnFactory<object> colFactory, EntityViewColumnParameter col)
        {
            if (col == null)
            {
                col = TaskConfigurationView.AddMultiRowColumn(TaskConfigurationView.GetEntityType());
            }

            // The multirow attribute on each cell marks it for the client layout, next to the CSS
            // classes.
            return AddGridColumn(colFactory,
                    col,
                    false)
                .HeaderHtmlAttributes(new { @class = "multi-row-cell-header" })
                .HtmlAttributes(new { @class = "multi-row-cell", multirow = true });
        }

        /// <summary>
        /// Appends the HTML of one aggregate to current, so callers can chain it through Aggregate
        /// folds. The enum name is lower-cased to match the client aggregate field: Sum becomes
        /// "sum".
        /// </summary>
        private string GetGridAggregateTemplate(string current, EntityViewColumnAggregate aggr, PropertyPathInfo propertyPathInfo, string caption = "", bool isGroupHeader = false)
        {
            var aggrFieldName = aggr.Aggregate.ToStringEnum().ToLowerInvariant();

            // Group header templates read values from the "aggregates" object, while footers read
            // them from "data".
            var data = isGroupHeader ? "aggregates" : "data";

            // Builds a client expression such as "(data.Amount ? data.Amount.sum : sum)"; when the
            // field object is missing, it falls back to a bare variable named after the aggregate.
            var clientAggrTemplate = "(" + data + "." + propertyPathInfo.PropertyPath_AsFieldName + @"
                            ? " + data + "." + propertyPathInfo.PropertyPath_AsFieldName + "." + aggrFieldName + @"
                            : " + aggrFieldName + ")";

            // The CSS class defaults to text-left and is replaced by the custom display
            // FooterClass when one is set and non-empty.
            var cs = "text-left";

            if (TryGetCustomDisplaySettings(propertyPathInfo, out var cds))
            {
                if (!string.IsNullOrEmpty(cds.FooterClass))
                {
                    cs = cds.FooterClass;
                }
            }

            // grid-aggregate-item is always appended; only-in-last-group is added for aggregates
            // limited to the last grouping.
            cs += " grid-aggregate-item";

            if (aggr.ShowInLastGroup)
            {
                cs += " only-in-last-group";
            }

            // {0} is the aggregate caption, {1} is the value template, {2} is the column caption
            // prefix, and {3} is the CSS class. Group headers render inline spans, while footers
            // render a div with a line break before the value.
            var template = isGroupHeader
                ? "<span class='{3}' title='{0}: {1}'><span>{2} {0}:</span> <span>{1}</span></span>"
                : "<div class='{3}' title='{0}: {1}'><span>{2} {0}:</span><br><span>{1}</span></div>";

            // The column caption prefix is used only when the aggregate has no caption of its own,
            // so a captioned aggregate is not labelled twice.
            return current + string.Format(Cult.Inv(),
                                template,
                            aggr.Caption ?? LocalizationHelper.GetEnumElementCaption(aggr.Aggregate),
                            GetValueClientTemplateStr(clientAggrTemplate, propertyPathInfo),
                            string.IsNullOrEmpty(aggr.Caption) ? caption : string.Empty,
                            cs);
        }

        /// <summary>
        /// Sets the width in priority order: frozen, then best-fit, then indirect reference list,
        /// then auto. The text-based width is 24 plus 8 per title character: a 10-character short
        /// title gives 104.
        /// </summary>
        protected virtual void ConfigureColumnWidth(GridBoundColumnBuilder<object> builder, PropertyPathInfo propertyPath, AggregateFunction aggregate, string caption, bool isFrozen, int shortTitleLength, bool columnWithBestFitWidth)
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            // A column is locked only when the view has no details; a frozen column in a view with
            // details falls through to the other width rules.
            if (isFrozen && TaskConfigurationView.Details.Count == 0)
            {
                builder.Locked().Lockable(false).Width(24 + 8 * shortTitleLength);
            }
            else if (GetColumnsWidthBestFitFlag() || columnWithBestFitWidth)
            {
                builder.Width(24 + 8 * shortTitleLength);
            }
            else if (IsIndirecReferenceListColumn(propertyPath, caption, aggregate))
            {
                // Indirect reference list columns get a fixed width of 52 rather than a width
                // based on the title.
                builder.Width(52);
            }
            else
            {
                builder.Width("auto");
            }
        }
    }
}

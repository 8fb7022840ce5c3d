/*
 * Adds the Kendo grid columns for a read-only entity view, driven by the task configuration's
 * columns and groupings. When the grid shows a server-side grouping level, it emits one column for
 * that level's grouped value and then one column per other column that has grouping aggregates,
 * and adds nothing else. Otherwise it adds frozen columns first, then the remaining columns in
 * configured order, then grouping columns when grouping is not done on the server. Both public
 * overrides check the factory for null and share BindColumns. The edit command column renders a
 * pencil link for server-rendered rows and also through a client template.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

using Kendo.Mvc;
using Kendo.Mvc.UI.Fluent;

using MiroLin;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Models.FilterGridModel;

namespace ALRIMEX.Web.Main.Models.ReadOnlyModel
{
    public partial class BaseReadOnlyModel<TEntity, TId> : BaseGridModel, IPredefinedSettings, IGridInitializer, IColumnsConfig
        where TEntity : IEntity<TId>
        where TId : IEquatable<TId>
    {
        #region hide

        /// <summary>
        /// hideAggregateFunction is passed unchanged to every AddGridColumn and
        /// AddVerticalGridColumn call; the server-grouping branch does not use it.
        /// </summary>
        private void BindColumns(GridColumnFactory<dynamic> col, bool hideAggregateFunction = false)
        {
            List<EntityViewColumnParameter> columns;
            bool hasFrozenMultiRowColumn;
            bool hasMultiRowColumn;
            if (_showMode == GridShowMode.ServerGrouping)
            {
                // Groupings are sorted by Order and _groupingLevel picks the one for the current
                // level, so ElementAt throws when the level is not below the number of groupings.
                var settingParameter = TaskConfigurationView.Groupings.OrderBy(x => x.Order).ElementAt(_groupingLevel);
                var propPathInfo = settingParameter.GetPropertyPathInfo();
                var type = GetKendoFieldType(settingParameter.GetColumnType());
                var fieldName = settingParameter.GetColumnName();
                // The template shows the grouped value followed by the localized Count caption and
                // a client binding to "<entity tag>_Id_Count", which gives the row count of each
                // group.
                col.Bound(type, fieldName)
                   .Title(GetColumnTitle(propPathInfo, AggregateFunction.None, null, out _))
                   .ClientTemplate(string.Format(Cult.Inv(), "{0} ({1}: #={2}#)",
                                                 GetValueClientTemplateStr(fieldName, propPathInfo, ViewColumnModifier.None,
                                                                           type),
                                                 AggregateFunction.Count.GetEnumElementCaption(),
                                                 GetModelEntityTypeTag() + "_Id_Count"))
                   .HeaderHtmlAttributes(GetHeaderHtmlAttributes(propPathInfo, AggregateFunction.None,
                                                                 null, type, false, true))
                   .Width("auto");

                // Only columns with at least one grouping aggregate get a column here; the filter
                // also ensures FirstOrDefault below returns an element.
                foreach (var groupingAggregateColumn in TaskConfigurationView.Columns
                                                                             .Where(c => c.GetGroupingAggregatesList()
                                                                                          .Count > 0))
                {
                    // The grouped column already has its own column above, so it is skipped here
                    // to avoid showing it twice.
                    if (groupingAggregateColumn.GetPropertyPathInfo() != propPathInfo)
                    {
                        // Each aggregate shows its caption and a client binding to the grouped
                        // data's "<field>_<aggregate>" value; the parts are joined with spaces, so
                        // the template starts with a space.
                        var template = groupingAggregateColumn.GetGroupingAggregatesList()
                                                              .Aggregate(string.Empty, (s, aggregate) =>
                                                                                       {
                                                                                           // A null Caption falls back to the localized enum
                                                                                           // caption. For example, aggregates A and B on field
                                                                                           // F build " capA: #=F_a# capB: #=F_b#", where each
                                                                                           // suffix comes from ToStringEnum.
                                                                                           return s + " " +
                                                                                                  (aggregate.Caption ?? LocalizationHelper.GetEnumElementCaption(aggregate.Aggregate)) +
                                                                                                  ": #=" +
                                                                                                  groupingAggregateColumn
                                                                                                     .GetFieldName() +
                                                                                                  "_" +
                                                                                                  aggregate.Aggregate.ToStringEnum() +
                                                                                                  "#";
                                                                                       });
                        // The bound field name and its Kendo type come from the first aggregate
                        // only. The template above still lists every aggregate.
                        var firstOrDefault = groupingAggregateColumn.GetGroupingAggregatesList().FirstOrDefault();
                        var aggregateType = firstOrDefault?.Aggregate ?? AggregateFunction.None;
                        var aggregateFieldType = GetKendoFieldType(EntityExtenderHelperEx.GetColumnType(
                                                                       groupingAggregateColumn
                                                                          .GetPropertyPathInfo(),
                                                                       aggregateType,
                                                                       null));
                        col.Bound(aggregateFieldType,
                                  groupingAggregateColumn.GetPropertyPathInfo().PropertyPath_AsFieldName + "_" +
                                  aggregateType.ToStringEnum())
                           .Title(GetColumnTitle(
                                       groupingAggregateColumn.GetPropertyPathInfo(),
                                       AggregateFunction.Count, null, out _))
                           .ClientTemplate(template)
                           .HeaderHtmlAttributes(GetHeaderHtmlAttributes(
                                                      groupingAggregateColumn.GetPropertyPathInfo(),
                                                      AggregateFunction.Count, null, null, false, true))
                           .Width("auto");
                    }
                }
                // Server-grouping mode ends here, so the normal column layout below is never built
                // for it.
                return;
            }

            // The entity tree items supply column titles both for the local function and for the
            // grouping columns at the end.
            var entityListItems = EntityTreeBuilder.GetEntityListItemsFull(_entityType);

            // Adds a regular single-row column, passing the column's own aggregate, frozen flag
            // and modifier together with the title taken from the entity tree.
            void AddColumnNoMultiRow(EntityViewColumnParameter column)
            {
                var columnTitle = entityListItems.GetColumnTitleAndTagForPath(column.PropertyPath,
                                                                              column.Caption);
                AddGridColumn(col, column,
                              hideAggregateFunction, column.Aggregate, column.IsFrozenColumn,
                              column.Modifier, false, columnTitle);
            }

            // Columns used only for calculation or only for filtering are left out, and the rest
            // are placed in Order sequence.
            columns = TaskConfigurationView.Columns.Where(c => !c.IsForCalculation && !c.IsForFilter)
                                           .OrderBy(x => x.Order)
                                           .ToList();
            hasMultiRowColumn = columns.Any(c => c.IsMultiRowColumn);
            // This flag is true whenever any column is frozen, whether or not that column is
            // multi-row.
            hasFrozenMultiRowColumn = columns.Any(c => c.IsFrozenColumn);
            if (hasFrozenMultiRowColumn)
            {
                // Before the first frozen column, one multi-row container is added with a null
                // column, but only if no column is multi-row. Each frozen column is then added as
                // a vertical column.
                foreach (var frozenColumn in columns.Where(c => c.IsFrozenColumn))
                {
                    if (!hasMultiRowColumn)
                    {
                        AddMultiRowGridColumn(col, null);
                        hasMultiRowColumn = true;
                    }
                    AddVerticalGridColumn(col, frozenColumn, hideAggregateFunction,
                                          frozenColumn.Aggregate, frozenColumn.IsFrozenColumn,
                                          frozenColumn.Modifier);
                }
            }

            foreach (var column in columns.Where(c => !c.IsFrozenColumn))
            {
                if (column.IsMultiRowColumn)
                {
                    // When nothing is frozen, the second test is always true, so every multi-row
                    // column gets its own AddMultiRowGridColumn call. When frozen columns exist,
                    // the loop above has already set hasMultiRowColumn, so non-frozen multi-row
                    // columns add nothing. Either way they skip AddColumnNoMultiRow.
                    if (!hasMultiRowColumn || !hasFrozenMultiRowColumn)
                    {
                        AddMultiRowGridColumn(col, column);
                        hasMultiRowColumn = true;
                    }
                    continue;
                }
                AddColumnNoMultiRow(column);
            }

            if (!TaskConfigurationView.ServerGrouping)
            {
                // When grouping happens on the client, the matching groupings are added in Order
                // sequence with no aggregate, no freezing and no modifier, and with true as the
                // seventh AddGridColumn argument.
                foreach (var column in TaskConfigurationView.Groupings.Where(IsEntityViewColumnForXGroupParameter)
                                                            .OrderBy(x => x.Order))
                {
                    var columnTitle = entityListItems.GetColumnTitleAndTagForPath(column.PropertyPath,
                                                                                  column.Caption);
                    AddGridColumn(col, column, hideAggregateFunction, AggregateFunction.None, false,
                                  ViewColumnModifier.None, true, columnTitle);
                }
            }
        }

        /// <summary>
        /// The factory is checked for null before BindColumns receives it.
        /// </summary>
        public override void BindColumnsDynamic(GridColumnFactory<dynamic> col)
        {
            if (col == null)
            {
                throw new ArgumentNullException(nameof(col));
            }
            BindColumns(col);
        }

        /// <summary>
        /// This path differs from BindColumnsDynamic only by passing true for
        /// hideAggregateFunction.
        /// </summary>
        public override void BindHiddenAggregateColumnsDynamic(GridColumnFactory<dynamic> col)
        {
            if (col == null)
            {
                throw new ArgumentNullException(nameof(col));
            }
            BindColumns(col, true);
        }

        public override void ConfigureEditCommandDynamic(GridColumnFactory<dynamic> columnFactory)
        {
            // An edit column is added only in plain Grid mode and only when an edit task is found.
            // The null check on the factory runs only after those conditions hold, so other modes
            // accept a null factory without throwing.
            if (_showMode == GridShowMode.Grid)
            {
                var typeName = EntityType.FullName;
                // The edit task is looked up for TEntity first and, if there is none, for the
                // runtime EntityType.
                var editLink =
                   ControllerTools.GetContextEditTask(typeof (TEntity).FullName,
                                                      GetBaseConstraint(typeof (TEntity).FullName)) ??
                   ControllerTools.GetContextEditTask(typeName, GetBaseConstraint(typeName));
                if (editLink != null)
                {
                    if (columnFactory == null)
                    {
                        throw new ArgumentNullException(nameof(columnFactory));
                    }
                    string link;
                    string propName;

                    if (IsXEyeMode)
                    {
                        (link, propName) = GetIndirectEntityLinkPartsForCommands();
                    }
                    else
                    {
                        // propName names the row's id field, built from the type name. For
                        // example, "A.B.Order" becomes "A_B_Order_Id".
                        link = UrlHelper.Value.RouteUrl(editLink);
                        propName = typeName.Replace('.', '_') + "_Id";
                    }

                    // The field is looked up by name on the first row rendered and then reused for
                    // every later row, so all rows are assumed to share one runtime type.
                    FieldInfo propField = null;
                    // Server-rendered rows use this Template, while client-bound rows use the
                    // ClientTemplate below. The client version passes propName as an expression
                    // that is evaluated per row inside utils.history.setUrlParams. The doubled
                    // braces in the interpolated string produce literal braces in the output.
                    columnFactory.Template(template =>
                                           {
                                               var rowType = (Type)template.GetType();
                                               // A new dictionary is built for every row because
                                               // Add throws on a duplicate "id" key if one
                                               // dictionary were reused across rows.
                                               var routedProps = new RouteValueDictionary(editLink);
                                               if (propField == null)
                                               {
                                                   propField = rowType.GetFieldOrRaise(propName);
                                               }
                                               // The id is read through reflection from the row
                                               // object, because the rows are dynamic and have no
                                               // static member to read.
                                               object id = propField.GetValue(template);
                                               routedProps.Add("id", id);
                                               return
                                                  "<span class='card-link glyphicon glyphicon-pencil grid-edit-link' data-card-link='" +
                                                  UrlHelper.Value.RouteUrl(routedProps) + "' title='" + SR.Edit +
                                                  "'></span>";
                                           })
                                 .Title(string.Empty)
                                 .Width(36)
                                 .Locked(HasFrozenColumns())
                                 .Lockable(false)
                                 .HtmlAttributes(new { data_edit_column = true })
                                 .ClientTemplate(
                                      $@"<span class='card-link glyphicon glyphicon-pencil grid-edit-link'
                                         data-card-link='#= utils.history.setUrlParams('{link}', {{id:{propName}}}, null, {{idAsRoutePart:true}}) #'
                                         title='{SR.Edit}'></span>");
                }
            }
        }
        #endregion
    }
}

/*
 * Builds the Kendo grid command columns for a read-only entity model: a details-link column, a
 * delete column and a toolbar, each shaped by the current `_showMode`. Link addresses come from
 * `ControllerTools` lookups. Each lookup tries `TEntity` first and then falls back to the runtime
 * `EntityType`, with `GetBaseConstraint` applied to each. Each column gets a server-side
 * `Template` and a Kendo `ClientTemplate`, so rows render with the same markup whether they are
 * built on the server or bound in the browser. The server templates read the row id through
 * reflection on the dynamic row. They cache the `FieldInfo` on the first row and reuse it for
 * every later row.
 */
using System;
using System.Reflection;
using System.Web.Mvc;
using System.Web.Routing;

using Kendo.Mvc.UI.Fluent;
using MiroLin.BL;
using MiroLin.Tech.BL.XEye;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Models.FilterGridModel;

namespace ALRIMEX.Web.Main.Models.ReadOnlyModel
{
    public partial class BaseReadOnlyModel<TEntity, TId> : BaseGridModel, IPredefinedSettings, IGridInitializer, IColumnsConfig
        where TEntity : IEntity<TId>
        where TId : IEquatable<TId>
    {
        /// <exception cref="ArgumentNullException"></exception>
        public override void ConfigureViewCommandDynamic(GridColumnFactory<dynamic> columnFactory)
        {
            ///<summary>
            /// Registers view (specification) column in grid
            /// <br/><br/>Here's further logic: <see cref="MiroLin.Web.Controllers.Tools.ControllerTools.GetContextDetailTask"/> 
            /// </summary>
            switch (_showMode)
            {
                // Both the plain grid and the card property grid get the details column; any other
                // mode adds nothing.
                case GridShowMode.Grid:
                case GridShowMode.CardPropertyGrid:
                {
                    // `EntityType` can differ from `TEntity`, so both names are tried when looking
                    // up the detail task.
                    var entityName = 
                        EntityType.FullName;
                    // The lookup by the generic `TEntity` name wins; the runtime entity name is
                    // used only when it returns null.
                    RouteValueDictionary viewLink =
                        ControllerTools.
                            GetContextDetailTask(
                                typeof(TEntity).FullName,
                                GetBaseConstraint(typeof(TEntity).FullName)) 
                        ?? 
                        ControllerTools.
                            GetContextDetailTask(
                                entityName,
                                GetBaseConstraint(entityName));

                    // With no detail task, no column is added, and a null `columnFactory` then
                    // goes unnoticed.
                    if (viewLink != null)
                    {
                        if (columnFactory == null)
                        {
                            throw new ArgumentNullException(nameof(columnFactory));
                        }

                        // The row field holding the id is named after the entity, e.g. `A.B.Order`
                        // gives `A_B_Order_Id`.
                        var propName = entityName.Replace('.', '_') + "_Id";
                        string viewLinkBase;
                        // XEye mode swaps both the client link base and the id field for the
                        // ticket ones. The lambda below captures `propName` after this assignment,
                        // so the server template reads the same field.
                        if (IsXEyeMode)
                        {
                            (viewLinkBase, propName) = GetIndirectEntityLinkPartsForCommands();
                        }
                        else
                        {
                            // In normal mode the base URL is built from the route values without
                            // an id, and the client template appends the id per row.
                            viewLinkBase = UrlHelper.Value.RouteUrl(viewLink);
                        }
                        // Captured by the template lambda and filled on the first row, which
                        // assumes every row has the same runtime type.
                        FieldInfo propField = null;
                        // The column is 36 pixels wide, has no title, is not lockable and is
                        // excluded from export. It is locked only when the grid has frozen
                        // columns, so it stays beside them.
                        columnFactory.
                            Template(template =>
                            {
                                // The cast to `object` binds `GetType` statically instead of
                                // through dynamic dispatch on the row.
                                var templateType = ((object) template).GetType();
                                // Copying per row keeps the shared `viewLink` unchanged. Without
                                // the copy, the second row's `Add("id")` would throw on the
                                // duplicate key.
                                var viewLinkLocal = new RouteValueDictionary(viewLink);
                                if (propField is null)
                                {
                                    propField = templateType.GetFieldOrRaise(propName);
                                }
                                // The id value goes into the route values, so `RouteUrl` yields a
                                // per-row address for the `data-card-link` attribute.
                                var value = propField.GetValue(template);
                                viewLinkLocal.Add("id", value);
                                return "<span class='card-link glyphicon glyphicon-zoom-in grid-details-link'"
                                       + " data-card-link='" + UrlHelper.Value.RouteUrl(viewLinkLocal) + "'"
                                       + " title='" + SR.Details + "'></span>";
                            })
                            .Title(string.Empty)
                            .Width(36)
                            .Locked(HasFrozenColumns())
                            .Lockable(false)
                            .HtmlAttributes(new
                                            {
                                                noexport = true
                                            })
                            .ClientTemplate("<span class='card-link glyphicon glyphicon-zoom-in grid-details-link'"
                                            + $" data-card-link='#= utils.history.setUrlParams('{viewLinkBase}', {{id:{propName}}}, null, {{idAsRoutePart:true}}) #'"
                                            + $" title='{SR.Details}'></span>");
                    }
                    // Exits the shared block for both grid modes.
                    break;
                }
            }
        }

        /// <summary>
        /// Получить компоненты ссылки на задачу просмотра случайной сущности с помощью косвенного внутреннего веб-сервиса.
        /// </summary>
        /// <returns>
        /// Кортеж вида (адрес_ссылки_без_параметров, имя_поля_идентификатора_сущности)
        /// </returns>
        /// <remarks>
        /// Для использования в случае, когда целевая задача не имеет формы, в которую можно свободно передать идентификатор сущности.
        /// </remarks>
        private (string urlBase, string entityIdFieldName) GetIndirectEntityLinkPartsForCommands()
        {
            // Builds the link to the `XEyeTicket` detail task, used when the target task cannot
            // take an entity id directly.
            string urlBase;
            // The property path points at the ticket's `Id`, the value each row must supply.
            var entityPropertyPath = PropertyPathInfo.New<XEyeTicket>(x => x.Id);
            // With no aggregation, the generated alias is the plain column alias for `Id`.
            const AggregateFunction formAggFuncGrouping = AggregateFunction.None;
            // The link is built with `/` as its prefix and the ticket's own base constraint.
            urlBase = ControllerTools.GetDetailTaskLink(typeof(XEyeTicket).FullName, "/", GetBaseConstraint(typeof(XEyeTicket).FullName));
            // The alias becomes the row field name that the client template reads the id from.
            var entityIdColAlias = EntityExtenderHelperEx.GenerateColumnAlias(entityPropertyPath, formAggFuncGrouping);
            return (urlBase, entityIdColAlias);
        }

        /// <exception cref="ArgumentNullException"></exception>
        public override void ConfigureDeleteCommandDynamic(GridColumnFactory<dynamic> columnFactory)
        {
            ///<summary>
            /// Registers delete command column in grid
            /// <br/><br/>Here's further logic: <see cref="MiroLin.Web.Controllers.Tools.ControllerTools.GetDeleteTaskLink"/> 
            /// </summary>
            if (columnFactory == null)
            {
                // Unlike the view column, the null check here runs before any lookup and in every
                // show mode.
                throw new ArgumentNullException(nameof(columnFactory));
            }

            string entityName = EntityType.FullName;
            // Same naming rule as the details column, e.g. `A.B.Order` becomes `A_B_Order_Id`.
            string propName = entityName.Replace('.', '_') + "_Id";
            FieldInfo propField = null;
            // The lookup by `TEntity` comes first; the runtime entity name is tried only when the
            // result is null or whitespace.
            string deleteLink =
                ControllerTools
                    .GetDeleteTaskLink(typeof(TEntity).FullName, MModelContext.UrlPrefix, GetBaseConstraint(typeof(TEntity).FullName));
            if (string.IsNullOrWhiteSpace(deleteLink))
            {
                deleteLink =
                    ControllerTools
                        .GetDeleteTaskLink(entityName, MModelContext.UrlPrefix, GetBaseConstraint(entityName));
            }

            // Trimming the trailing slash lets `?ids=` follow directly, e.g. `/x/Delete/` becomes
            // `/x/Delete?ids=5`.
            if (!string.IsNullOrEmpty(deleteLink) && deleteLink.EndsWith("/", StringComparison.InvariantCulture))
            {
                deleteLink = deleteLink.Substring(0, deleteLink.Length - 1);
            }

            switch (_showMode)
            {
                // In the plain grid the column always carries the save-filter-row button in its
                // header. It does so even with no delete link, when the cells stay empty.
                case GridShowMode.Grid:
                    if (!string.IsNullOrEmpty(deleteLink))
                    {
                        columnFactory
                            .Template(template =>
                            {
                                // The server template writes the id straight into the markup,
                                // while the client template writes a `#= ... #` expression that
                                // Kendo fills per row.
                                object retVal = null;

                                var templateType = ((object) template).GetType();
                                if (propField is null)
                                {
                                    // The field is looked up once, on the first row, and reused
                                    // for the rows after it.
                                    propField = templateType.GetField(propName);
                                }

                                // The id is joined into the format string before `string.Format`
                                // fills `{0}` with the link and `{1}` with the label.
                                retVal = string.Format(
                                    "<span class='glyphicon glyphicon-remove' href='{0}?ids=" + propField.GetValue(template) + "' title='{1}'></span> ",
                                    deleteLink,
                                    SR.Delete);
                                return retVal;
                            })
                            .HtmlAttributes(new { noexport = true })
                            .Title("")
                            .HeaderTemplate("<span class='btn-save-filterrow glyphicon glyphicon-floppy-save' title='" + SR.SaveFilteringRow + "' onclick='braderex.moduleData[\"braderex.gridOptions\"].instance.saveFilterRowHandler()'></span>")
                            .Width(36)
                            .ClientTemplate("<span class='glyphicon glyphicon-remove grid-delete-link' href='" + deleteLink + "?ids=#= " + propName + " #' title='" + SR.Delete + "'></span> ");
                    }
                    else
                    {
                        // This branch keeps the header button and the column width so the layout
                        // matches the branch with a delete link.
                        columnFactory
                            .Template(_ => string.Empty)
                            .Title("")
                            .HtmlAttributes(new { noexport = true })
                            .HeaderTemplate("<span class='btn-save-filterrow glyphicon glyphicon-floppy-save' title='" + SR.SaveFilteringRow + "' onclick='braderex.moduleData[\"braderex.gridOptions\"].instance.saveFilterRowHandler()'></span>")
                            .Width(36)
                            .ClientTemplate(string.Empty);
                    }
                    break;
                // Detail grids use a separate detail delete task, looked up only by the runtime
                // entity name and with no constraint. This replaces the link trimmed above.
                case GridShowMode.DetailGrid:
                    deleteLink = ControllerTools.GetDeleteDetailTaskLink(entityName, MModelContext.UrlPrefix, null);
                    if (!deleteLink.IsNullOrEmpty())
                    {
                        // The id goes into `data-id` instead of the query string; the same markup
                        // serves as both server and client template.
                        string clientTemplate =
                            "<span class='glyphicon glyphicon-remove grid-delete-detail-link' href='" + deleteLink + "'"
                            + " data-id='#= " + propName + " #' title='" + SR.Delete + "'></span>";
                        // The column is added only when a detail delete link exists.
                        columnFactory
                            .Template(_ => clientTemplate)
                            .HtmlAttributes(new
                                            {
                                                noexport = true
                                            })
                            .ClientTemplate(clientTemplate)
                            .Title("")
                            .Width(36);
                    }
                    break;

                // The card property grid always gets the column. Its markup holds no URL, so the
                // `deleteLink` found above is not used in this mode.
                case GridShowMode.CardPropertyGrid:
                    columnFactory
                        .Template(_ => "<span class='glyphicon glyphicon-remove k-msl-delete'"
                                       + " data-id='#= " + propName + " #' title='" + SR.Delete + "'></span>")
                        .Title("")
                        .HtmlAttributes(new { noexport = true })
                        .Width(36)
                        .ClientTemplate(
                            "<span class='glyphicon glyphicon-remove k-msl-delete'"
                            + " data-id='#= " + propName + " #' title='" + SR.Delete + "'></span>");
                    // Other show modes add no delete column.
                    break;
            }
        }


        /// <exception cref="ArgumentNullException"></exception>
        public override void ConfigureToolbarDynamic(GridToolBarCommandFactory<dynamic> gridToolBarCommandFactory)
        {
            ///<summary>
            /// Registers toolbar in grid
            /// </summary>
            if (_showMode == GridShowMode.Grid)
            {
                // The null check applies only in plain grid mode; other modes ignore the factory
                // entirely, even when it is null.
                if (gridToolBarCommandFactory == null)
                {
                    throw new ArgumentNullException(nameof(gridToolBarCommandFactory));
                }

                // The template is a plain string, so the action addresses and the view id are
                // written into it here.
                gridToolBarCommandFactory.Template(@"<a class='grid-toolbar-link ui-icon ui-icon-arrow-1-s' href='#'></a>
<div class='grid-toolbar'>
<a class='k-button' href='" + UrlHelper.Value.Action("Create") + @"'>Create New</a>
<a id = 'batchDeleteButton' class='k-button' href='" + UrlHelper.Value.Action("BatchDelete") + @"'>Delete Checked</a>
<a id = 'auditButton' class='k-button' href='#' onclick=""braderex.moduleData['braderex.gridOptions'].instance.openCheckedRowsAudit('" + UrlHelper.Value.Action("Audit") + "','" + GetViewSettingsId().ToStringInvariant() + @"')"">Audit Checked</a>
</div>");
            }
        }
    } // BaseReadOnlyModel
}

/*
 * Configures a read-only grid over CashRcnProcess2Job records whose columns, sorting and detail
 * members all come from the related Job. When a cell is rendered, GetPopupIconsForCell checks
 * whether the property is a JobState or JobRunState declared on HeavyJob. If it is, one of two
 * private helpers builds a popup URL and the method wraps the cell value with it. Both helpers
 * build the same filter expression from the model's entity type and append the model's type tag,
 * so each link carries an expression that names the entity's field rather than a fixed id.
 */
using System;
using System.Collections.Generic;

using MiroLin.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.Web.Controllers;

namespace BRADEREX.Cash.Web.Models
{
    public class CashRcnProcess2JobIndexModel : BaseReadOnlyModel<CashRcnProcess2Job, long>
    {
        public CashRcnProcess2JobIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // Every column reads through entity.Job, so a record's row shows the state, schedule,
            // last run and result of its job rather than fields of its own.
            parametersView.AddColumn<CashRcnProcess2Job, long>(entity => entity.Job.State);
            parametersView.AddColumn<CashRcnProcess2Job, long>(entity => entity.Job.CronSchedule);
            parametersView.AddColumn<CashRcnProcess2Job, long>(entity => entity.Job.LastRunDateTime);
            parametersView.AddColumn<CashRcnProcess2Job, long>(entity => entity.Job.LastRunState);
            parametersView.AddColumn<CashRcnProcess2Job, long>(entity => entity.Job.LastRunDuration);
            parametersView.AddColumn<CashRcnProcess2Job, long>(entity => entity.Job.CreateDateTime);
            parametersView.AddColumn<CashRcnProcess2Job, long>(entity => entity.Job.Result);

            // Sort keys are added in this order: last run time descending, then creation time
            // descending as the second key.
            parametersView.AddSorting<CashRcnProcess2Job, long>(entity => entity.Job.LastRunDateTime, OrderDirection.Desc);
            parametersView.AddSorting<CashRcnProcess2Job, long>(entity => entity.Job.CreateDateTime, OrderDirection.Desc);

            // Both detail members ignore the master argument and link HeavyJobLog and
            // OperationRegistry rows to their master through their Job property.
            parametersView.AddDetailMember<HeavyJob, long, HeavyJobLog, long>((_, detailEntity) => detailEntity.Job, 1);
            parametersView.AddDetailMember<HeavyJob, long, OperationRegistry, long>((_, detailEntity) => detailEntity.Job, 1);
        }

        protected override string GetPopupIconsForCell(PropertyPathInfo propertyPathInfo, string valueTemplate)
        {
            if (propertyPathInfo is null)
            {
                throw new ArgumentNullException(nameof(propertyPathInfo));
            }

            string link = null;
            string css = null;
            // A popup is offered only when both the property type and the entity declaring it
            // match, so a JobState property on any entity other than HeavyJob gets none and the
            // method returns null.
            if (propertyPathInfo.PropertyType == typeof(JobState) && propertyPathInfo.PropertyEntityType == typeof(HeavyJob))
            {
                link = GetLinkToDetailedLogsView();
                css = "cell-heavyjoblog-popup";
            }
            else if (propertyPathInfo.PropertyType == typeof(JobRunState) && propertyPathInfo.PropertyEntityType == typeof(HeavyJob))
            {
                link = GetLinkToDetailedAccountsView();
                css = "cell-jobrunstate-popup";
            }

            if (!string.IsNullOrEmpty(link))
            {
                // valueTemplate fills {0} twice, once in data-val and once as the visible text
                // after the icon; css is appended to the cell-with-popup class, and link goes into
                // data-popup-link.
                return string.Format(Cult.Inv(),
                    "<span class=\"cell-with-popup {1}\" data-popup-link=\"{2}\" data-val=\"{0}\"><span class=\"glyphicon glyphicon-new-window\"></span></span> {0}",
                    valueTemplate, css, link);
            }
            return null;
        }

        private string GetLinkToDetailedLogsView()
        {
            string tag = GetModelEntityTypeTag();

            string filterOperator = FilterOperator.In.ToStringEnum();

            var propertyPathFilter = new PropertyPathInfo(EntityType);
            // The expression holds the entity's field name rather than a value: for a field name
            // Id it reads #=Id#.
            string filterExpression = String.Format("#={0}#", propertyPathFilter.PropertyPath_AsFieldName);

            // The id1 to id3 values describe the HeavyJobLog.Job.Id path: the root type's
            // assembly-qualified name, the path from the root, and the property name.
            var propertyPathLog = PropertyPathInfo.New((HeavyJobLog prop) => prop.Job.Id);
            var lnk = new
            {
                id1 = propertyPathLog.RootEntityType.AssemblyQualifiedName,
                id2 = propertyPathLog.PropertyPathFromRoot,
                id3 = propertyPathLog.PropertyName,
                filterOperator = filterOperator,
                filterExpression = filterExpression,
                filterid = "0",
                viewId = "2",
                tag = tag,
            };

            var action = new
            {
                area = "administration",
                controllerName = "heavyjoblog",
                actionName = "LoadScrollableAllDataGrid",
            };
            // The anonymous lnk object becomes the query string, giving
            // /administration/heavyjoblog/LoadScrollableAllDataGrid? followed by the In operator,
            // the filter expression, filter id 0, view id 2 and the tag.
            string url = $"/{action.area}/{action.controllerName}/{action.actionName}?{ControllerTools.RouteValuesToQueryString(lnk)}";

            return url;
        }

        private string GetLinkToDetailedAccountsView()
        {
            string tag = GetModelEntityTypeTag();

            var propertyPathFilter = new PropertyPathInfo(EntityType);
            string filterExpression = $"#={propertyPathFilter.PropertyPath_AsFieldName}#";

            // Unlike the logs link, this route comes from the AccountsOfRcnJobGrid action of
            // ManualRcnBnkFlowResultController, and the filter expression is sent as jobId with
            // view id 1.
            return ControllerTools.GetControllerActionLink<ManualRcnBnkFlowResultController>(c => c.AccountsOfRcnJobGrid(0, null, null, null), new Dictionary<string, string>
            {
                { "jobId", filterExpression },
                { "filterId", "0" },
                { "viewId", "1" },
                { "tag", tag }
            });
        }
    }
}

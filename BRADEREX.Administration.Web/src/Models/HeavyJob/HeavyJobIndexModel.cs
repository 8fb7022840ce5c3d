/*
 * Configures the read-only grid for heavy batch jobs: its plain and calculated columns, its
 * default sorting, the detail entities that point back to a job, and popup icons on job-state
 * cells. FillPredefinedSettingsView reads its calculated columns from CalcFieldsConfig, cast to
 * HeavyJobFieldConfig, which is the type GetCalcFieldsConfigFactory requests. GetPopupIconsForCell
 * picks one of two private link builders from the cell's property type and wraps the cell value in
 * a span carrying that link, so the page can open a filtered detail grid.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.Administration.Web.Controllers;
using MiroLin.BL;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BatchTasks = MiroLin.Tech.BL.BatchTasks;

namespace BRADEREX.Administration.Web.Models.HeavyJob
{
    using OperationRegistry = global::MiroLin.Tech.BL.RecEngine.OperationRegistry;
    /// <inheritdoc />
    public class HeavyJobIndexModel : BaseReadOnlyModel<BatchTasks.HeavyJob, long>
    {
        /// <inheritdoc />
        public HeavyJobIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <inheritdoc />
        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            // HeavyJobFieldConfig is the type whose members (JobName, TimeZone, JobEntity,
            // TriggerState) are added as calculated columns in FillPredefinedSettingsView.
            return GetCalcFieldsConfig<HeavyJobFieldConfig, object>();
        }

        /// <inheritdoc />
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            // The as cast yields null instead of throwing when CalcFieldsConfig is of another
            // type, and that null is then passed to every AddCalcColumn call below.
            var calcFieldsConfig = CalcFieldsConfig as HeavyJobFieldConfig;

            parametersView.AddCalcColumn(calcFieldsConfig, config => config.JobName);

            parametersView.AddColumn<BatchTasks.HeavyJob, long>((BatchTasks.HeavyJob entity) => entity.State);
            parametersView.AddColumn<BatchTasks.HeavyJob, long>((BatchTasks.HeavyJob entity) => entity.CronSchedule);

            parametersView.AddCalcColumn(calcFieldsConfig, config => config.TimeZone);

            parametersView.AddColumn<BatchTasks.HeavyJob, long>((BatchTasks.HeavyJob entity) => entity.LastRunDateTime);
            parametersView.AddColumn<BatchTasks.HeavyJob, long>((BatchTasks.HeavyJob entity) => entity.LastRunState);
            parametersView.AddColumn<BatchTasks.HeavyJob, long>((BatchTasks.HeavyJob entity) => entity.LastRunDuration);

            parametersView.AddColumn<BatchTasks.HeavyJob, long>((BatchTasks.HeavyJob entity) => entity.CreateDateTime);
            parametersView.AddColumn<BatchTasks.HeavyJob, long>((BatchTasks.HeavyJob entity) => entity.IsPredefined);

            parametersView.AddCalcColumn(calcFieldsConfig, config => config.JobEntity);
            parametersView.AddCalcColumn(calcFieldsConfig, config => config.TriggerState);

            // Both sortings are descending, so jobs with the most recent last run and creation
            // times come first.
            parametersView.AddSorting<BatchTasks.HeavyJob, long>((BatchTasks.HeavyJob entity) => entity.LastRunDateTime, OrderDirection.Desc);
            parametersView.AddSorting<BatchTasks.HeavyJob, long>((BatchTasks.HeavyJob entity) => entity.CreateDateTime, OrderDirection.Desc);

            // The master-entity parameter is a discard because only the detail side's Job property
            // is needed to link OperationRegistry and HeavyJobLog rows to a job.
            parametersView.AddDetailMember<BatchTasks.HeavyJob, long, OperationRegistry, long>((BatchTasks.HeavyJob _, OperationRegistry detailEntity) => detailEntity.Job);
            parametersView.AddDetailMember<BatchTasks.HeavyJob, long, BatchTasks.HeavyJobLog, long>((BatchTasks.HeavyJob _, BatchTasks.HeavyJobLog heavyJobLog) => heavyJobLog.Job);
        }

        /// <inheritdoc />
        protected override string GetPopupIconsForCell(PropertyPathInfo propertyPathInfo, string valueTemplate)
        {
            if (propertyPathInfo is null)
                throw new ArgumentNullException("propertyPathInfo");

            string detailedViewLink = null;
            string cellWithPopupClass = null;
            // Both branches also require the property to belong to HeavyJob, so JobState or
            // JobRunState values on other entities get no popup.
            if (propertyPathInfo.PropertyType == typeof(BatchTasks.JobState)
                && propertyPathInfo.PropertyEntityType == typeof(BatchTasks.HeavyJob))
            {
                detailedViewLink = GetLinkToDetailedLogsView();
                cellWithPopupClass = "cell-heavyjoblog-popup";
            }
            else if (propertyPathInfo.PropertyType == typeof(BatchTasks.JobRunState)
                && propertyPathInfo.PropertyEntityType == typeof(BatchTasks.HeavyJob))
            {
                detailedViewLink = GetLinkToDetailedAccountsView();
                cellWithPopupClass = "cell-jobrunstate-popup";
            }
            // Any other property leaves the link null and returns null. In the format, {0} is the
            // value template, used both as data-val and as the visible text after the icon, {1} is
            // the extra CSS class and {2} the popup link.
            if (!string.IsNullOrEmpty(detailedViewLink))
                return string.Format(Cult.Inv(), @"<span class=""cell-with-popup {1}"" data-popup-link=""{2}"" data-val=""{0}""><span class=""glyphicon glyphicon-new-window""></span></span> {0}",
                    valueTemplate, cellWithPopupClass, detailedViewLink);

            return null;
        }

        private string GetLinkToDetailedLogsView()
        {
            string entityTypeTag = GetModelEntityTypeTag();
            string filterOperatorValue = FilterOperator.Equal.ToStringEnum();
            var propertyPathInfo = new PropertyPathInfo(EntityType);
            // The entity's field name is wrapped in #= and #, so the link carries this template
            // expression rather than a concrete job id.
            string filterValue = string.Concat("#=", propertyPathInfo.PropertyPath_AsFieldName, "#");

            // The filter targets HeavyJobLog.Job.Id with the Equal operator, restricting the log
            // grid to entries whose job matches the filter value.
            var propertyPathInfoOfDetailEntity = PropertyPathInfo.New<BatchTasks.HeavyJobLog>(prop => prop.Job.Id);
            string filterRootEntity = propertyPathInfoOfDetailEntity.RootEntityType.AssemblyQualifiedName;
            string filterPropertyPath = propertyPathInfoOfDetailEntity.PropertyPathFromRoot;
            // The lambda only identifies the LoadScrollableAllDataGrid action. Its null arguments
            // just satisfy the method signature.
            return ControllerTools.GetControllerActionLink<HeavyJobLogController>(
                controller => controller.LoadScrollableAllDataGrid(null, null, null, null, null, null, null, null, null, null),
                new Dictionary<string, string>
                {
                    ["filterRootEntity"] = filterRootEntity,
                    ["filterPropertyPath"] = filterPropertyPath,
                    ["filterAddValue"] = propertyPathInfoOfDetailEntity.PropertyName,
                    ["filterOperator"] = filterOperatorValue,
                    ["filterValue"] = filterValue,
                    ["tag"] = entityTypeTag,
                    ["viewId"] = "2"
                });
        }

        /// <summary>
        /// Unlike the logs link, this URL is assembled by hand. It passes filterOperator as the
        /// literal "0" rather than an enum string, and uses viewId 4.
        /// </summary>
        private string GetLinkToDetailedAccountsView()
        {
            var propertyPathInfo = new PropertyPathInfo(EntityType);
            string filterValue = "#=" + propertyPathInfo.PropertyPath_AsFieldName + "#";
            // Despite its name, this dictionary holds only the area, controller and action names
            // that make up the URL path.
            var propertyPathInfoOfDetailEntity = new Dictionary<string, string>
            {
                { "area", "recon" },
                { "controllerName", "RcnBnkGlResult" },
                { "actionName", "AccountsOfRcnJobGrid" }
            };

            var valuesForQueryString = new
            {
                filterValue,
                filterOperator = "0",
                viewId = 4,
                tag = GetModelEntityTypeTag()
            };

            // The result is /recon/RcnBnkGlResult/AccountsOfRcnJobGrid? followed by the anonymous
            // object's values turned into a query string.
            return "/" + propertyPathInfoOfDetailEntity["area"] + "/"
                + propertyPathInfoOfDetailEntity["controllerName"] + "/"
                + propertyPathInfoOfDetailEntity["actionName"] + "?"
                + ControllerTools.RouteValuesToQueryString(valuesForQueryString);
        }
    }
}

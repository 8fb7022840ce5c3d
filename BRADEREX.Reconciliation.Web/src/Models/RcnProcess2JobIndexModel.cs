/*
 * Configures the read-only grid that lists jobs linked to reconciliation processes, and adds popup
 * links to two of its cells. FillPredefinedSettingsView picks the job columns, a two-key
 * descending sort and two detail members reached through the job. GetPopupIconsForCell wraps the
 * value of the job state cell or the last run state cell in markup that carries a link built by
 * one of the two private helpers. Both helpers read the model's entity type tag and put a
 * field-name placeholder where a job id would go, so each returns the same link for every row.
 */
using System;
using System.Linq.Expressions;

using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.BL;

using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.Tech.BL.BatchTasks;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Tools;
using MiroLin.Tech.BL.RecEngine;
using System.Collections.Generic;
using BRADEREX.Reconciliation.Web.Controllers;
using BRADEREX.Administration.Web.Controllers;

namespace BRADEREX.Reconciliation.Web.Models
{
    public class RcnProcess2JobIndexModel : BaseReadOnlyModel<RcnProcess2Job, long>
    {
        public RcnProcess2JobIndexModel(string entityPathSuffix, System.Collections.Generic.IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            // Every column reads through the Job navigation of the link entity, so the grid shows
            // job data and no field stored on RcnProcess2Job itself.
            parametersView.AddColumn<RcnProcess2Job, long>((Expression<Func<RcnProcess2Job, object>>)(entity => entity.Job.State));
            parametersView.AddColumn<RcnProcess2Job, long>((Expression<Func<RcnProcess2Job, object>>)(entity => entity.Job.CronSchedule));
            parametersView.AddColumn<RcnProcess2Job, long>((Expression<Func<RcnProcess2Job, object>>)(entity => entity.Job.LastRunDateTime));
            parametersView.AddColumn<RcnProcess2Job, long>((Expression<Func<RcnProcess2Job, object>>)(entity => entity.Job.LastRunState));
            parametersView.AddColumn<RcnProcess2Job, long>((Expression<Func<RcnProcess2Job, object>>)(entity => entity.Job.LastRunDuration));
            parametersView.AddColumn<RcnProcess2Job, long>((Expression<Func<RcnProcess2Job, object>>)(entity => entity.Job.CreateDateTime));
            parametersView.AddColumn<RcnProcess2Job, long>((Expression<Func<RcnProcess2Job, object>>)(entity => entity.Job.Result));

            // Sort keys are registered in this order: last run time descending, then creation time
            // descending.
            parametersView.AddSorting<RcnProcess2Job, long>((Expression<Func<RcnProcess2Job, object>>)(entity => entity.Job.LastRunDateTime), OrderDirection.Desc);
            parametersView.AddSorting<RcnProcess2Job, long>((Expression<Func<RcnProcess2Job, object>>)(entity => entity.Job.CreateDateTime), OrderDirection.Desc);

            // Registers log entries and operation registry rows as details of a HeavyJob, each
            // joined back through its own Job property; the last argument differs, 1 here and 0
            // below.
            parametersView.AddDetailMember<HeavyJob, long, HeavyJobLog, long>((Expression<Func<HeavyJob, HeavyJobLog, object>>)((_, detailEntity) => detailEntity.Job), 1);
            parametersView.AddDetailMember<HeavyJob, long, OperationRegistry, long>((Expression<Func<HeavyJob, OperationRegistry, object>>)((_, detailEntity) => detailEntity.Job), 0);
        }
       
        protected override string GetPopupIconsForCell(PropertyPathInfo propertyPathInfo, string valueTemplate)
        {
            if (propertyPathInfo is null)
                throw new ArgumentNullException("propertyPathInfo");

            // Both stay null unless one of the two branches below matches, so the method returns
            // null for every other column.
            string uriLink = null;
            string popupCssClass = null;
            // for column: Job.State
            if (propertyPathInfo.PropertyType == typeof(JobState) && propertyPathInfo.PropertyEntityType == typeof(HeavyJob))
            {
                // Matching the owning entity type as well as the property type keeps a JobState
                // property on any other entity from getting this popup.
                uriLink = GetLinkToDetailedLogsView();
                popupCssClass = "cell-heavyjoblog-popup";
            }
            // for column: Job.LastRunState
            else if (propertyPathInfo.PropertyType == typeof(JobRunState) && propertyPathInfo.PropertyEntityType == typeof(HeavyJob))
            {
                // Last run state cells link to the accounts view, while state cells link to the
                // log view.
                uriLink = GetLinkToDetailedAccountsView();
                popupCssClass = "cell-jobrunstate-popup";
            }

            // A helper that returns null or an empty string also leads to null, so the cell gets
            // no popup instead of a link with no target.
            if (!string.IsNullOrEmpty(uriLink))
            {
                // Placeholders map as {0} the cell value, {1} the extra CSS class and {2} the
                // link; the value appears twice, once in data-val and once as text after the icon,
                // and is inserted exactly as passed in.
                return string.Format(Cult.Inv(),
                        "<span class=\"cell-with-popup {1}\" data-popup-link=\"{2}\" data-val=\"{0}\"><span class=\"glyphicon glyphicon-new-window\"></span></span> {0}",
                        valueTemplate,
                        popupCssClass,
                        uriLink);
            }
            return null;
        }

        /// <summary>
        /// Builds a link to the scrollable grid action of HeavyJobLogController, with query keys
        /// that describe a filter of HeavyJobLog.Job.Id equal to filterValue.
        /// </summary>
        private string GetLinkToDetailedLogsView()
        {
            var tag = GetModelEntityTypeTag();

            // filter
            var filterOperator = FilterOperator.Equal.ToStringEnum();
            var propertyPathInfo = new PropertyPathInfo(EntityType);
            // The value is the field name of the model's entity type wrapped in "#=" and "#", not
            // an actual id, so nothing in this method depends on the row being rendered.
            var filterValue = "#=" + propertyPathInfo.PropertyPath_AsFieldName + "#";

            // The filter target is the path Job.Id on HeavyJobLog; its root type goes out as an
            // assembly-qualified name, and its path from the root and its property name go into
            // separate query keys.
            var propertyHeavyJobLog2HeavyJob = PropertyPathInfo.New<HeavyJobLog>(prop => prop.Job.Id);
            var filterRootEntity = propertyHeavyJobLog2HeavyJob.RootEntityType.AssemblyQualifiedName;
            var filterPropertyPath = propertyHeavyJobLog2HeavyJob.PropertyPathFromRoot;

            // create the link
            var url = ControllerTools.GetControllerActionLink<HeavyJobLogController>(c => c.LoadScrollableAllDataGrid(null, null, null, null, null, null, null, null, null, null), new Dictionary<string, string>()
            {
                { "filterRootEntity", filterRootEntity },
                { "filterPropertyPath", filterPropertyPath },
                { "filterAddValue", propertyHeavyJobLog2HeavyJob.PropertyName },
                { "filterOperator", filterOperator },
                { "filterValue", filterValue },
                { "tag", tag },
                { "viewId", "2" },
            });

            return url;
        }

        /// <summary>
        /// Builds a link to the AccountsOfRcnJobGrid action of RcnBnkGlResultController, passing
        /// the same field-name placeholder as jobId along with fixed filterId and viewId values and
        /// the entity type tag.
        /// </summary>
        private string GetLinkToDetailedAccountsView()
        {
            var tag = GetModelEntityTypeTag();

            var propertyPathInfo = new PropertyPathInfo(EntityType);
            var filterValue = "#=" + propertyPathInfo.PropertyPath_AsFieldName + "#";

            var url = ControllerTools.GetControllerActionLink<RcnBnkGlResultController>(c => c.AccountsOfRcnJobGrid(0, null, null, null), new Dictionary<string, string>()
            {
                { "jobId", filterValue },
                { "filterId", "0" },
                { "viewId", "4" },
                { "tag", tag }
            });

            return url;
        }
    }
}

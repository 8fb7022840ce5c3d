/*
 * Sets up the heavy job edit form by telling the view-model framework, property by property, which
 * group each field sits in, its order, its editor and when it is read-only or hidden.
 * InitializeCustomDisplay runs the base setup and then registers the fields through chained Define
 * calls in three groups: general information, execution and data bag. IsForInsert decides whether
 * the handler can be chosen and how the creation and run-history fields are hidden. The DataBag
 * editor also reads IsReadOnly and the job's current State, checked against a static list of
 * states.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Web.Mvc;
using MiroLin.Web;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Tech.BL.Users;
using MiroLin.Tech.BL.DateAndTime;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.Attachments;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.Models;
using MiroLin.Tech.BL.BatchTasks;
using MiroLin.Tech.BL.Notifications;
using ALRIMEX.Web.Main;

namespace BRADEREX.Administration.Web.Models.HeavyJob
{
    using User = global::MiroLin.Tech.BL.Users.User;
    /// <summary>
    /// The entity is HeavyJob keyed by long, so the selectors reach properties through e.Entity,
    /// and the DataBag rule casts the view model to EntityWithExtenders of that same pair.
    /// </summary>
    public class HeavyJobViewModelConfigurator : PredefinedContainerVMconfigurator<MiroLin.Tech.BL.BatchTasks.HeavyJob, long>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // Each Define takes ++propertyOrder, so field order follows the order of these calls; moving a
            // line moves the field on screen.
            var propertyOrder = 0;
            // The caption is handed over as a lambda rather than a fixed string; the false and
            // empty-string arguments are passed as they stand.
            PropertyGroup generalGroup = new PropertyGroup(() => ALRIMEX.Web.Main.SR.GeneralInformation, false, string.Empty);

            // The handler list uses each dictionary key as the stored value and calls its value
            // delegate to get the caption. Being disabled unless IsForInsert, the handler can be
            // picked only when a job is created and stays fixed after that.
            Define(e => e.Entity.HandlerName).SetPropertyOrder(++propertyOrder).SetCustomStringList(() => JobHandlerHelper.JobHandlersCaptionsByName.Select(x => new CustomStringListItem() { Value = x.Key, Name = x.Value() }).ToList(), false).SetCustomDataType("CustomStringList").SetGroup(generalGroup).SetDisabled(!IsForInsert);
            // State is shown but never edited here, and it is the value the DataBag rule below
            // checks.
            Define(e => e.Entity.State).SetPropertyOrder(++propertyOrder).SetGroup(generalGroup).SetDisabled(true);
            Define(e => e.Entity.Description).SetPropertyOrder(++propertyOrder).SetGroup(generalGroup);

            Define(e => e.Entity.Notes).SetPropertyOrder(++propertyOrder).SetGroup(generalGroup).SetKendoEditor();
            Define(e => e.Entity.CronSchedule).SetPropertyOrder(++propertyOrder).SetCustomDataType("CronSchedule").SetGroup(generalGroup);

            // The list offers every zone from GetTimeZones(null), storing Id and showing
            // DisplayName; the second lambda builds one item, in the same shape, from the current
            // time zone.
            Define(e => e.Entity.TimeZoneId).SetPropertyOrder(++propertyOrder).SetGroup(generalGroup).SetDropDownListSimple(() => TimeZonesHelper.GetTimeZones(null).Select(tz => new DropDownListItem()
            {
                Id = tz.Id,
                Text = tz.DisplayName
            }).ToList(), () => {
                var tz = TimeZonesHelper.GetCurrentTimeZone();
                return new DropDownListItem()
                {
                    Id = tz.Id,
                    Text = tz.DisplayName
                };
            });

            // The user lookup displays the User's Code; "WoCurrentUser" is passed as it stands.
            Define(e => e.Entity.User).SetPropertyOrder(++propertyOrder).SetGroup(generalGroup).SetLookupDisplayProperty(new PropertyPathInfo((User e) => e.Code, "WoCurrentUser"));

            Define(e => e.Entity.ShowNotificationIf).SetPropertyOrder(++propertyOrder).SetGroup(generalGroup).SetFlagsEnum(true, false, 0, false, true);
            // The field is always disabled, and the first SetHiddenInput argument flips with
            // IsForInsert, so insert and edit forms treat it differently.
            Define(e => e.Entity.CreateDateTime).SetPropertyOrder(++propertyOrder).SetGroup(generalGroup).SetDisabled(true).SetHiddenInput(!IsForInsert, true);

            PropertyGroup lastRunInformationGroup = new PropertyGroup(() => MiroLin.Tech.BL.SR.Execution, false, string.Empty);

            // The run-history fields in this group follow the CreateDateTime pattern: disabled,
            // with hiding tied to !IsForInsert.
            Define(e => e.Entity.LastRunDateTime).SetPropertyOrder(++propertyOrder).SetGroup(lastRunInformationGroup).SetDisabled(true).SetHiddenInput(!IsForInsert, true);
            Define(e => e.Entity.LastRunState).SetPropertyOrder(++propertyOrder).SetGroup(lastRunInformationGroup).SetDisabled(true).SetHiddenInput(!IsForInsert, true);
            Define(e => e.Entity.LastRunDuration).SetPropertyOrder(++propertyOrder).SetGroup(lastRunInformationGroup).SetDisabled(true).SetHiddenInput(!IsForInsert, true);
            Define(e => e.Entity.RunCount).SetPropertyOrder(++propertyOrder).SetGroup(lastRunInformationGroup).SetDisabled(true).SetHiddenInput(!IsForInsert, true);
            // Result stays readable in a multiline box by way of a readonly HTML attribute and a
            // CSS class, rather than SetDisabled.
            Define(e => e.Entity.Result).SetPropertyOrder(++propertyOrder).SetGroup(lastRunInformationGroup).SetAdditionalHtmlAttributes(new { @class = "heavy-job-result form-control", @readonly = "readonly" }).SetDataType(DataType.MultilineText);
            PropertyGroup dataBagGroup = new PropertyGroup(() => MiroLin.Tech.BL.SR.DataBag, false, string.Empty);

            // On insert the editor is never disabled. On edit it is disabled if the form is
            // read-only or the State is in _jobStatesToSisableDataBag. For example, editing a job
            // in Exceptional state locks it even on a writable form. A null model or entity falls
            // back to default(JobState).
            Define(e => e.Entity.DataBag).SetPropertyOrder(++propertyOrder).SetCustomDataType("HeavyJobParams").SetGroup(dataBagGroup).SetDisabled((hlp, _) => this.IsForInsert ? false : (this.IsReadOnly || _jobStatesToSisableDataBag.Contains(((EntityWithExtenders<MiroLin.Tech.BL.BatchTasks.HeavyJob, long>)hlp.ViewData.Model)?.Entity?.State ?? default(MiroLin.Tech.BL.BatchTasks.JobState))));

            // These fields are given (false, true) to SetHiddenInput whatever IsForInsert is,
            // unlike the run-history fields.
            Define(e => e.Entity.Data).SetHiddenInput(false, true);
            Define(e => e.Entity.IsPredefined).SetHiddenInput(false, true);

            Define(e => e.Entity.ExecuteUser)
                .SetHiddenInput(false, true);
            Define(e => e.Entity.LastJobResultType)
                .SetHiddenInput(false, true);

            // IsPaused and SuppressScheduling are flagged with SetToSkip and get no group or
            // order.
            Define(e => e.Entity.IsPaused).SetToSkip(true);
            Define(e => e.Entity.SuppressScheduling).SetToSkip(true);
        }

        private bool SuppressSchedulingDisableCondition(HtmlHelper hlp, object a)
        {
            if (IsForInsert)
                return false;
            if (IsReadOnly)
                return true;
            return _jobStatesToSisableDataBag.Contains(((EntityWithExtenders<MiroLin.Tech.BL.BatchTasks.HeavyJob, long>)hlp.ViewData.Model)?.Entity?.State ?? default(MiroLin.Tech.BL.BatchTasks.JobState));
        }
        /// <summary>
        /// This list holds the states, Ready and Exceptional, in which the DataBag editor is
        /// disabled when an existing job is edited. It is static and read-only, so every form
        /// shares the one list.
        /// </summary>
        private static readonly List<JobState> _jobStatesToSisableDataBag = new List<JobState>
           {
               JobState.Ready,
               JobState.Exceptional,
           };
    }
}

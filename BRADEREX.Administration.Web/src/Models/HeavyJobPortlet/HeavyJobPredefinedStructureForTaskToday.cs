/*
 * Sets up the predefined "My task today" portlet view over heavy jobs. Code supplies the localized
 * caption. FillView writes a fixed code and a four-column layout onto the structure it is given,
 * replacing any Columns set it held before. The column names come from HeavyJobPortletModel
 * property names.
 */
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Tech.BL.Dashboards.HeavyJobPortlet;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.CalcFields;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using MiroLin.Web;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.Models;
using MiroLin.Tech.BL.Users;
using MiroLin.Tech.BL.DateAndTime;
using MiroLin.Tech.BL.Attachments;
using MiroLin.BL;
using MiroLin.Tech.BL.BatchTasks;

namespace BRADEREX.Administration.Web.Models.HeavyJobPortlet
{
    [ViewApplicability(Id = "1")]
    public class HeavyJobPredefinedStructureForTaskToday
        : BasePredefinedView<MiroLin.Tech.BL.BatchTasks.HeavyJob, HeavyJobPortletStructure>
    {
        /// <summary>
        /// The entity path suffix goes to the base class unchanged.
        /// </summary>
        public HeavyJobPredefinedStructureForTaskToday(string entityPathSuffix) : base(entityPathSuffix)
        {
        }

        /// <summary>
        /// This is the localized caption; the fixed string "MyTaskToday" set in FillView is kept
        /// separate from it.
        /// </summary>
        protected override string Code { get { return SR.MyTaskToday; } }

        protected override void FillView(HeavyJobPortletStructure parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            // The check throws before anything is written, so a null structure is never partly
            // filled.
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            var position = 0;
            // A constant code, unlike the caption, does not change with the language.
            parametersView.Code = "MyTaskToday";

            // The first column takes 0 and each later one ++position, giving positions 0 to 3: name,
            // state, last run time, last run state.
            parametersView.Columns = new HashSet<EntityUnboundStructureField>
            {
                EntityUnboundStructureField.Create(position, nameof(BRADEREX.Administration.Web.Controllers.HeavyJobPortletModel.JobName)),
                EntityUnboundStructureField.Create(++position, nameof(BRADEREX.Administration.Web.Controllers.HeavyJobPortletModel.State)),
                EntityUnboundStructureField.Create(++position, nameof(BRADEREX.Administration.Web.Controllers.HeavyJobPortletModel.LastRunDateTime)),
                EntityUnboundStructureField.Create(++position, nameof(BRADEREX.Administration.Web.Controllers.HeavyJobPortletModel.LastRunState)),
            };
        }
    }
}

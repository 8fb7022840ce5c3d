/*
 * Sets up the detail grid of user actions on XEye ticket steps, with two columns: the acting
 * user's code and the action.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Web;
using System.Web.Mvc;

namespace BRADEREX.Administration.Web.Models.XEyeProcess
{
    public class XEyeProcessOneStepUserActionIndexModel : BaseReadOnlyModel<MiroLin.Tech.BL.XEye.XEyeTicketStepUserAction, long>
    {
        public XEyeProcessOneStepUserActionIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Overrides the detail-grid setup instead of the main view and adds no sorting.
        /// </summary>
        protected override void FillPredefinedSettingsViewDetailGrid(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            // Reads Code through the related User reference.
            parametersView.AddColumn<MiroLin.Tech.BL.XEye.XEyeTicketStepUserAction, long>(entity => entity.User.Code);
            parametersView.AddColumn<MiroLin.Tech.BL.XEye.XEyeTicketStepUserAction, long>(entity => entity.Action);
        }
    }
}

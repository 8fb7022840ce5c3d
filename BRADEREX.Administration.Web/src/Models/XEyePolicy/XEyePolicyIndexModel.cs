/*
 * Sets up the read-only list view of XEyePolicy records, with three default columns and sorting by
 * Code.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Web;
using System.Web.Mvc;

namespace BRADEREX.Administration.Web.Models.XEyePolicy
{
    public class XEyePolicyIndexModel : BaseReadOnlyModel<XEyePolicyVM, long>
    {
        public XEyePolicyIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {

        }

        /// <summary>
        /// Throws on a null parametersView before anything is added. Unlike the UserValidator list,
        /// this view has no calculated-field config, so only entity members are shown.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<MiroLin.Tech.BL.XEye.XEyePolicy, long>(entity => entity.Code);
            parametersView.AddColumn<MiroLin.Tech.BL.XEye.XEyePolicy, long>(entity => entity.Description);
            // IsGlobal lets global policies be told apart in the list.
            parametersView.AddColumn<MiroLin.Tech.BL.XEye.XEyePolicy, long>(entity => entity.IsGlobal);

            // Code is the only sort key.
            parametersView.AddSorting<MiroLin.Tech.BL.XEye.XEyePolicy, long>(entity => entity.Code);
        }
    }
}

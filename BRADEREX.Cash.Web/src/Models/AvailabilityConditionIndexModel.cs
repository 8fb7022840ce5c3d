/*
 * Builds the default grid layout for read-only availability condition records. The constructor
 * passes the path suffix and context filters unchanged to the base model, and the view override
 * registers the default columns and sort order.
 */
#region using

using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;


#endregion

namespace BRADEREX.Cash.Web.Models
{
    public class AvailabilityConditionIndexModel : BaseReadOnlyModel<AvailabilityConditionVM, long>
    {
        public AvailabilityConditionIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException when given null, before anything is registered. Columns are
        /// added in the order listed. FlowCode.Code and Account.Master.Code follow navigation
        /// properties, so they show the codes of the related flow and master account rather than
        /// the related objects.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null) throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<AvailabilityCondition, long>(entity => entity.Code);
            parametersView.AddColumn<AvailabilityCondition, long>(entity => entity.Description);
            parametersView.AddColumn<AvailabilityCondition, long>(entity => entity.FlowCode.Code);
            parametersView.AddColumn<AvailabilityCondition, long>(entity => entity.Account.Master.Code);
            parametersView.AddSorting<AvailabilityCondition, long>(entity => entity.Code);
        }
    }
}

/*
 * Read-only list model for Company2Rec records that predefines the default grid layout: the code
 * and description of the master record, sorted by code.
 */
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;

namespace BRADEREX.Reconciliation.Web.Models.Setup
{
    public class Company2RecIndexModel : BaseReadOnlyModel<Company2Rec, int>
    {
        public Company2RecIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters) { }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null view cannot be filled, so this fails at once instead of throwing later inside
            // AddColumn.
            if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));

            // The columns appear in the order they are added; sorting is by the master code only.
            parametersView.AddColumn<Company2Rec, int>(entity => entity.Master.Code);
            parametersView.AddColumn<Company2Rec, int>(entity => entity.Master.Description);
            parametersView.AddSorting<Company2Rec, int>(entity => entity.Master.Code);
        }
    }
}

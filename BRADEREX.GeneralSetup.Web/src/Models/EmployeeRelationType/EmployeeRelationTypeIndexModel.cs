/*
 * Defines the read-only list view for employee relation types keyed by int: a grid with Code and
 * Description columns, sorted by Code ascending.
 */
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.GeneralSetup.Web.Models.EmployeeRelationType
{
    public class EmployeeRelationTypeIndexModel : BaseReadOnlyModel<BRADEREX.GeneralSetup.BL.EmployeeRelationType, int>
    {
        public EmployeeRelationTypeIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(
            EntityViewParameters parametersView)
        {
            // A null parameter set is rejected before any column or sorting is added.
            if (parametersView == null)
                throw new System.ArgumentNullException(nameof(parametersView));
            {
                // Both columns pass a null caption and no aggregate.
                parametersView.AddColumn<BRADEREX.GeneralSetup.BL.EmployeeRelationType, int>(entity => entity.Code,
                    null, AggregateFunction.None, false, false, false);
                parametersView.AddColumn<BRADEREX.GeneralSetup.BL.EmployeeRelationType, int>(entity => entity.Description,
                    null, AggregateFunction.None, false, false, false);
                // Default order is Code ascending, so codes 3, 1, 2 are listed as 1, 2, 3.
                parametersView.AddSorting<BRADEREX.GeneralSetup.BL.EmployeeRelationType, int>(entity => entity.Code,
                    OrderDirection.Asc);
            }
        }
    }
}

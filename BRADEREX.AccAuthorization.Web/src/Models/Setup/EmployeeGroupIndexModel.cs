/*
 * Defines the read-only list of EmployeeGroup records, keyed by int. Its grid shows code,
 * description, notes and a count of member employees, sorted by code. Its quick filter offers code
 * and description. The DisplayEntityName attribute pairs the key EmployeeGroupIndexModel with the
 * SR type.
 */
using BRADEREX.AccAuthorization.BL.Setup;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System;
using System.Collections.Generic;
using MiroLin.BL.Localization;

namespace BRADEREX.AccAuthorization.Web.Models.Setup
{
    [DisplayEntityName("EmployeeGroupIndexModel", typeof(SR))]
    public class EmployeeGroupIndexModel : BaseReadOnlyModel<EmployeeGroup, int>
    {
        public EmployeeGroupIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException on a null parameter object before adding any column.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<EmployeeGroup, int>(entity => entity.Code);
            parametersView.AddColumn<EmployeeGroup, int>(entity => entity.Description);
            parametersView.AddColumn<EmployeeGroup, int>(entity => entity.Notes);
            // This aggregate column counts the Id values of the Employee2Auth details in the
            // Employees collection and is captioned with SR.Employees. For example, a group linked
            // to three employees shows 3.
            parametersView.AddColumnDetailAggregate<EmployeeGroup, int, Employee2Auth, int>(entity => entity.Employees, (Employee2Auth detail) => detail.Id, SR.Employees, MiroLin.BL.AggregateFunction.Count);
            parametersView.AddSorting<EmployeeGroup, int>(entity => entity.Code);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException("parametersFilter");

            parametersFilter.AddFilter<EmployeeGroup, int>(entity => entity.Code, MiroLin.BL.FilterOperator.Equal, "");
            // Code is matched with Equal, while Description uses Like.
            parametersFilter.AddFilter<EmployeeGroup, int>(entity => entity.Description, MiroLin.BL.FilterOperator.Like, "");
        }
    }
}

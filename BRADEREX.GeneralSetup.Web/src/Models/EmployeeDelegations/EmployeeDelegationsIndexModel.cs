/*
 * Sets up the read-only list view for employee delegations, typed over EmployeeDelegationsVM with
 * long keys. The base model is built from a path suffix and context-dependent filters.
 * FillPredefinedSettingsView then adds the default grid columns: delegator code, delegatee code,
 * start date, end date and description.
 */
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.GeneralSetup.Web.Models.EmployeeDelegations
{
    public class EmployeeDelegationsIndexModel : BaseReadOnlyModel<EmployeeDelegationsVM, long>
    {
        public EmployeeDelegationsIndexModel(string entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(
            EntityViewParameters parametersView)
        {
            // A null parameter set is rejected at once, before any column is added.
            if (parametersView == null)
                throw new System.ArgumentNullException(nameof(parametersView));
            {
                // Columns appear in the order they are added; the delegator and delegatee columns
                // show the Code of the related employee.
                parametersView.AddColumn<BRADEREX.GeneralSetup.BL.EmployeeDelegations, long>(entity => entity.Delegator.Code, SR.Delegator, AggregateFunction.None, false, false, false);
                parametersView.AddColumn<BRADEREX.GeneralSetup.BL.EmployeeDelegations, long>(entity => entity.Delegatee.Code, SR.Delegatee, AggregateFunction.None, false, false, false);
                parametersView.AddColumn<BRADEREX.GeneralSetup.BL.EmployeeDelegations, long>(entity => entity.StartDate, SR.StartDate, AggregateFunction.None, false, false, false);
                parametersView.AddColumn<BRADEREX.GeneralSetup.BL.EmployeeDelegations, long>(entity => entity.EndDate, SR.EndDate, AggregateFunction.None, false, false, false);
                parametersView.AddColumn<BRADEREX.GeneralSetup.BL.EmployeeDelegations, long>(entity => entity.Description, null, AggregateFunction.None, false, false, false);
            }
        }
    }
}

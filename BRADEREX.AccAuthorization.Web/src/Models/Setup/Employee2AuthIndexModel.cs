/*
 * Supplies the predefined layouts for read-only lists of Employee2Auth records, keyed by int: the
 * main grid, the lookup grid, the property grid, the quick filter and the lookup filter. Each
 * override receives a parameter object from the base model and adds column, sorting or filter
 * entries to it. Each one throws ArgumentNullException when that object is null. Most columns
 * reach through Master to the related employee's code, contact name, department and position. Only
 * the main grid also shows the Active, Delegatee and Delegator flags.
 */
using BRADEREX.AccAuthorization.BL.Setup;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System;
using System.Collections.Generic;
using MiroLin.Tools;

namespace BRADEREX.AccAuthorization.Web.Models.Setup
{
    public class Employee2AuthIndexModel : BaseReadOnlyModel<Employee2Auth, int>
    {
        /// <summary>
        /// Passes the path suffix and the context-dependent filters straight to the base model and
        /// adds no state of its own.
        /// </summary>
        public Employee2AuthIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// The main list has eight columns: five employee details read through Master, followed by
        /// the three flags stored on Employee2Auth itself.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Master.Code);
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Master.Contact.Person.First);
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Master.Contact.Person.Last);
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Master.Contact.Department);
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Master.Position.Code);
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Active);
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Delegatee);
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Delegator);
            // The grid is sorted by Master.Code, the same key used for sorting in the lookup view.
            parametersView.AddSorting<Employee2Auth, int>(entity => entity.Master.Code);
        }

        /// <summary>
        /// The lookup grid keeps the identifying details but drops the Active, Delegatee and
        /// Delegator flags, and it lists the position code before the names.
        /// </summary>
        protected override void FillPredefinedSettingsViewLookup(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Master.Code);
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Master.Position.Code);
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Master.Contact.Person.First);
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Master.Contact.Person.Last);
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Master.Contact.Department);
            parametersView.AddSorting<Employee2Auth, int>(entity => entity.Master.Code);
        }

        /// <summary>
        /// The quick filter covers five fields, all with the Equal operator and an empty value,
        /// including the first and last name fields. Department appears in the grid but is not
        /// offered here.
        /// </summary>
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException("parametersFilter");

            parametersFilter.AddFilter<Employee2Auth, int>(entity => entity.Master.Code, MiroLin.BL.FilterOperator.Equal, "");
            parametersFilter.AddFilter<Employee2Auth, int>(entity => entity.Master.Contact.Person.First, MiroLin.BL.FilterOperator.Equal, "");
            parametersFilter.AddFilter<Employee2Auth, int>(entity => entity.Master.Contact.Person.Last, MiroLin.BL.FilterOperator.Equal, "");
            parametersFilter.AddFilter<Employee2Auth, int>(entity => entity.Master.Position.Code, MiroLin.BL.FilterOperator.Equal, "");
            parametersFilter.AddFilter<Employee2Auth, int>(entity => entity.Active, MiroLin.BL.FilterOperator.Equal, ""); 
        }

        /// <summary>
        /// The lookup filter limits choices to records whose Active equals true. Filter values are
        /// passed as strings, so the boolean is converted with ToStringInvariant. The
        /// viewParameters argument is not read here.
        /// </summary>
        protected override void FillPredefinedSettingsFilterLookup(EntityFilterParameters parametersFilter,
           EntityViewParameters viewParameters = null)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException("parametersFilter");

            parametersFilter.AddFilter<Employee2Auth, int>(
                entity => entity.Active,
                MiroLin.BL.FilterOperator.Equal,
                true.ToStringInvariant());
        }

        /// <summary>
        /// The property grid shows position, names, department and Active, with no employee code,
        /// no delegation flags and no sorting entry.
        /// </summary>
        protected override void FillPredefinedSettingsViewPropertyGrid(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Master.Position.Code);
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Master.Contact.Person.First);
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Master.Contact.Person.Last);
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Master.Contact.Department);
            parametersView.AddColumn<Employee2Auth, int>(entity => entity.Active);
        }
    }
}

/*
 * Defines the predefined list view for BankBranchContact records. The view shows three columns
 * (the branch code and the first and last name of the contact's person) and is sorted by branch
 * code. The quick filter matches on branch code and on last name with a contains operator. The
 * constructor hands the path suffix and context-dependent filters to the base read-only model, and
 * the two overrides fill the parameter objects the base passes in.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.GeneralSetup.Web.Models.BankBranchContact
{
    public class BankBranchContactIndexModel : BaseReadOnlyModel<BRADEREX.GeneralSetup.BL.BankBranchContact, long>
    {
        /// <summary>
        /// Both arguments go to the base class unchanged; this class adds no state of its own.
        /// </summary>
        public BankBranchContactIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // The null check runs before any column is added, so a null argument fails without
            // touching the view.
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // Columns are added as property-path expressions through the related Branch and
            // Contact.Person entities.
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.BankBranchContact, long>(entity => entity.Branch.Code);
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.BankBranchContact, long>(entity => entity.Contact.Person.First);
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.BankBranchContact, long>(entity => entity.Contact.Person.Last);
            // Sorting uses the same branch-code path as the first column.
            parametersView.AddSorting<BRADEREX.GeneralSetup.BL.BankBranchContact, long>(entity => entity.Branch.Code);
        }
        
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }

            // This filter uses AddFilter with no operator argument, unlike the last-name filter
            // below, which passes Contains explicitly.
            parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.BankBranchContact, long>(entity => entity.Branch.Code);
            parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.BankBranchContact, long>(entity => entity.Contact.Person.Last, FilterOperator.Contains);
        }
    }
}

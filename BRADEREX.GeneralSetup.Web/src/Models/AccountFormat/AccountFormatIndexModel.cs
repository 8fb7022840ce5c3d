/*
 * Sets up the read-only grid for account formats. The constructor passes the entity path suffix
 * and the context-dependent filters straight to the base. The two overrides fill the column set
 * and the quick-filter set. Every column and filter is a lambda over AccountFormat cast to a
 * function returning object, so text, key and flag properties all go through one overload. The
 * short key type of AccountFormat is repeated as the second type argument of each AddColumn and
 * AddFilter call.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.GeneralSetup.Web.Models.AccountFormat
{
    /// <summary>
    /// Read-only list model for account formats; the base class uses its columns and quick filters.
    /// </summary>
    public class AccountFormatIndexModel : BaseReadOnlyModel<BRADEREX.GeneralSetup.BL.AccountFormat, short>
    {
        /// <summary>
        /// Adds no setup of its own; the context-dependent filters are only handed on to the base
        /// constructor.
        /// </summary>
        public AccountFormatIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Columns appear in the order they are added. The country is shown by Id rather than
        /// description.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null view is rejected before any column is added, so the view is never left half
            // filled.
            if (parametersView == null)
            {
                throw new System.ArgumentNullException("parametersView");
            }
            // The cast to an object-returning expression lets each call use the same AddColumn
            // overload. For value-type properties such as the flags below, C# wraps the member
            // access in a conversion to object.
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.AccountFormat, short>((Expression<System.Func<BRADEREX.GeneralSetup.BL.AccountFormat, object>>)(entity => entity.Code));
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.AccountFormat, short>((Expression<System.Func<BRADEREX.GeneralSetup.BL.AccountFormat, object>>)(entity => entity.Description));
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.AccountFormat, short>((Expression<System.Func<BRADEREX.GeneralSetup.BL.AccountFormat, object>>)(entity => entity.Notes));
            // The country column reads the key through the Country navigation property, so it
            // shows the related country's Id.
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.AccountFormat, short>((Expression<System.Func<BRADEREX.GeneralSetup.BL.AccountFormat, object>>)(entity => entity.Country.Id));
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.AccountFormat, short>((Expression<System.Func<BRADEREX.GeneralSetup.BL.AccountFormat, object>>)(entity => entity.DefaultForCountry));
            // Of the format settings, only the IbanIndependent and FreeFormSupported flags are
            // listed. The BBAN, IBAN and free-format formulas are not columns of this grid.
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.AccountFormat, short>((Expression<System.Func<BRADEREX.GeneralSetup.BL.AccountFormat, object>>)(entity => entity.IbanIndependent));
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.AccountFormat, short>((Expression<System.Func<BRADEREX.GeneralSetup.BL.AccountFormat, object>>)(entity => entity.FreeFormSupported));
        }

        /// <summary>
        /// Quick filters are offered with empty start values, so adding them filters nothing until
        /// the user types.
        /// </summary>
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            // A null filter set is rejected before any filter is added, in the same way as the
            // view.
            if (parametersFilter == null)
            {
                throw new System.ArgumentNullException("parametersFilter");
            }
            // Code and the country fields match by prefix, and description by substring.
            parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.AccountFormat, short>((Expression<Func<BRADEREX.GeneralSetup.BL.AccountFormat, object>>)(entity => entity.Code), FilterOperator.Like, "");
            parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.AccountFormat, short>((Expression<Func<BRADEREX.GeneralSetup.BL.AccountFormat, object>>)(entity => entity.Description), FilterOperator.Contains, "");
            // The country can be searched either by its key or by its description. These are two
            // separate quick filters over the same Country navigation property.
            parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.AccountFormat, short>((Expression<Func<BRADEREX.GeneralSetup.BL.AccountFormat, object>>)(entity => entity.Country.Id), FilterOperator.Like, "");
            parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.AccountFormat, short>((Expression<Func<BRADEREX.GeneralSetup.BL.AccountFormat, object>>)(entity => entity.Country.Description), FilterOperator.Like, "");
            // DefaultForCountry is also given a StartsWith filter.
            parametersFilter.AddFilter<BRADEREX.GeneralSetup.BL.AccountFormat, short>((Expression<Func<BRADEREX.GeneralSetup.BL.AccountFormat, object>>)(entity => entity.DefaultForCountry), FilterOperator.Like, "");
        }
    }
}

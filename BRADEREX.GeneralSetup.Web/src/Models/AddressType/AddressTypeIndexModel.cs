/*
 * Defines the read-only list view for address types, showing code, description and the
 * multiplicity flag as columns, sorted by code in ascending order. Construction only passes the
 * path suffix and the context filters on to the base model.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.GeneralSetup.Web.Models.AddressType
{
    public class AddressTypeIndexModel : BaseReadOnlyModel<BRADEREX.GeneralSetup.BL.AddressType, short>
    {
        public AddressTypeIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Adds three columns in display order and a single ascending sort on Code. A null
        /// parameters object is rejected before any column is added.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new System.ArgumentNullException("parametersView");
            }
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.AddressType, short>((Expression<System.Func<BRADEREX.GeneralSetup.BL.AddressType, object>>)(entity => entity.Code));
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.AddressType, short>((Expression<System.Func<BRADEREX.GeneralSetup.BL.AddressType, object>>)(entity => entity.Description));
            parametersView.AddColumn<BRADEREX.GeneralSetup.BL.AddressType, short>((Expression<System.Func<BRADEREX.GeneralSetup.BL.AddressType, object>>)(entity => entity.CanBeMultiple));
            parametersView.AddSorting<BRADEREX.GeneralSetup.BL.AddressType, short>((Expression<System.Func<BRADEREX.GeneralSetup.BL.AddressType, object>>)(entity => entity.Code), OrderDirection.Asc);
        }
    }
}

/*
 * Defines the default grid columns for the addresses of any organization type, reading each
 * address's fields through its Addr reference.
 */
using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.GeneralSetup.Web.Models.Components
{
    /// <summary>
    /// Grid of an organization's addresses: type code, country, city, street, main flag.
    /// </summary>
    public class OrganizationAddressIndexModel<TComponent, TEntity, TId> : BaseReadOnlyModel<TComponent, TId>
        where TComponent : BRADEREX.GeneralSetup.BL.OrganizationAddress<TId, TEntity>, new()
        where TId : IEquatable<TId>
    {
        public OrganizationAddressIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null view throws ArgumentNullException before any column is added.
            if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));

            // Columns appear in the order added: address type by its Code, country by its Id, then
            // city, street and the Main flag; zip, province and the other address fields are not
            // listed.
            parametersView.AddColumn<TComponent, TId>(x => x.Addr.Type.Code);
            parametersView.AddColumn<TComponent, TId>(x => x.Addr.Country.Id);
            parametersView.AddColumn<TComponent, TId>(x => x.Addr.City);
            parametersView.AddColumn<TComponent, TId>(x => x.Addr.Street);
            parametersView.AddColumn<TComponent, TId>(x => x.Main);
        }
    }
}

/*
 * Defines the default grid columns for the identifiers of any organization type, reading each one
 * through its Identifier reference.
 */
using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.GeneralSetup.Web.Models.Components
{
    /// <summary>
    /// Grid of an organization's identifiers: type code, identifier code, main flag.
    /// </summary>
    public class OrganizationIdentifierIndexModel<TComponent, TEntity, TId> : BaseReadOnlyModel<TComponent, TId>
        where TComponent : BRADEREX.GeneralSetup.BL.OrganizationIdentifier<TId, TEntity>, new()
        where TId : IEquatable<TId>
    {
        /// <summary>
        /// The path suffix and context filters are handed unchanged to the base read-only model.
        /// </summary>
        public OrganizationIdentifierIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null view throws ArgumentNullException before any column is added.
            if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));

            // Columns appear in the order added: identifier type by its Code, then the identifier
            // code and the Main flag.
            parametersView.AddColumn<TComponent, TId>(x => x.Identifier.Type.Code);
            parametersView.AddColumn<TComponent, TId>(x => x.Identifier.IdentifierCode);
            parametersView.AddColumn<TComponent, TId>(x => x.Main);
        }
    }
}

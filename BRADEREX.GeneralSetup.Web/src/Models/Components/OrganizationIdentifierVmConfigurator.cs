/*
 * Generic card configurator for organization identifier components. It accepts any component that
 * derives from the identifier base, has a parameterless constructor and has an equatable key.
 * After the base display setup, it puts the identifier's type and then its code into one property
 * group, each with its own order position.
 */
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using System;

namespace BRADEREX.GeneralSetup.Web.Models.Components
{
    public class OrganizationIdentifierVmConfigurator<TComponent, TEntity, TId> : VMConfigurator<TComponent, TId>
        where TComponent : BRADEREX.GeneralSetup.BL.OrganizationIdentifier<TId, TEntity>, new()
        where TId : IEquatable<TId>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // Both properties are given this same group instance. The constructor flags are
            // positional and are not named here.
            PropertyGroup hyperLinkPropertyGroup = new PropertyGroup(null, false, string.Empty, true, true, true, null);

            // The counter starts at 0 and is pre-incremented for the second property, so type gets
            // order 0 and code gets order 1.
            int index = 0;

            _ = GroupPropertyDescriptor.SetGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(
                Define(getPropertyExpression: e => e.Identifier.Type), index), hyperLinkPropertyGroup);

            // The prefix increment runs before SetPropertyOrder reads the value, so this call
            // receives 1, not 0.
            _ = GroupPropertyDescriptor.SetGroup(PropertyOrderPropertyDescriptor.SetPropertyOrder(
                Define(getPropertyExpression: e => e.Identifier.IdentifierCode), ++index), hyperLinkPropertyGroup);
        }
    }
}

/*
 * Orders the fields of an organization address card inside one group made with the default
 * PropertyGroup constructor, for any component type deriving from OrganizationAddress.
 */
using System;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace BRADEREX.GeneralSetup.Web.Models.Components
{
    /// <summary>
    /// Card of an organization's address: main flag, comment, then the address fields in one group.
    /// </summary>
    public class OrganizationAddressVmConfigurator<TComponent, TEntity, TId> : VMConfigurator<TComponent, TId>
        where TComponent : OrganizationAddress<TId, TEntity>, new()
        where TId : IEquatable<TId>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            var group = new PropertyGroup();
            // Main uses orderIndex unchanged and each later field pre-increments it, so Main gets
            // 0, Type 1, Country 2, Zip 3, City 4, Street 5 and Comment 6; Province, Building, the
            // two lines and the phone get no setting here.
            var orderIndex = 0;
            Define(e => e.Main).SetPropertyOrder(orderIndex).SetGroup(group);
            Define(e => e.Addr.Type).SetPropertyOrder(++orderIndex).SetGroup(group);
            Define(e => e.Addr.Country).SetPropertyOrder(++orderIndex).SetGroup(group);
            Define(e => e.Addr.Zip).SetPropertyOrder(++orderIndex).SetGroup(group);
            Define(e => e.Addr.City).SetPropertyOrder(++orderIndex).SetGroup(group);
            Define(e => e.Addr.Street).SetPropertyOrder(++orderIndex).SetGroup(group);
            // Comment comes last, after the address fields.
            Define(e => e.Comment).SetPropertyOrder(++orderIndex).SetGroup(group);
        }
    }
}

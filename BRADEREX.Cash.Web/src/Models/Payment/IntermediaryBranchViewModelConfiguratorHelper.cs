/*
 * Configures the view model for an intermediary bank branch entity. It first attaches controller
 * info to the Id. It then puts the BIC, branch name, ZIP, country, city and two address lines into
 * one shared table-layout property group, in that display order.
 */
using System;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data.Payment;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using PropertyGroup = MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.PropertyGroup;

namespace BRADEREX.Cash.Web.Models.Payment;

public static class IntermediaryBranchViewModelConfiguratorHelper
{
    public static void InitializeIntermediaryBranch<TVMconf, T, TId>(TVMconf vmConfigurator)
        where T : IPaymentTransferIntermediaryBranch, IEntityExtender, IEntity<TId>
        where TVMconf : ExtenderVMConfigurator<T, TId>
        where TId : IEquatable<TId>
    {
        if (vmConfigurator == null)
        {
            throw new ArgumentNullException("vmConfigurator");
        }

        vmConfigurator.Define(e => e.Id).SetAdditionalControllerInfo(SR.IntermediaryBank, false);

        // The counter is 0 for the BIC and is pre-incremented for each later property, so the
        // orders run 0 through 6. To insert a field, add one more ++g line at the wanted spot.
        var g = 0;
        // All seven properties share this one group instance, so they are laid out together in a
        // single table.
        var propertyGroup = new PropertyGroup(null, new TableLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 3, 0), string.Empty, true, true, null);
        vmConfigurator.Define(e => e.IntrmBnkBIC).SetPropertyOrder(g).SetGroup(propertyGroup).SetTableEmptyCol(4);

        vmConfigurator.Define(e => e.IntrmBnkBranchName).SetPropertyOrder(++g).SetGroup(propertyGroup);
        vmConfigurator.Define(e => e.IntrmBnkZIP).SetPropertyOrder(++g).SetGroup(propertyGroup);
        vmConfigurator.Define(e => e.IntrmBnkCountry).SetPropertyOrder(++g).SetGroup(propertyGroup);
        vmConfigurator.Define(e => e.IntrmBnkCity).SetPropertyOrder(++g).SetGroup(propertyGroup);
        vmConfigurator.Define(e => e.IntrmBnkAddr1).SetPropertyOrder(++g).SetGroup(propertyGroup);
        vmConfigurator.Define(e => e.IntrmBnkAddr2).SetPropertyOrder(++g).SetGroup(propertyGroup);
    }
}

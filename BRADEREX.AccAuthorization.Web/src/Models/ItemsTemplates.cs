/*
 * Adds an extension method that sets up a view model's collection of operation templates as a
 * table, together with the columns of its rows. It defines the table property first, optionally
 * inside an Operations group, then each row field in order, in three unlabelled groups. A shared
 * running index gives each defined property its display order, and the updated index is returned
 * so the caller can keep numbering the properties that follow.
 */
namespace BRADEREX.AccAuthorization.Web.Models
{
    using SR = BRADEREX.AccAuthorization.Web.SR;
    using BRADEREX.AccAuthorization.BL.Setup;
    using JetBrains.Annotations;
    using MiroLin.BL;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
    using MiroLin.Web.ViewModelConfiguration.Metadata;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;

    internal static class ItemsTemplates
    {
        /// <summary>
        /// Each defined property takes the current value of i and then increments it, seven times
        /// in all, while Owner and Id get no order; with i = 5 the table gets 5, OperationType 6
        /// and so on up to Period 11, and 12 is returned.
        /// </summary>
        internal static int ConfigureOperations<[UsedImplicitly] T, [UsedImplicitly] TId>(this ViewModelConfigurator<T, TId> vmConfigurator, Expression<Func<EntityWithExtenders<T, TId>, IEnumerable<OperationInfoTemplate<T>>>> propertyExpression, int i, bool c = false, bool delegationMode = true, bool showInGroup = true)
            where T : class, IEntity<TId>
            where TId : IEquatable<TId>
        {
            PropertyGroup group, groupDateAndComment, groupLimitsAndCurrency, groupCompaniesAndEmployees;

            PropertyMetadataDescriptor operationsDescriptor = vmConfigurator
                .Define(propertyExpression)
                .SetCustomType(CustomType.Table, true)
                .SetPropertyOrder(i++);

            // When showInGroup is false, no group is assigned to the table descriptor here, and
            // the local group stays unused.
            if (showInGroup)
            {
                group = new PropertyGroup(() => SR.Operations, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null));
                operationsDescriptor.SetGroup(group);
            }

            // The three group constructions differ only in the number passed after the null, which
            // is 1 here and 2 for the two later groups.
            groupDateAndComment = new PropertyGroup(null, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 1, 0), string.Empty);

            vmConfigurator.DefineChildItem(propertyExpression, t => t.OperationType)
                .SetPropertyOrder(i++)
                .SetGroup(groupDateAndComment)
                .SetLookupDisplayProperty<AccountOperationType>(op => op.Description)
                .SetDisplayName(SR.Operation);

            vmConfigurator.DefineChildItem(propertyExpression, t => t.Signature)
                .SetPropertyOrder(i++)
                .SetGroup(groupDateAndComment)
                .SetLookupDisplayProperty<SignatureType>(op => op.Description);

            groupLimitsAndCurrency = new PropertyGroup(null, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 2, 0), string.Empty);

            vmConfigurator.DefineChildItem(propertyExpression, t => t.LimitMin)
                .SetPropertyOrder(i++)
                .SetGroup(groupLimitsAndCurrency)
                .SetDisplayName(BL.SR.LimitMin);

            vmConfigurator.DefineChildItem(propertyExpression, t => t.LimitMax)
                .SetPropertyOrder(i++)
                .SetGroup(groupLimitsAndCurrency)
                .SetDisplayName(BL.SR.LimitMax);

            // Despite its name, this group holds the Currency and Period columns.
            groupCompaniesAndEmployees = new PropertyGroup(null, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 2, 0), string.Empty);

            vmConfigurator.DefineChildItem(propertyExpression, t => t.Currency)
                .SetPropertyOrder(i++)
                .SetGroup(groupCompaniesAndEmployees)
                .SetLookupDisplayProperty<GeneralSetup.BL.Currency>(curr => curr.Id)
                .SetDisplayName(GeneralSetup.BL.SR.Currency);

            vmConfigurator.DefineChildItem(propertyExpression, t => t.Period)
                .SetPropertyOrder(i++)
                .SetGroup(groupCompaniesAndEmployees)
                .SetDisplayName(BL.SR.Period);

            // Owner is always skipped, whatever the flags are.
            vmConfigurator.DefineChildItem(propertyExpression, t => t.Owner).SetToSkip(true);
            // With delegationMode true the Id is skipped; with it false the Id is kept, and the
            // second SetHiddenInput argument flips with it.
            vmConfigurator.DefineChildItem(propertyExpression, t => t.Id)
                          .SetHiddenInput(false, !delegationMode)
                          .SetToSkip(delegationMode);

            return i;
        }
    }
}

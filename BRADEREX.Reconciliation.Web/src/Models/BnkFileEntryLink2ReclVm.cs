/*
 * Configures how bank file entry reconciliation links are shown in the web UI. The configurator
 * lays out the card: it fixes the field order, makes the audit fields read-only, puts import
 * errors in a three-column table and keeps view-model plumbing off the card. The two index models
 * pick the grid columns for links and for their import errors. The error grid also adds columns
 * from its own calc-fields config.
 */
namespace BRADEREX.Reconciliation.Web.Models
{
    using System.ComponentModel.DataAnnotations;
    using System.Collections.Generic;
    using System.Linq;
    using System;
    using MiroLin.BL;
    using MiroLin.BL.Localization;
    using System.Linq.Expressions;
    using MiroLin.Tech.BL.ExportImport;
    using MiroLin.Tech.BL.RecEngine;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
    using MiroLin.Web.ViewModels;

    public  class BnkFileEntryLink2RecVmConfigurator : ExtenderVMConfigurator<BnkFileEntryLink2RecVm, long>
    {
        /// <summary>
        /// Initialize View model fields 
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            // The base setup runs first, so every definition below is applied on top of it.
            base.InitializeCustomDisplay();
            // Counter for the card's field order; each post-increment gives State 0, ImportErrors
            // 1, Run 2, CreationDateTime 3 and ModificationDateTime 4, while Id gets no order.
            var propertyInfo = 0;
            Define(e => e.Id).SetAdditionalControllerInfo();
            Define(e => e.State).SetPropertyOrder(propertyInfo++).SetDisabled();
            // ImportErrors goes in its own group, titled with the localized ImportErrors text and
            // laid out by a responsive grid builder.
            Define(e => e.ImportErrors).SetPropertyOrder(propertyInfo++).SetGroup(new PropertyGroup(() => Reconciliation.BL.SR.ImportErrors, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null), null, false, true, null, true, null));
            // Table columns are placed at positions 0, 1 and 2, with widths of 8, 76 and 16
            // percent that add up to 100, so Description takes most of the row.
            DefineTableField(e => e.ImportErrors, t => t.Level).SetTableField(MiroLin.Tech.BL.SR.Level, 0, default, 8, MiroLin.Web.ViewModelConfiguration.ComponentBuilders.WidthType.PerCent);
            DefineTableField(e => e.ImportErrors, t => t.Description).SetTableField(MiroLin.Tech.BL.SR.Description, 1, default, 76, MiroLin.Web.ViewModelConfiguration.ComponentBuilders.WidthType.PerCent);
            DefineTableField(e => e.ImportErrors, t => t.PropertyName).SetTableField(MiroLin.Tech.BL.SR.PropertyName, 2, default, 16, MiroLin.Web.ViewModelConfiguration.ComponentBuilders.WidthType.PerCent);
            // Run is read-only, and its lookup displays the OperationRegistry Id.
            Define(e => e.Run).SetPropertyOrder(propertyInfo++).SetDisabled().SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<OperationRegistry, long>>)(e => e.Id)));
            Define(e => e.CreationDateTime).SetPropertyOrder(propertyInfo++).SetDisabled();
            Define(e => e.ModificationDateTime).SetPropertyOrder(propertyInfo++).SetDisabled();
            // ImportedEntry is rendered as a hidden input instead of a visible field.
            Define(e => e.ImportedEntry).SetHiddenInput();
            // Default, WithExtenders, UseVMValidationOnModelBind and Owner are skipped, so they
            // never appear on the card.
            Define(e => e.Default).SetToSkip();
            Define(e => e.WithExtenders).SetToSkip();
            Define(e => e.UseVMValidationOnModelBind).SetToSkip();
            Define(e => e.Owner).SetToSkip();
        }
    }

    public class BnkFileEntryLink2RecVmIndexModel : ALRIMEX.Web.Main.Models.ReadOnlyModel.BaseReadOnlyModel<BnkFileEntryLink2RecVm, long>
    {
        public BnkFileEntryLink2RecVmIndexModel(string entityPathSuffix, IReadOnlyCollection<MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary> Overrides method from base class, and adds columns to entity projection view.
        /// <see cref="Reconciliation.BL.Data.BnkFileEntryLink2Rec"/>
        /// </summary>
        /// <param name="parametersView">
        /// The entity projection view parameter.
        /// </param>
        protected override void FillPredefinedSettingsView(MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters parametersView)
        {
            // A null view is rejected up front, before any column is added.
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // Every column uses the long key type of BnkFileEntryLink2Rec, matching the model's
            // generic arguments.
            parametersView.AddColumn<Reconciliation.BL.Data.BnkFileEntryLink2Rec, long>(entity => entity.State);
            parametersView.AddColumn<Reconciliation.BL.Data.BnkFileEntryLink2Rec, long>(entity => entity.ModificationDateTime);
            // Master columns reach through the navigation property, so the grid shows fields of
            // the linked statement entry.
            parametersView.AddColumn<Reconciliation.BL.Data.BnkFileEntryLink2Rec, long>(entity => entity.Master.BankTransactionCode);
            parametersView.AddColumn<Reconciliation.BL.Data.BnkFileEntryLink2Rec, long>(entity => entity.Master.Currency);
            parametersView.AddColumn<Reconciliation.BL.Data.BnkFileEntryLink2Rec, long>(entity => entity.Master.Amount);
            parametersView.AddColumn<Reconciliation.BL.Data.BnkFileEntryLink2Rec, long>(entity => entity.Master.CreditIndicator);
            // This path goes two levels deep, through Master to its ParentStatement, to show the
            // statement's own Id.
            parametersView.AddColumn<Reconciliation.BL.Data.BnkFileEntryLink2Rec, long>(entity => entity.Master.ParentStatement.StatementId);
            parametersView.AddColumn<Reconciliation.BL.Data.BnkFileEntryLink2Rec, long>(entity => entity.Master.StatementEntryId);
        }
    }

    public class BnkFileEntryLink2RecImportErrorIndexModel : ALRIMEX.Web.Main.Models.ReadOnlyModel.BaseReadOnlyModel<Reconciliation.BL.Data.BnkFileEntryLink2RecImportError, long>
    {
        public BnkFileEntryLink2RecImportErrorIndexModel(string entityPathSuffix, IReadOnlyCollection<MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// The get calc fields config factory.
        /// </summary>
        /// <returns>
        /// The <see cref="MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig"/>.
        /// </returns>
        protected override MiroLin.Tech.BL.CalcFields.ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            // Asks for the import error calc config, which provides the computed PropertyName and
            // Description columns.
            return GetCalcFieldsConfig<Reconciliation.BL.Data.BnkFileEntryLink2RecImportErrorCalcConfig, object>();
        }

        /// <summary> Overrides method from base class, and adds columns to entity projection view.
        /// <see cref="Reconciliation.BL.Data.BnkFileEntryLink2RecImportError"/>
        /// </summary>
        /// <param name="parametersView">
        /// The entity projection view parameter.
        /// </param>
        protected override void FillPredefinedSettingsView(MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // Level is a stored column, while PropertyName and Description below come from calc
            // fields.
            parametersView.AddColumn<Reconciliation.BL.Data.BnkFileEntryLink2RecImportError, long>(entity => entity.Level);
            // This cast uses the same config type that GetCalcFieldsConfigFactory requests;
            // because it uses "as", it gives null if CalcFieldsConfig holds any other type.
            var calcFields = CalcFieldsConfig as Reconciliation.BL.Data.BnkFileEntryLink2RecImportErrorCalcConfig;
            parametersView.AddCalcColumn(calcFields, b => b.PropertyName);
            parametersView.AddCalcColumn(calcFields, b => b.Description);
        }
    }
}

/*
 * Configures how the double-signature batch entity (AccAuthBatchDoubleSignature, keyed by long) is
 * shown on a card. InitializeCustomDisplay runs the base setup and then CommonViewModel, which
 * registers each property with a running display order and puts it in one of four groups. Along
 * the way it attaches lookup display fields, "true" lookup filters and editor hints.
 * InitializeActions adds a top-panel save-template action bound to a named client-side function.
 */
using MiroLin.Web;

namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
    using SR = BRADEREX.AccAuthorization.Web.SR;
    using System;
    using System.Collections.Generic;
    using MiroLin.BL;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
    using System.ComponentModel.DataAnnotations;
    using BRADEREX.AccAuthorization.BL.Setup;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Web.Models;
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
    using BRADEREX.AccAuthorization.Web.Controllers;
    using BRADEREX.AccAuthorization.BL.Delegation;

    public class AccAuthBatchDoubleViewModel : ViewModelConfigurator<AccAuthBatchDoubleSignature, long>
    {

        /// <summary>
        /// Ключевая функция конфигурации
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            // The base setup runs first, so the definitions in CommonViewModel are applied after
            // whatever the base configures.
            base.InitializeCustomDisplay();
            CommonViewModel();
        }

        private void CommonViewModel()
        {
            // The counter yields PackCode 0, Notes 1, and so on up to SecondSignatureType 13 and
            // Types 14; Description and Id get no order.
            int order = 0;
            PropertyGroup mainGroup = new PropertyGroup(() => BRADEREX.GeneralSetup.Web.SR.GeneralInfo);
            // order + 0 gives PackCode position 0 without advancing the counter, so the first
            // ++order below yields 1 for Notes.
            Define(e => e.Entity.PackCode).SetPropertyOrder(order + 0).SetGroup(mainGroup).SetDisabled();
            Define(e => e.Entity.Notes).SetPropertyOrder(++order).SetGroup(mainGroup).SetKendoEditor();
            Define(e => e.Entity.StartDate).SetPropertyOrder(++order).SetGroup(mainGroup);
            Define(e => e.Entity.EndDate).SetPropertyOrder(++order).SetGroup(mainGroup);
            Define(e => e.Entity.Document).SetPropertyOrder(++order).SetGroup(mainGroup).SetLookupDisplayProperty<Document>(e => e.Code);
            // This one layout builder instance is shared by the three delegatee groups built
            // below, while mainGroup is created without a layout.
            TableLayoutBuilder tableLayout = new TableLayoutBuilder(new PropertiesLayoutBuilder());
            Define(e => e.Entity.Accounts).SetPropertyOrder(++order).SetLookupDisplayProperty<Account2Auth>(e => e.Master.Description).SetDisplayName(SR.Accounts);
            // The descriptor is kept in a variable so the lookup filter, built on the next lines,
            // can be attached to it afterwards.
            PropertyMetadataDescriptor delegatorsDescr = Define(e => e.Entity.Delegators).SetPropertyOrder(++order);
            EntityFilterParametersBuilder<Employee2Auth, int> delegatorsFilter = new EntityFilterParametersBuilder<Employee2Auth, int>();
            // The Delegators lookup is restricted to Employee2Auth rows whose Delegator equals the
            // string "true".
            delegatorsFilter.Add(entity => entity.Delegator, FilterOperator.Equal, "true");
            delegatorsDescr
                .SetLookupPropertyFilters(delegatorsFilter)
                .SetDisplayName(SR.Delegators);
            PropertyGroup delegateesMode = new PropertyGroup(() => SR.DelegateeMode, tableLayout);
            // DelegateeMode is shown as an enum choice with its label suppressed, alone in its own
            // group.
            Define(e => e.Entity.DelegateeMode).SetPropertyOrder(++order).SetEnumChoice().SetLabelSupress().SetGroup(delegateesMode);
            PropertyGroup delegateesFirstSignature = new PropertyGroup(() => SR.DelegateesFirstSignature, tableLayout);
            PropertyMetadataDescriptor firstSignatureDescr = Define(e => e.Entity.DelegateesFirstSingature).SetPropertyOrder(++order).SetGroup(delegateesFirstSignature);
            EntityFilterParametersBuilder<Employee2Auth, int> firstSignatureFilter = new EntityFilterParametersBuilder<Employee2Auth, int>();
            // The first-signature lookup filters Employee2Auth on Delegatee equals "true"; the
            // second-signature block below repeats the same condition.
            firstSignatureFilter.Add(entity => entity.Delegatee, FilterOperator.Equal, "true");
            firstSignatureDescr.SetLookupPropertyFilters(firstSignatureFilter);
            // The group picker gets extra "mode-depend" and "hidden" HTML attributes added to any
            // existing ones. It is rendered as a multi-select list box typed as
            // ISet<EmployeeGroup>, with a detail grid listing each group's Employees.
            Define(e => e.Entity.DelegateeFirstSignGroup).SetPropertyOrder(++order).SetGroup(delegateesFirstSignature)
                .SetAdditionalHtmlAttributes(new { mode = "mode-depend", visibility = "hidden" }, AdditionType.AddToExisting, true)
                .SetMultiSelectListBox(typeof(ISet<EmployeeGroup>))
                .SetDetailGrid<EmployeeGroup>(u => u.Employees);
            Define(e => e.Entity.FirstSignatureType).SetPropertyOrder(++order).SetGroup(delegateesFirstSignature).SetLookupDisplayProperty<SignatureType>(s => s.Code);
            PropertyGroup delegateesSecondSignature = new PropertyGroup(() => SR.DelegateesSecondSignature, tableLayout);
            PropertyMetadataDescriptor secondSignatureDescr = Define(e => e.Entity.DelegateesSecondSignature).SetPropertyOrder(++order).SetGroup(delegateesSecondSignature);
            EntityFilterParametersBuilder<Employee2Auth, int> secondSignatureFilter = new EntityFilterParametersBuilder<Employee2Auth, int>();
            secondSignatureFilter.Add(entity => entity.Delegatee, FilterOperator.Equal, "true");
            secondSignatureDescr.SetLookupPropertyFilters(secondSignatureFilter);
            // The same setup as the first-signature group, applied to the second signature's group
            // property.
            Define(e => e.Entity.DelegateeSecondSignGroup).SetPropertyOrder(++order).SetGroup(delegateesSecondSignature)
                .SetAdditionalHtmlAttributes(new { mode = "mode-depend", visibility = "hidden" }, AdditionType.AddToExisting, true)
                .SetMultiSelectListBox(typeof(ISet<EmployeeGroup>))
                .SetDetailGrid<EmployeeGroup>(u => u.Employees);
            Define(e => e.Entity.SecondSignatureType).SetPropertyOrder(++order).SetGroup(delegateesSecondSignature).SetLookupDisplayProperty<SignatureType>(s => s.Code);
            // Types is configured through ConfigureOperations at the next order value, 14, with
            // three true flags.
            this.ConfigureOperations(e => e.Entity.Types, ++order, true, true, true);
            // Description and Id are hidden inputs, outside any group and without a display order.
            Define(e => e.Entity.Description).SetHiddenInput();
            Define(e => e.Entity.Id).SetHiddenInput();
        }

        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            // The argument is checked before the base call, so a null model never reaches
            // base.InitializeActions.
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            base.InitializeActions(model, customAvailability);

            model.SetPanelPlacement(ActionPanelPlacement.Top);
            // The action references SaveTemplateDouble with a null argument, needs no selection,
            // and is always available. Its handler is the OpenSaveTemplateDialog function on the
            // client module instance.
            model.AddCardAction<AccAuthDoubleSignatureBatchCreateController>(c => c.SaveTemplateDouble(null))
                .SetSelectionType(ActionSelectionType.None)
                .SetAvailabilityMode(AvailabilityMode.Always)
                .SetActionHtmlId("actionSaveTemplate")
                .SetClientFunction("braderex.moduleData[\"braderex.SaveTemplate\"].instance.OpenSaveTemplateDialog");
        }
    }
}

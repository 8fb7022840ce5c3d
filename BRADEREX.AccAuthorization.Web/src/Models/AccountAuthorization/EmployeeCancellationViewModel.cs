/*
 * Configures the card for deactivating an Employee2Auth record and lays out what that deactivation
 * will affect. InitializeCustomDisplay runs the base setup and then CommonViewModel.
 * CommonViewModel defines groups for the employee's details, delegations to cancel, letters moved
 * to inconsistent, delegations and draft letters to delete, and delegations where the employee is
 * a delegator. Most of these are read-only lists with notes, while a few flags and the
 * new-delegators lookup stay editable. That lookup is filtered to delegator employees and linked
 * to the card's Id.
 */
namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
    using SR = BRADEREX.AccAuthorization.Web.SR;
    using BRADEREX.AccAuthorization.BL.Delegation;
    using BRADEREX.AccAuthorization.BL.Letters;
    using BRADEREX.AccAuthorization.BL.Setup;
    using BRADEREX.GeneralSetup.Web.Models.Employee;
    using MiroLin.BL;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Tools;
    using MiroLin.Web.Models;
    using MiroLin.Web.ViewModels;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
    using System;
    using System.ComponentModel.DataAnnotations;
    using BRADEREX.GeneralSetup.BL;
    using MiroLin.Tech.BL.Localization;

    public class EmployeeCancellationViewModel : DeactivationExtenderViewModelConfigurator<Employee2AuthDeactivationViewModel, EmployeeDeactivationViewModel, Employee2Auth, int>
    {
        protected override void InitializeCustomDisplay()
        {
            // Base setup runs first, so the definitions in CommonViewModel are applied after
            // whatever the base has configured.
            base.InitializeCustomDisplay();
            CommonViewModel();
        }

        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            model.SetPanelPlacement(ActionPanelPlacement.Top);
        }

        private void CommonViewModel()
        {
            // Group titles are passed as lambdas, so the resource string is read whenever the
            // group name is requested rather than once here.
            PropertyGroup employeeInformation = new PropertyGroup(() => SR.EmployeeInformation);

            // Each Define gets its order from a GetIndex() call made in sequence, so moving a
            // block changes the value that it and every later property receive. Name and position
            // are disabled and shown only for reference.
            Define(e => e.EmployeeName).SetPropertyOrder(GetIndex()).SetDisabled()
                .SetGroup(employeeInformation).SetDisplayName(SR.EmployeeName);

            Define(e => e.EmployeePosition).SetPropertyOrder(GetIndex()).SetDisabled()
                .SetGroup(employeeInformation).SetDisplayName(SR.EmployeePosition);

            PropertyGroup delegationsToCancel = new PropertyGroup(() => SR.DelegationsToCancel);

            // Notes are shown as multiline text with no label and carry the "readonly-notes" CSS
            // class. The class name is written as @class because class is a C# keyword.
            Define(e => e.CancelDelegationsNotes).SetPropertyOrder(GetIndex())
                .SetGroup(delegationsToCancel).SetDataType(DataType.MultilineText)
                .SetLabelSupress().SetReadOnly().SetAdditionalHtmlAttributes(new
                {
                    @class = "readonly-notes"
                });

            Define(e => e.DelegationsToCancel).SetPropertyOrder(GetIndex())
                .SetGroup(delegationsToCancel).SetReadOnly();

            PropertyGroup lettersToMoveToInconsistent =
                new PropertyGroup(() => SR.LettersToMoveToInconsistent);

            Define(e => e.InconsistentLetters).SetPropertyOrder(GetIndex())
                .SetGroup(lettersToMoveToInconsistent).SetReadOnly();

            PropertyGroup delegationsToDelete = new PropertyGroup(() => SR.DelegationsToDelete);

            Define(e => e.DeleteDelegationsNotes).SetPropertyOrder(GetIndex())
                .SetGroup(delegationsToDelete).SetDataType(DataType.MultilineText)
                .SetLabelSupress().SetReadOnly().SetAdditionalHtmlAttributes(new
                {
                    @class = "readonly-notes"
                });

            Define(e => e.DelegationsToDelete).SetPropertyOrder(GetIndex())
                .SetGroup(delegationsToDelete).SetReadOnly();

            // Unlike the lists in this group, this flag is not set read-only, so the user can
            // change it on the card.
            Define(e => e.DeleteDelegation).SetPropertyOrder(GetIndex()).SetGroup(delegationsToDelete)
                .SetDisplayName(SR.DeleteDelegations);

            PropertyGroup draftLettersToDelete = new PropertyGroup(() => SR.DraftLettersToDelete);

            Define(e => e.LetterNotes).SetPropertyOrder(GetIndex())
                .SetGroup(draftLettersToDelete).SetDataType(DataType.MultilineText).SetLabelSupress()
                .SetReadOnly().SetAdditionalHtmlAttributes(new
                {
                    @class = "readonly-notes"
                });

            Define(e => e.DraftLetters).SetPropertyOrder(GetIndex())
                .SetGroup(draftLettersToDelete).SetReadOnly();

            // Like DeleteDelegation, this flag stays editable while the draft-letter list above it
            // is read-only.
            Define(e => e.DeleteDraftLetters).SetPropertyOrder(GetIndex()).SetGroup(draftLettersToDelete)
                .SetDisplayName(SR.DeleteDraftLetters);

            PropertyGroup delegationsWithDelegator = new PropertyGroup(() => SR.DelegationsWithDelegator);

            Define(e => e.DelegationsWhereEmpAsDelegator).SetPropertyOrder(GetIndex()).SetReadOnly().SetGroup
                (delegationsWithDelegator);

            // Editable flag, grouped with the delegator delegations and the new-delegators lookup
            // below.
            Define(e => e.IsRecreatedWithNewDelegators).SetPropertyOrder(GetIndex())
                .SetGroup(delegationsWithDelegator).SetDisplayName(SR.IsRecreatedWithNewDelegators);

            // The descriptor is kept in a variable because its lookup filters are set after the
            // filter builder is prepared.
            PropertyMetadataDescriptor newDelegatorsLookup = Define(e => e.NewDelegators).SetPropertyOrder(GetIndex()).
                SetGroup(delegationsWithDelegator);

            var filterParameters = new EntityFilterParametersBuilder<Employee2Auth, int>();
            // Limits the lookup rows to Employee2Auth records whose Delegator equals true, with
            // the value given as the string "true".
            filterParameters.Add(entity => entity.Delegator, FilterOperator.Equal,
                @"true");
            // The filter value is taken from the card at lookup time, so it follows the Id of the
            // employee being deactivated.
            newDelegatorsLookup.SetLookupPropertyFilters(filterParameters)
                .SetPropertyFilteredBy(PropertyPathInfo.Create((Employee2AuthDeactivationViewModel m) => m.Id), PropertyPathInfo.Create((Employee2Auth e) => e.Id));
        }
    }
}

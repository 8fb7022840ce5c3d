/*
 * View model and validator for deactivating an Employee2Auth keyed by int. Initialize reads the
 * employee's first name and position from Master. An IEmployeeCancelationHelper taken from the
 * container loads the delegations to cancel, the inconsistent letters, the delegations to delete,
 * the draft letters and the delegations where the employee is delegator. It sets the flags to true
 * and leaves NewDelegators null. Convert2BlModel passes the three flags and the chosen new
 * delegators to the business model. EmployeeCancellationValidator requires a non-empty set of new
 * delegators that excludes the employee being deactivated whenever recreation applies.
 */
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Letters;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.Employee;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Web.Models;
using MiroLin.Web.Models.Validation;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModels;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
    public class Employee2AuthDeactivationViewModel : DeactivationExtenderViewModel
        <EmployeeDeactivationViewModel, Employee2Auth, int, Employee2AuthDeactivationModel>
    {
        public virtual ISet<AccAuth> DelegationsToCancel { get; set; }

        public virtual ISet<AccAuthLetter> InconsistentLetters { get; set; }

        public virtual ISet<AccAuth> DelegationsWhereEmpAsDelegator { get; set; }

        /// <summary>
        /// When true, the delegations where this employee is delegator are recreated with
        /// NewDelegators; the validator demands a choice only in that case.
        /// </summary>
        public virtual bool IsRecreatedWithNewDelegators { get; set; }

        /// <summary>
        /// Left null by Initialize, so validation fails if recreation applies and the user picks
        /// nobody.
        /// </summary>
        public virtual ISet<Employee2Auth> NewDelegators { get; set; }

        public virtual ISet<AccAuth> DelegationsToDelete { get; set; }

        public virtual bool DeleteDelegation { get; set; }

        public virtual ISet<AccAuthLetter> DraftLetters { get; set; }

        public virtual bool DeleteDraftLetters { get; set; }

        public virtual string EmployeeName { get; set; }

        public virtual PositionType EmployeePosition { get; set; }

        public virtual string CancelDelegationsNotes { get; set; } = SR.CancelDelegationsNotes;

        public virtual string DeleteDelegationsNotes { get; set; } = SR.DeleteDelegationsNotes;

        public virtual string LetterNotes { get; set; } = SR.LetterNotes;

        /// <summary>
        /// Unlike the account variant, this also carries the recreation choice and the selected
        /// delegators to the business model.
        /// </summary>
        public override Employee2AuthDeactivationModel Convert2BlModel()
        {
            Employee2AuthDeactivationModel modelInstance = base.Convert2BlModel();
            modelInstance.DeleteDelegation = DeleteDelegation;
            modelInstance.DeleteDraftLetters = DeleteDraftLetters;
            modelInstance.IsRecreatedWithNewDelegators = IsRecreatedWithNewDelegators;
            modelInstance.NewDelegators = NewDelegators;
            return modelInstance;
        }

        public override void Initialize(IEntity entity)
        {
            base.Initialize(entity);

            var instance = entity as Employee2Auth;
            // For another entity type or a missing Master, every property set below keeps its
            // default: null sets and false flags.
            if (instance == null || instance.Master == null)
            {
                return;
            }

            IocContainer.UseObjectOfType<IEmployeeCancelationHelper>(cancelHelper =>
            {
                var id = instance.Id;
                EmployeeName = instance.Master.Contact.Person.First;
                EmployeePosition = instance.Master.Position;
                DelegationsToCancel = cancelHelper.GetDelegationsToCancel(id);
                InconsistentLetters = cancelHelper.GetInconsistentLetters(id);
                DelegationsToDelete = cancelHelper.GetDelegationsToDelete(id);
                DraftLetters = cancelHelper.GetDraftLetters(id);
                // Chained assignment turns both delete flags on.
                DeleteDelegation = DeleteDraftLetters = true;
                DelegationsWhereEmpAsDelegator = cancelHelper.GetDelegationsWhereEmpAsDelegator(id);
                IsRecreatedWithNewDelegators = true;
                NewDelegators = null;
            });
        }

        public override void MapToModel()
        {

        }
    }


    /// <summary>
    /// Runs for presentation only and checks that the new-delegator choice is consistent.
    /// </summary>
    public class EmployeeCancellationValidator : ValidationDefEx<Employee2AuthDeactivationViewModel>
    {
        public EmployeeCancellationValidator()
        {
            ValidateInstance.ByForPresentationOnly<Employee2AuthDeactivationViewModel>((model, validationContext) =>
            {
                // Passes at once when recreation is off, or when there is nothing to recreate. For
                // example, a true flag with an empty DelegationsWhereEmpAsDelegator returns true
                // without looking at NewDelegators.
                if (model.IsRecreatedWithNewDelegators == false
                    || model.IsRecreatedWithNewDelegators&& (model.DelegationsWhereEmpAsDelegator == null|| model.DelegationsWhereEmpAsDelegator.Count == 0))
                {
                    return true;
                }

                // The checks accumulate into isValid instead of returning early, so every failing
                // rule adds its own message.
                bool isValid = true;
                if (model.NewDelegators == null || model.NewDelegators.Count == 0)
                {
                    isValid = false;
                    validationContext.AddInvalid<Employee2AuthDeactivationViewModel, ISet<Employee2Auth>>(
                        SR.EmptyListOfNewDelegators,
                        deleg => deleg.NewDelegators);
                    
                }

                if (model.NewDelegators != null)
                {
                    // Reloads the deactivated employee by the view model's Id with its first-level
                    // relations. Contains then tests it against the chosen set, using that set's
                    // equality for Employee2Auth.
                    Employee2Auth currentEmployee = IocContainer.Get<IRepository<Employee2Auth, int>>().Get(model.Id, EagerLoadingMode.FirstLevelRelations);
                    if (model.NewDelegators.Contains(currentEmployee))
                    {
                        isValid = false;
                        validationContext.AddInvalid<Employee2AuthDeactivationViewModel, ISet<Employee2Auth>>(
                            SR.EmployeeCancellationValidationWarning, deleg => deleg.NewDelegators);

                    }
                }

                // Any added message makes this false, and each message is attached to the
                // NewDelegators property.
                return isValid;
            });
        }
    }
}

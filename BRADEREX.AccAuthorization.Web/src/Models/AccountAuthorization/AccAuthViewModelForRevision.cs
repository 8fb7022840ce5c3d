/*
 * Sets up the revision card for AccAuth records and defines the objects used for batch creation.
 * AccAuthViewModelForRevision lays out the card in three tabs. InitializeCustomDisplay runs the
 * base setup and then CommonViewModel, which places each field in a group and tab, gives it its
 * position, and sets its lookups and disabled or hidden state. InitializeActions puts the action
 * panel at the bottom and adds a close action. AccAuthBatchCreator is an entity marked NonMapped
 * whose Init fills it from a BatchCreationTemplate; OperationTemplateView holds its operation
 * rows, and its validator requires a signature on each row.
 */
using MiroLin.Web.ViewModelConfiguration;
using BRADEREX.AccAuthorization.BL;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.AccAuthorization.Web.Controllers;
using System;
using System.ComponentModel;
using MiroLin.BL.Localization;
using MiroLin.Web.Models;
using MiroLin.BL;
using System.Collections.Generic;
using MiroLin.BL.Validation;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using GeneralSRInternal = BRADEREX.GeneralSetup.Web.SR;

namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{

    /// <summary>
    /// Describes how AccAuth fields appear on the revision card; it only defines the layout and
    /// holds no state of its own.
    /// </summary>
    public class AccAuthViewModelForRevision : ViewModelConfigurator<AccAuth, long>
                                      
    {        

        protected override void InitializeCustomDisplay()
        {
            // The base setup runs first, so the definitions made in CommonViewModel are applied
            // after it.
            base.InitializeCustomDisplay();           
            CommonViewModel();
        }

        private void CommonViewModel()
        {
            // All three pages belong to this one PageGroup. The post-increment gives main order 0,
            // operation order 1 and additional info order 2.
            var tabs = new PageGroup(0);            
            var orderPage = 0;
            var pageMain = new Page(() => SR.Delegators, orderPage++);
            var pageOperation = new Page(() => SR.Operation, orderPage++);
            var pageAdditionalInfo = new Page(() => GeneralSRInternal.AdditionalInfo, orderPage++);

            // One counter sets the order of every property across all groups and pages. It runs
            // from Delegators at 0 and PackCode at 1 through OriginTemplateDescription at 15, so
            // inserting a Define in the middle shifts every later position.
            var orderProperty = 0;
            var groupEmployee = new PropertyGroup(() => SR.Delegators, true);
            
            // The lookup offers only Employee2Auth entries whose Delegator property equals the
            // filter value "true". The filter value is given as a string, not a bool.
            Define(e => e.Entity.Delegators).SetPropertyOrder(orderProperty++).SetGroup(groupEmployee)
                 .SetPageToGroup(tabs, pageMain).SetLookupPropertyFilters(new EntityFilterParametersBuilder<Employee2Auth, int>().Add(entity => entity.Delegator, FilterOperator.Equal, "true"));
            
            var groupMain = new PropertyGroup(() => GeneralSRInternal.GeneralInfo, true);

            // PackCode is shown but disabled, so it cannot be edited on this card.
            Define(e => e.Entity.PackCode)    
                .SetDisabled().SetPageToGroup(tabs, pageMain)
                 .SetPropertyOrder(orderProperty++).SetGroup(groupMain);
         
            // Notes uses a Kendo editor instead of a plain text box.
            Define(e => e.Entity.Notes)
                .SetKendoEditor()
                 .SetPropertyOrder(orderProperty++).SetGroup(groupMain)
                .SetPageToGroup(tabs, pageMain);

            Define(e => e.Entity.Account)
              .SetLookupDisplayProperty<Account2Auth>(e => e.Master.Description)
              .SetPageToGroup(tabs, pageMain)
              .SetPropertyOrder(orderProperty++).SetGroup(groupMain);

            // The lookup shows each employee's first, middle and last names joined by spaces
            // through the "{0} {1} {2}" format. The list is filtered to entries whose Delegatee
            // property is "true".
            Define(e => e.Entity.Delegatee)
               .SetLookupDisplayProperty<Employee2Auth>("{0} {1} {2}", e => e.Master.Contact.Person.First, e => e.Master.Contact.Person.Middle, e => e.Master.Contact.Person.Last)
               .SetLookupPropertyFilters(new EntityFilterParametersBuilder<Employee2Auth, int>().Add(entity => entity.Delegatee, FilterOperator.Equal, "true"))
               .SetPageToGroup(tabs, pageMain)
               .SetPropertyOrder(orderProperty++).SetGroup(groupMain);

            Define(e => e.Entity.Signature).SetLookupDisplayProperty<SignatureType>(e => e.Description)
                 .SetPageToGroup(tabs, pageMain)
                 .SetPropertyOrder(orderProperty++).SetGroup(groupMain);

            Define(e => e.Entity.StartDate)
                   .SetPageToGroup(tabs, pageMain)
                 .SetPropertyOrder(orderProperty++).SetGroup(groupMain);

            Define(e => e.Entity.EndDate)
                 .SetPageToGroup(tabs, pageMain)
                    .SetPropertyOrder(orderProperty++).SetGroup(groupMain);
          
            // This group title comes from BL.SR, unlike most titles here, which come from the web
            // SR or GeneralSRInternal.
            var groupLimit = new PropertyGroup(() => BL.SR.Amount, true);
            
            Define(e => e.Entity.LimitMin)
                 .SetGroup(groupLimit)
                  .SetPropertyOrder(orderProperty++)
                   .SetPageToGroup(tabs, pageOperation);

            Define(e => e.Entity.LimitMax)
                .SetGroup(groupLimit)
                  .SetPropertyOrder(orderProperty++)
                   .SetPageToGroup(tabs, pageOperation);

            var groupOperationLimit = new PropertyGroup(() => SR.OperationLimit, true);           

            // Currencies are shown by their Id, not by a description.
            Define(e => e.Entity.Currency)
                  .SetLookupDisplayProperty<Currency>(e => e.Id)
                .SetGroup(groupOperationLimit)
                  .SetPropertyOrder(orderProperty++)
                  .SetPageToGroup(tabs, pageOperation);

            Define(e => e.Entity.Period)
                  .SetGroup(groupOperationLimit)
                  .SetPropertyOrder(orderProperty++)
                  .SetPageToGroup(tabs, pageOperation);

            var groupOperation = new PropertyGroup(() => SR.Operation, true);

            Define(e => e.Entity.OperationType)
               .SetLookupDisplayProperty<AccountOperationType>(e => e.Description)
               .SetGroup(groupOperation).SetPropertyOrder(orderProperty++).SetPageToGroup(tabs, pageOperation);


            var groupAdditional = new PropertyGroup(() => GeneralSRInternal.AdditionalInfo, true);

            // The last three visible fields are disabled and sit on the additional-info page.
            Define(e => e.Entity.CreationDate).SetDisabled().SetGroup(groupAdditional)
                .SetPropertyOrder(orderProperty++)
                .SetPageToGroup(tabs, pageAdditionalInfo);

            Define(e => e.Entity.Status).SetDisabled().SetGroup(groupAdditional)
                .SetPropertyOrder(orderProperty++)
                .SetPageToGroup(tabs, pageAdditionalInfo);

            Define(m => m.Entity.OriginTemplateDescription).SetDisabled().SetGroup(groupAdditional)
                .SetPropertyOrder(orderProperty++)
                .SetPageToGroup(tabs, pageAdditionalInfo);

            // EmpGroup and Id are rendered as hidden inputs, so they go with the form without
            // being shown.
            Define(m => m.Entity.EmpGroup).SetHiddenInput();

            Define(m => m.Entity.Id).SetHiddenInput();
        }
   
        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            // The null check runs before the base call, so a null model fails here and never
            // reaches the base.
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            // The base is always given 64 as the availability, whatever customAvailability value
            // the caller passed.
            base.InitializeActions(model, 64);

            model.SetPanelPlacement(ActionPanelPlacement.Bottom);
            // The close action is registered through an expression on
            // AccAuthController.CloseSingle and given availability mode 2.
            model.AddCardAction<AccAuthController>(c => c.CloseSingle(0))
                .SetAvailabilityMode(2);
        }
        
    }


    /// <summary>
    /// Holds the inputs for creating AccAuth records in a batch. It is marked NonMapped and pulls
    /// resource text from three SR classes.
    /// </summary>
    [DisplayEntityName("AccAuthBatchCreator", typeof(SR))]
    [DisplayResource(typeof(BL.SR), typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
    [NonMapped]
    public class AccAuthBatchCreator : Entity<long>, IBatchCreator    
    {
        public AccAuthBatchCreator()
        {
            // StartDate defaults to the current UTC time when the object is constructed.
            StartDate = DateTimeHelper.UtcNow;
        }

        /// <summary>
        /// Init merges data from the template rather than replacing it. Accounts and delegators
        /// already in the sets stay, and entries that are equal under set equality are not added
        /// twice. Notes, Description and Document are overwritten with the template's values. A
        /// null template throws before anything changes.
        /// </summary>
        public void Init(BatchCreationTemplate template)
        {
            if (template == null)
                throw new ArgumentNullException(nameof(template));

            Accounts.UnionWith(template.Accounts);
            Delegators.UnionWith(template.Delegators);
            foreach (var type in template.Types)
            {
                // Each template row is copied field by field into a new OperationTemplateView, so
                // the template's own objects are never placed in this creator. The row is added
                // through the Types getter, which sets up the master-detail relation.
                Types.Add(new OperationTemplateView
                {
                    Currency = type.Currency,
                    LimitMax = type.LimitMax,
                    LimitMin = type.LimitMin,
                    Signature = type.Signature,
                    OperationType = type.OperationType,
                    Period = type.Period
                });
            }            

            Notes = template.Notes;
            Description = template.Description;
            Document = template.Document;
        }
        
        public virtual string Description { get; set; }

        public virtual string PackCode { get; set; }

        public virtual DateTime StartDate { get; set; }

        public virtual DateTime? EndDate { get; set; }

        public virtual BatchDelegateeMode DelegateeMode { get; set; }

        private ISet<Employee2Auth> _delegatees;
        public virtual ISet<Employee2Auth> Delegatees
        {
            // The set is created empty on first read, so this getter never returns null unless the
            // setter was given null. The same pattern is used for DelegateeGroups, Accounts and
            // Delegators.
            get { return _delegatees ?? (_delegatees = new HashSet<Employee2Auth>()); }
            set { _delegatees = value; }
        }


        private ISet<EmployeeGroup> _delegateeGroups;
        public virtual ISet<EmployeeGroup> DelegateeGroups
        {
            get { return _delegateeGroups ?? (_delegateeGroups = new HashSet<EmployeeGroup>()); }
            set { _delegateeGroups = value; }
        }
      
        private ISet<OperationTemplateView> _types;
        private EventedSetWrapper<OperationTemplateView> _wrappedTypes;
        public virtual ISet<OperationTemplateView> Types
        {
            get
            {
                // Both backing fields are passed by ref so the helper can create or replace the
                // set and its evented wrapper. This object is passed as the master of the
                // relation.
                return EventedCollectionExtensions.ConfigureRelationForMasterDetail<OperationTemplateView, int, AccAuthBatchCreator>(ref _types, ref _wrappedTypes, this);
            }
            set
            {
                // Assigning a set goes through SetContainer with the same two backing fields, so
                // the raw set and its wrapper stay paired.
                EventedCollectionExtensions.SetContainer<OperationTemplateView, AccAuthBatchCreator>(ref _types, ref _wrappedTypes, value, this);
            }
        }

        private ISet<Account2Auth> _accounts;
        public virtual ISet<Account2Auth> Accounts
        {
            get { return _accounts ?? (_accounts = new HashSet<Account2Auth>()); }
            set { _accounts = value; }
        }

        public virtual string Notes { get; set; }

        private ISet<Employee2Auth> _delegators;
        public virtual ISet<Employee2Auth> Delegators
        {
            get { return _delegators ?? (_delegators = new HashSet<Employee2Auth>()); }
            set { _delegators = value; }
        }

        public virtual Document Document { get; set; }
    }

    /// <summary>
    /// This empty subclass binds OperationInfoTemplate to AccAuthBatchCreator as the master type
    /// and is marked NonMapped.
    /// </summary>
    [NonMapped]
    public class OperationTemplateView : OperationInfoTemplate<AccAuthBatchCreator>
    {

    }

    public class OperationTemplateViewValidator : OperationInfoTemplateValidator<OperationTemplateView, AccAuthBatchCreator>
    {

        public OperationTemplateViewValidator()
        {
            // Signature must not be null. This rule is added on top of whatever
            // OperationInfoTemplateValidator already defines.
            Define(t => t.Signature).NotNullable();
        }

    }
}

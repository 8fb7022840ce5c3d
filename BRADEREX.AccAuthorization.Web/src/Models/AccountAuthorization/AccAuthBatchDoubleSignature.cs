/*
 * Holds the input for creating a batch of double-signature account authorizations, and is marked
 * NonMapped. The constructor stamps StartDate with the current UTC time. Init can then prefill the
 * batch from a BatchCreationTemplate by merging in its accounts and delegators and copying its
 * operation limit rows. Each plain set property creates an empty HashSet on first read, while
 * Types is built and wrapped through EventedCollectionExtensions with this batch as owner.
 * Delegatees for the first and second signature are kept apart, each as individual employees and
 * as employee groups.
 */
using BRADEREX.AccAuthorization.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Localization;
using System;
using System.Collections.Generic;

namespace BRADEREX.AccAuthorization.Web.Models.AccountAuthorization
{
    [DisplayResource(new Type[] { typeof(BRADEREX.GeneralSetup.BL.SR), typeof(BRADEREX.AccAuthorization.BL.SR), typeof(SR) })]
    [NonMapped]
    public class AccAuthBatchDoubleSignature : Entity<long>, IBatchCreator
    {
        public AccAuthBatchDoubleSignature() 
        {
            #region initialize
            // Init leaves StartDate alone, so a batch prefilled from a template still starts at
            // construction time.
            this.StartDate = DateTimeHelper.UtcNow;
            #endregion
        }

        // Both fields are passed by ref to EventedCollectionExtensions, which can create and keep
        // them, so assign them only through the Types property.
        private ISet<DoubleSignatureTemplateView> _types;
        private EventedSetWrapper<DoubleSignatureTemplateView> _wrappedTypes;

        private ISet<Account2Auth> _accounts;

        private ISet<Employee2Auth> _delegators;

        private ISet<Employee2Auth> _delegateesFirstSignature;

        private ISet<EmployeeGroup> _delegateeFirstSignGroup;
        private ISet<Employee2Auth> _delegateesSecondSinature;
        private ISet<EmployeeGroup> _delegateeSecondSignGroup;

        public void Init(BatchCreationTemplate template)
        {
            // The null check runs before any set is touched, so a failed call leaves the batch
            // unchanged.
            if (template == null)
                throw new ArgumentNullException(nameof(template));

            // UnionWith merges into what the sets already hold: earlier entries stay and items
            // already present are not added twice. With the default HashSet, a null template
            // collection throws ArgumentNullException here.
            Accounts.UnionWith(template.Accounts);
            Delegators.UnionWith(template.Delegators);

            // Each template row is copied into a new DoubleSignatureTemplateView and added through
            // the Types getter, so the batch gets its own rows rather than sharing the template's.
            // Calling Init twice adds a second copy of each row unless their equality treats the
            // copies as the same.
            foreach (var t in template.Types)
                this.Types.Add(new DoubleSignatureTemplateView()
                {
                    Currency = t.Currency,
                    LimitMax = t.LimitMax,
                    LimitMin = t.LimitMin,
                    OperationType = t.OperationType,
                    Period = t.Period
                });
            this.Notes = template.Notes;
            this.Description = template.Description;
            this.Document = template.Document;
        }

        public virtual string Description { get; set; }

        public virtual string PackCode { get; set; }

        public virtual DateTime StartDate { get; set; }

        public virtual DateTime? EndDate { get; set; }
        public virtual ISet<DoubleSignatureTemplateView> Types
        {
            get
            {
                return EventedCollectionExtensions.ConfigureRelationForMasterDetail<DoubleSignatureTemplateView, int, AccAuthBatchDoubleSignature>(ref _types, ref _wrappedTypes, this);
            }
            set
            {
                // A replacement set goes through SetContainer, not a plain assignment, so the
                // backing field and its wrapper change together with this batch as container.
                EventedCollectionExtensions.SetContainer<DoubleSignatureTemplateView, AccAuthBatchDoubleSignature>(ref _types, ref _wrappedTypes, value, this);
            }
        }
        public virtual ISet<Account2Auth> Accounts
        {
            get
            {
                // The getter never returns null: assigning null through the setter only makes the
                // next read start a fresh empty set.
                if (_accounts == null)
                    _accounts = new HashSet<Account2Auth>();
                return _accounts;
            }
            set
            {
                _accounts = value;
            }
        }
        public virtual string Notes { get; set; }

        public virtual ISet<Employee2Auth> Delegators
        {
            get
            {
                if (_delegators == null)
                    _delegators = new HashSet<Employee2Auth>();
                return _delegators;
            }
            set
            {
                _delegators = value;
            }
        }

        public virtual BatchDelegateeMode DelegateeMode { get; set; }

        public virtual ISet<Employee2Auth> DelegateesFirstSingature
        {
            get
            {
                if (_delegateesFirstSignature == null)
                    _delegateesFirstSignature = new HashSet<Employee2Auth>();
                return _delegateesFirstSignature;
            }
            set
            {
                _delegateesFirstSignature = value;
            }
        }

        // These groups sit alongside the individual employees in DelegateesFirstSingature, and
        // both sets are filled independently.
        public virtual ISet<EmployeeGroup> DelegateeFirstSignGroup
        {
            get
            {
                if (_delegateeFirstSignGroup == null)
                    _delegateeFirstSignGroup = new HashSet<EmployeeGroup>();
                return _delegateeFirstSignGroup;
            }
            set
            {
                _delegateeFirstSignGroup = value;
            }
        }

        public virtual ISet<Employee2Auth> DelegateesSecondSignature
        {
            get
            {
                if (_delegateesSecondSinature == null)
                    _delegateesSecondSinature = new HashSet<Employee2Auth>();
                return _delegateesSecondSinature;
            }
            set
            {
                _delegateesSecondSinature = value;
            }
        }

        public virtual ISet<EmployeeGroup> DelegateeSecondSignGroup
        {
            get
            {
                if (_delegateeSecondSignGroup == null)
                    _delegateeSecondSignGroup = new HashSet<EmployeeGroup>();
                return _delegateeSecondSignGroup;
            }
            set
            {
                _delegateeSecondSignGroup = value;
            }
        }

        public virtual SignatureType FirstSignatureType { get; set; }
        public virtual SignatureType SecondSignatureType { get; set; }

        public virtual Document Document { get; set; }
    }

    /// <summary>
    /// Row type for Types, with currency, limits, operation type and period coming from
    /// OperationInfoTemplate and this batch as owner type.
    /// </summary>
    [NonMapped]
    public class DoubleSignatureTemplateView : OperationInfoTemplate<AccAuthBatchDoubleSignature>
    {
        #region constructors
        public DoubleSignatureTemplateView() : base() { }
        #endregion
    }

    /// <summary>
    /// Adds no rules of its own, so every check on a limit row comes from
    /// OperationInfoTemplateValidator.
    /// </summary>
    public class DoubleSignatureTemplateViewValidator : OperationInfoTemplateValidator<DoubleSignatureTemplateView, AccAuthBatchDoubleSignature>
    {
        #region constructors
        public DoubleSignatureTemplateViewValidator() : base()
        { }
        #endregion
    }

}

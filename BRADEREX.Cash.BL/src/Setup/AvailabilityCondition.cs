/*
 * A versioned entity for an availability condition. It holds a code and description, a flow code,
 * and the account, bank, branch and company that place it through the best-match-with-company
 * interface. It also holds a set of rolling steps, kept in a raw set plus an evented wrapper.
 * Collection helpers manage both so that each step is bound to this condition as its master.
 */
using System.Collections.Generic;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tools;

using System.ComponentModel.DataAnnotations;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using BRADEREX.GeneralSetup.BL.BMT;

namespace BRADEREX.Cash.BL.Setup
{
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("AvailabilityCondition", typeof(SR))]
    [ClassId("3EFADD07-0D91-4FDE-A42B-95DBD81C2DED")]
    [EntityCategory(typeof(BankConditionCategory), EntityUsage.AllPossible)]
    public class AvailabilityCondition
        : EntityVersioned<long>, IBMTWithCompany<Account2Cash>
    {
        #region private members
        private ISet<AvailabCondRollingStep> _rlSteps;
        /// <summary>
        /// This wrapper is maintained together with _rlSteps by the helpers, and neither field is
        /// assigned directly in this class.
        /// </summary>
        private EventedSetWrapper<AvailabCondRollingStep> _wrappedRlSteps;
        #endregion
        #region Public properties

        public virtual string Code { get; set; }
        public virtual string Description { get; set; }

        public virtual FlowCode FlowCode { get; set; }

        public virtual Account2Cash Account { get; set; }
        public virtual Bank Bank { get; set; }
        public virtual BankBranch BankBranch { get; set; }
        public virtual Company Company { get; set; }
    
        [Display(Name = nameof(SR.RollingStep), ResourceType = typeof(SR))]
        public virtual ISet<AvailabCondRollingStep> RlSteps
        {
            // The getter passes both backing fields by ref to the master-detail helper, so the
            // helper can create or replace them. The steps are typed with an int key.
            get => EventedCollectionExtensions.ConfigureRelationForMasterDetail<AvailabCondRollingStep, int, AvailabilityCondition>(ref _rlSteps, ref _wrappedRlSteps, this);
            // The setter hands the new set and both fields to SetContainer instead of assigning
            // _rlSteps, so both fields are updated in one place.
            set => EventedCollectionExtensions.SetContainer<AvailabCondRollingStep, AvailabilityCondition>(ref _rlSteps, ref _wrappedRlSteps, value, this);
        }
        #endregion Public properties
    }

}

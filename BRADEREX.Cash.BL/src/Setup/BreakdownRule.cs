/*
 * A versioned breakdown-rule entity with a code, description, flow code, and account, bank, branch
 * and company links. Its rolling steps are held as a master-detail collection with this rule as
 * the master.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup
{
    [DisplayResource(typeof(GeneralSetup.BL.SR),typeof(SR))]
    [DisplayEntityName(nameof(SR.BreakdownRule), typeof(SR))]
    [ClassId("CAE65821-03C6-425A-AD15-81C56F8EED29")]
    [LookupEntity(false)]
    [EntityCategory(typeof(OtherSetupCategory), EntityUsage.AllPossible)]
    public class BreakdownRule : EntityVersioned<int>, IListEntity, IBMTWithCompany<Account2Cash>
    {
        /// <summary>
        /// Paired with _wrappedRlSteps. Both fields are passed by reference to the helpers in
        /// RlSteps, so any change to the steps should go through that property.
        /// </summary>
        private ISet<BreakdownRuleRollingStep> _rlSteps;
        private EventedSetWrapper<BreakdownRuleRollingStep> _wrappedRlSteps;

        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        public virtual FlowCode FlowCode { get; set; }
        public virtual Account2Cash Account { get; set; }
        public virtual Bank Bank { get; set; }
        public virtual BankBranch BankBranch { get; set; }
        public virtual Company Company { get; set; }
        
        [Display(Name = nameof(SR.RollingStep), ResourceType = typeof(SR))]
        public virtual ISet<BreakdownRuleRollingStep> RlSteps
        {
            // Each read hands both backing fields and this rule, as owner, to the helper.
            get => EventedCollectionExtensions.ConfigureRelationForMasterDetail<BreakdownRuleRollingStep, int, BreakdownRule>(ref _rlSteps, ref _wrappedRlSteps, this);
            // An assigned set goes through the same pair of fields rather than straight into
            // _rlSteps.
            set => EventedCollectionExtensions.SetContainer<BreakdownRuleRollingStep, BreakdownRule>(ref _rlSteps, ref _wrappedRlSteps, value, this);
        }
    }
}

using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.BankAccountAnalysis;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.Cash.BL.Setup
{
    /// <summary>
    /// Commission rule
    /// </summary>
    [DisplayResource(typeof(SR))]
    [ClassId("FF9E7140-9A84-4982-BB2E-B134CDF9524B")]
    [EntityCategory(typeof(BankConditionCategory), EntityUsage.AllPossible)]
    public class CommissionRule : EntityVersioned<int>, IDateRangeEntity, IBMTWithCompany<Account2Cash>
    {
        /// <inheritdoc />
        public virtual Account2Cash Account { get; set; }
        /// <inheritdoc />
        public virtual BankBranch BankBranch { get; set; }
        /// <inheritdoc />
        public virtual Bank Bank { get; set; }
        /// <inheritdoc />
        public virtual Company Company { get; set; }

        /// <summary>
        /// Commission
        /// </summary>
        public virtual Commission Commission { get; set; }

        /// <summary>
        /// Start date of the validity.
        /// </summary>
        public virtual DateTime? StartDate { get; set; }

        /// <summary>
        /// End date of the validity.
        /// </summary>
        public virtual DateTime? DateEnd { get; set; }

        /// <summary>
        /// Flow code for find commisions
        /// </summary>
        public virtual FlowCode Cmnflow { get; set; }

        /// <summary>
        /// Commission flow code
        /// </summary>
        public virtual ISet<FlowCode> FlowCodes { get; set; } = new HashSet<FlowCode>();
    }

    /// <summary>
    /// Create, read, update and delete rights for commission rules, shown under the commission rule
    /// settings node.
    /// </summary>
    [ClassId("D784B7F3-40DB-4832-B0C9-358FD3E364F7")]
    public class CommissionRuleRights : CrudRights<CommissionRule>
    {
        #region Overrides of CrudRights<CommissionRule>

        /// <summary>
        /// Name of corresponding default settings node
        /// </summary>
        public override string NodeName => SR.CommissionRule;

        #endregion Overrides of CrudRights<CommissionRule>
    }

    /// <summary>
    /// Connects the commission rule rights to CommissionRuleRepository for rules keyed by int.
    /// </summary>
    public class CommissionRuleRightDef : RepositoryFunctionalRightDef<CommissionRule, int, CommissionRuleRepository, CommissionRuleRights>
    { }

}

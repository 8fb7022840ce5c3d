/*
 * Describes a persisted, versioned rule that links a fee to a second fee, FeeOnFee, which is
 * charged when the first one is withheld. The rule is narrowed by account, company, bank, branch
 * and an optional date window. A rights definition joins the entity with its repository and with a
 * CRUD rights class whose node name is a localized title.
 */
using System;
using System.Linq.Expressions;
using JetBrains.Annotations;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Modularity;

namespace BRADEREX.Cash.BL.Setup
{
	using System;
	using System.ComponentModel.DataAnnotations;
	using System.Linq.Expressions;
	using JetBrains.Annotations;
	using MiroLin.BL;

	[DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR), typeof(SR))]
	[ClassId("6656DB75-48C7-4C4B-AF87-730803B7F50D")]

	[EntityCategory(typeof(BankConditionCategory), EntityUsage.AllPossible, false, 52)]
	public class FeeOnFeeIdentificationRule : EntityVersioned<int>, IBMTWithCompany<Account2Cash>
    {
        #region Nhib: Persistent Properties

        /// <summary>
        /// The fee whose withholding triggers this rule; the repository matches rules on its Id,
        /// and the validator requires it to be set.
        /// </summary>
        public virtual GeneralFee Fee { get; set; }

        /// <summary>
        /// The account must be set; the repository matches rules from its master account.
        /// </summary>
        [NotNull]
        public virtual Account2Cash Account { get; set; }

        public virtual Company Company { get; set; }

        public virtual Bank Bank { get; set; }

        public virtual BankBranch BankBranch { get; set; }

        /// <summary>
        /// A null start or end date leaves that side of the validity period open.
        /// </summary>
        public virtual DateTime? StartDate { get; set; }

        /// <summary>
        /// The repository's date test treats this end as inclusive, and the validator allows it to
        /// equal StartDate.
        /// </summary>
        [Display(Name = "DateEnd", ResourceType = typeof(BRADEREX.Cash.BL.SR))]
        public virtual DateTime? EndDate { get; set; }

        /// <summary>
        /// Комиссия, которую необходимо взимать при удержании комиссии <see cref="Fee"/>.
        /// </summary>
        public virtual GeneralFee FeeOnFee { get; set; }
        #endregion
    }

    /// <summary>
    /// Binds the entity, its int key, its repository and its rights class together; it adds no
    /// members of its own.
    /// </summary>
    public class FeeOnFeeIdentificationRuleRightDef : RepositoryFunctionalRightDef<FeeOnFeeIdentificationRule, int,
                                                                 FeeOnFeeIdentificationRuleRepository,
                                                                 FeeOnFeeIdentificationRuleRights>
    {
    }

    [ClassId("4C262F51-E1D3-4A84-AF77-8364E725DDD4")]
    public class FeeOnFeeIdentificationRuleRights : CrudRights<FeeOnFeeIdentificationRule>
    {
        public override String NodeName
        {
            // The rights node is labelled with the entity's localized name.
            get { return BRADEREX.Cash.BL.SR.FeeOnFeeIdentificationRule; }
        }
    }
}

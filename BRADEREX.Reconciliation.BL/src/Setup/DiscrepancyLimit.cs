/*
 * Defines the DiscrepancyLimit setup entity, versioned with a short id, which carries a code and
 * description, scoping references to currency, reconciliation account, bank, branch and company,
 * an applicability, an amount with its own currency, a percentage flag and a balancing GL type. An
 * empty full-text container and a CRUD rights class listed under the DiscrepancyLimit node go with
 * it.
 */
using AutoMapper.Configuration.Annotations;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;
using NHibernate.Mapping.ByCode;
using MiroLin.BL;
using MiroLin.BL.Attributes;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.RecEngine;
using NHibernate.Linq;
using System;
using System.ComponentModel.DataAnnotations;
using MiroLin.Tools;
using BRADEREX.Reconciliation.BL.Modularity;
using NHibernate.Envers.Configuration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.Reconciliation.BL.Setup
{
    using Type = System.Type;

    /// <summary>
    /// Implements IBMTWithCompany with Account2Rec, so Account holds the reconciliation extension
    /// rather than the base Account.
    /// </summary>
    [DisplayResource(typeof(SR))]
    [DisplayEntityName(nameof(DiscrepancyLimit), typeof(SR))]
    [ClassId("D0481F7D-6A8B-4EAF-939C-351E7D7172D2")]
    [EntityCategory(typeof(SetupRecCategoryRec), EntityUsage.AllPossible, false, 20)]
    public class DiscrepancyLimit : EntityVersioned<short>, IDiscrepancyLimitBase, IBMTWithCompany<Account2Rec>
    {
        #region Properties
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        public virtual Currency Currency { get; set; }
        public virtual Account2Rec Account { get; set; }

        [Display(Name = nameof(BRADEREX.GeneralSetup.BL.SR.Bank), ResourceType = typeof(BRADEREX.GeneralSetup.BL.SR))]
        public virtual Bank Bank { get; set; }
        public virtual BankBranch BankBranch { get; set; }
        public virtual Company Company { get; set; }
        public virtual DiscrepancyApplicability ApplicableIn { get; set; }
        [Display(Name = nameof(BRADEREX.GeneralSetup.BL.SR.CounterValueAmountCurrency), ResourceType = typeof(BRADEREX.GeneralSetup.BL.SR))]
        public virtual Currency AmntCcy { get; set; }
        /// <summary>
        /// The attribute names AmntCcy by string, so renaming that property requires changing this
        /// argument; AmntCcy is distinct from the Currency property above.
        /// </summary>
        [AmountForCurrency("AmntCcy")]
        public virtual decimal Amount { get; set; }

        public virtual bool IsPercentage { get; set; }

        public virtual GlType BalancingGlType { get; set; }

        #endregion
    }

    public class DiscrepancyLimitFTFields : FullTextFieldsContainer<DiscrepancyLimit>
    {
    }


    [ClassId("2E0934C8-5BFC-4EC0-ADFB-57F5ADA2966D")]
    public class DiscrepancyLimitRights : CrudRights<DiscrepancyLimit>
    {
        /// <summary>
        /// The rights node is labelled with the DiscrepancyLimit string from SR.
        /// </summary>
        public override string NodeName => SR.DiscrepancyLimit;
    }
}

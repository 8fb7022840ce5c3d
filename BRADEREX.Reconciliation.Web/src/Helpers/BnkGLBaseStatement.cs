/*
 * Defines an abstract record that carries the bank side (Bnk fields) and the general-ledger side
 * (Gl fields) of a reconciliation statement row, together with its account, result type,
 * reconciled state, amounts and dates. A generic NHibernate class mapping, closed over each
 * concrete subtype, marks that type with NotMapped and excludes the account master's Id and Code
 * paths by root. An abstract filter validator accepts every non-null filter.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace BRADEREX.Reconciliation.Web.Helpers
{
    /// <summary>
    /// Every property is virtual, which NHibernate needs to build lazy-loading proxies for the
    /// concrete subtypes.
    /// </summary>
    [DisplayResource(typeof (BRADEREX.Reconciliation.BL.SR), typeof (SR))]
    [DisplayEntityName("BnkGlStatement", typeof (SR))]
    public abstract class BnkGLBaseStatement : Entity<long>
    {
        public virtual EntriesToSearch EntriesToSearch { get; set; }

        public virtual Account2Rec Account { get; set; }

        [Display(Name = "BnkGlResultType", ResourceType = typeof (SR))]
        public virtual RcnTypeExtended ResTp { get; set; }

        [Display(Name = "RecState", ResourceType = typeof (MiroLin.Tech.BL.SR))]
        public virtual ReconciledEntityState RcnStateFromEntry { get; set; }

        public virtual decimal Amount { get; set; }
        public virtual decimal TrnAmount { get; set; }

        [Display(Name = "QfBnkIsDebit", ResourceType = typeof (SR))]
        public virtual bool BnkIsDebit { get; set; }

        [Display(Name = "QfGlIsDebit", ResourceType = typeof (SR))]
        public virtual bool GlIsDebit { get; set; }

        public virtual BnkStatementType BTC { get; set; }
        public virtual GlType GlType { get; set; }

        [Display(Name = "QfBnkChequeNb", ResourceType = typeof (SR))]
        public virtual string BnkChequeNB { get; set; }

        [Display(Name = "QfBnkDocumentNb", ResourceType = typeof (SR))]
        public virtual string BnkDocumentNB { get; set; }

        [Display(Name = "QfBnkDescription", ResourceType = typeof (SR))]
        public virtual string BnkDescription { get; set; }

        [Display(Name = "QfGlChequeNb", ResourceType = typeof (SR))]
        public virtual string GlChequeNB { get; set; }

        [Display(Name = "QfGlDocumentNb", ResourceType = typeof (SR))]
        public virtual string GlDocumentNB { get; set; }

        [Display(Name = "QfGlDescription", ResourceType = typeof (SR))]
        public virtual string GlDescription { get; set; }

        [Display(Name = "QfGlVoucherNo", ResourceType = typeof (SR))]
        public virtual string GlVoucherNo { get; set; }

        [Display(Name = "GlBnkTrnDate", ResourceType = typeof (SR))]
        public virtual DateTime TrnDate { get; set; }

        public virtual DateTime ValueDate { get; set; }
        public virtual DateTime CreationDateTime { get; set; }

        public virtual RcnBnkGl2Bnk Results { get; set; }
    }

    /// <summary>
    /// The type parameter lets each concrete statement type reuse this configuration by deriving a
    /// mapping closed over itself.
    /// </summary>
    public class BnkGLBaseStatementNhibMap<TBnkGLBaseStatement> : ClassMapping<TBnkGLBaseStatement>
        where TBnkGLBaseStatement : BnkGLBaseStatement
    {
        public BnkGLBaseStatementNhibMap()
        {
            this.NotMapped();
            // The lambdas only name the property paths Account.Master.Id and Account.Master.Code,
            // so a null Account at run time does not affect this call.
            this.ExcludeFromTreeByRoot(t => t.Account.Master.Id);
            this.ExcludeFromTreeByRoot(t => t.Account.Master.Code);
        }
    }

    public abstract class BnkGLBaseStatementFilterValidator : IFilterValidator
    {
        /// <summary>
        /// Validate never returns false: any non-null filter passes with a null message, so derived
        /// validators inherit an accept-all check.
        /// </summary>
        public bool Validate(EntityFilterParameters filter, out string message)
        {
            if (filter == null)
            {
                // A null filter throws instead of returning false, so callers cannot treat a
                // missing filter as a failed validation.
                throw new ArgumentNullException("filter");
            }
            message = null;
            return true;
        }
    }
}

namespace BRADEREX.Reconciliation.BL.Data
{
    using SR = BRADEREX.Reconciliation.BL.SR;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    using BRADEREX.GeneralSetup.BL;
    using BRADEREX.Reconciliation.BL.Helpers;
    using BRADEREX.Reconciliation.BL.Modularity;
    using BRADEREX.Reconciliation.BL.RecEngine;
    using BRADEREX.Reconciliation.BL.Setup;

    using MiroLin.BL;
    using MiroLin.BL.Attributes;
    using MiroLin.BL.EntityConfiguration.Attributes;
    using MiroLin.BL.EntityUsage;
    using MiroLin.BL.Localization;
    using MiroLin.Tech.BL;
    using MiroLin.Tech.BL.BalanceEngine;
    using MiroLin.Tech.BL.Envers;
    using MiroLin.Tech.BL.ExportImport;
    using MiroLin.Tech.BL.FullText;
    using MiroLin.Tech.BL.RecEngine;
    using MiroLin.Tech.BL.Users;
    using MiroLin.Tools;

    /// <summary>
    /// GL statement entry being reconciled against bank entries. Defaults mark it as imported and
    /// included in both balance calculations.
    /// </summary>
    [DisplayResource(new[] { typeof(SR) })]
    [DisplayEntityName(nameof(GlStatement), typeof(SR))]
    [EntityCategory(typeof(MainDataCategoryRec), EntityUsage.AllPossible, false, (byte)10)]
    [ClassId("BADE56DB-219F-4A91-B120-9E5550936820")]
    [LookupEntity(false)]
    public class GlStatement : EntityWithWarnAndXEye<long>, IModificationTimeStampsAndUser, IAccountStatement<GlAccount2Rec, GlAccount, long>, IRcnStatement<GlStatement, long, RcnBnkGlResult,
        RcnBnkGl2Gl, GlStatementOrigin>
    {
        private ISet<RcnBnkGl2Gl> _results;

        private EventedSetWrapper<RcnBnkGl2Gl> _wrapedResults;

        /// <summary>
        /// Gets or sets the account.
        /// </summary>
        [Display(Name = nameof(SR.GlAcc), ResourceType = typeof(SR))]
        public virtual GlAccount2Rec Account { get; set; }

        /// <summary>
        /// Gets or sets the GL type.
        /// </summary>
        public virtual GlType GlTp { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is debit.
        /// </summary>
        public virtual bool IsDebit { get; set; }

        /// <summary>
        /// Gets or sets the amount in Acc currency.
        /// </summary>
        [AmountForCurrency(nameof(Currency))]
        public virtual decimal Amount { get; set; }

        /// <summary>
        /// Gets the currency of the account.
        /// </summary>
        public virtual Currency Currency { get { return this.Account?.Master?.Currency; } }

        /// <summary>
        /// Gets or sets the trn currency.
        /// </summary>
        public virtual Currency TrnCurrency { get; set; }

        /// <summary>
        /// Trns the currency of the statement.
        /// </summary>
        /// <value>
        /// The trn currency.
        /// </value>
        object IRcnStatement.TrnCurrency
        {
            // Explicit interface access. The setter casts, so a value that is not a Currency
            // throws InvalidCastException.
            get { return this.TrnCurrency; }
            set { this.TrnCurrency = (Currency)value; }
        }

        /// <summary>
        /// Gets or sets the trn amount.
        /// </summary>
        [AmountForCurrency(nameof(TrnCurrency))]
        public virtual decimal TrnAmount { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public virtual string Description { get; set; }

        /// <summary>
        /// Gets or sets the description2.
        /// </summary>
        public virtual string Description2 { get; set; }

        /// <summary>
        /// Gets or sets the cheque nb.
        /// </summary>
        public virtual string ChequeNB { get; set; }

        /// <summary>
        /// Gets or sets the voucher nb.
        /// </summary>
        public virtual string VoucherNB { get; set; }

        /// <summary>
        /// Gets or sets the document nb.
        /// </summary>
        public virtual string DocumentNB { get; set; }

        /// <summary>
        /// Gets or sets the external ref.
        /// </summary>
        public virtual string ExternalRef { get; set; }

        /// <summary>
        /// Results of reconciliation.
        /// </summary>
        /// <value>
        /// The results.
        /// </value>
        public virtual ISet<RcnBnkGl2Gl> Results
        {
            get
            {
                // Adding a link to this set sets the link's Ent to this entry, and removing one
                // clears it, so both sides stay consistent.
                return EventedCollectionExtensions.ConfigureRelation<RcnBnkGl2Gl, GlStatement>(ref this._results, ref this._wrapedResults, (x, _) => x.Ent = this, (x, _) => x.Ent = null);
            }

            // A replacement set is wrapped so that later changes keep the same back-reference
            // behaviour.
            protected set { EventedCollectionExtensions.SetContainer(ref this._results, ref this._wrapedResults, value, this); }
        }

        /// <summary>
        /// Sets and gets the creation date and time.
        /// </summary>
        public virtual DateTime CreationDateTime { get; set; }

        /// <summary>
        /// Sets and gets the modification date and time.
        /// </summary>
        public virtual DateTime ModificationDateTime { get; set; }

        /// <summary>
        /// Sets and gets the user who last modified this entity.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public virtual User ModifiedBy { get; set; }

        /// <summary>
        /// Reconciled State.
        /// </summary>
        [Display(Name = nameof(MiroLin.Tech.BL.SR.RecState), ResourceType = typeof(MiroLin.Tech.BL.SR))]
        public virtual ReconciledEntityState RecState { get; set; }

        /// <summary>
        /// Origin of statement in terms of system.
        /// </summary>
        public virtual GlStatementOrigin Origin { get; set; } = new GlStatementOrigin(3);

        /// <summary>
        /// Gets or sets the origin in terms of import and manual creation.
        /// </summary>
        /// <value>
        /// The origin flags.
        /// </value>
        [Display(Name = nameof(MiroLin.Tech.BL.SR.OriginFlags), ResourceType = typeof(MiroLin.Tech.BL.SR))]
        public virtual OriginFlags OriginFlags { get; set; } = OriginFlags.NotEdited;

        /// <summary>
        /// Gets or sets the transaction date.
        /// </summary>
        public virtual DateTime TrnDate { get; set; } = DateTimeHelper.UtcNow;

        /// <summary>
        /// Gets or sets the date when the transaction wil impact the account.
        /// </summary>
        public virtual DateTime ValueDate { get; set; } = DateTimeHelper.UtcNow;

        /// <summary>
        /// Indicates whether the statement will be used in balance calculation by value date.
        /// </summary>
        [Display(Name = nameof(MiroLin.Tech.BL.SR.UseInBalanceVal), ResourceType = typeof(MiroLin.Tech.BL.SR))]
        public virtual bool UseInBalanceVal { get; set; } = true;

        /// <summary>
        /// Indicates whether the statement will be used in balance calculation by transaction date.
        /// </summary>
        [Display(Name = nameof(MiroLin.Tech.BL.SR.UseInBalanceTrn), ResourceType = typeof(MiroLin.Tech.BL.SR))]
        public virtual bool UseInBalanceTrn { get; set; } = true;
    }

    /// <summary>
    /// No extra full-text configuration beyond the base container.
    /// </summary>
    public class GlStatementFTFields : FullTextFieldsContainer<GlStatement>
    {
    }

    public class GlStatementExportImportFields : ExportImportFieldsConfig<GlStatement>
    {
        public GlStatementExportImportFields()
        {
            // Imported rows pick out the account by GL number and owner. The owner and its code
            // may be left empty.
            this.Include(e => e.Account.Master.GlNumber, ImpExpPropExcuded.Both, true);
            this.Include(e => e.Account.Master.AccOwner, ImpExpPropExcuded.Both, true);
            this.NotRequired(e => e.Account.Master.AccOwner);
            this.Include(e => e.Account.Master.AccOwner.Code, ImpExpPropExcuded.Both, true);
            this.NotRequired(e => e.Account.Master.AccOwner.Code);
            this.NotRequired(e => e.Origin);
            this.NotRequired(e => e.OriginFlags);
            // Reconciliation state is never taken from import files.
            this.Exclude(e => e.RecState, ImpExpPropExcuded.Both);
            // Balance flags and value date may be omitted on import, so the entity defaults (true
            // and current UTC time) apply.
            this.NotRequired(e => e.UseInBalanceVal);
            this.NotRequired(e => e.UseInBalanceTrn);
            this.NotRequired(e => e.ValueDate);
        }
    }

    public class GlStatementTreeComparere : RcnStatementTreeComparer<GlStatement, long, RcnBnkGlResult, RcnBnkGl2Gl, GlStatementOrigin>
    {
        /// <summary>
        /// Order matters here: account and GL type sort ahead of the base properties, and the
        /// reference fields come after them.
        /// </summary>
        protected override void AddPropsToMainGroup(MiroLin.Tech.BL.EntityTree.EntityTreeSortGroup<GlStatement> mainGrp)
        {
            if (mainGrp == null) { throw new ArgumentNullException(nameof(mainGrp)); }

            mainGrp.AddProperty(e => e.Account);
            mainGrp.AddProperty(e => e.GlTp);
            base.AddPropsToMainGroup(mainGrp);
            mainGrp.AddProperty(e => e.ChequeNB);
            mainGrp.AddProperty(e => e.VoucherNB);
            mainGrp.AddProperty(e => e.DocumentNB);
            mainGrp.AddProperty(e => e.ExternalRef);
            mainGrp.AddProperty(e => e.Description2);
        }

        protected override void AddPropsToTechGroup(MiroLin.Tech.BL.EntityTree.EntityTreeSortGroup<GlStatement> techGrp)
        {
            if (techGrp == null) { throw new ArgumentNullException(nameof(techGrp)); }

            // Result links are added ahead of the base technical properties.
            techGrp.AddProperty(e => e.Results);
            base.AddPropsToTechGroup(techGrp);
        }
    }
}

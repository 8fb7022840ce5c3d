/*
 * Extends the shared transaction general-info component, typed by DITransactionType, with folder,
 * portfolio, reference, status and status date. The class is stored as an NHibernate component,
 * not as an entity of its own, and keeps every base member. Its validator and tree comparer build
 * on the base versions: each calls or inherits the base rules or fields first and then adds its
 * own.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using NHibernate.Validator.Engine;

namespace RALRENEX.BL.Data.Transactions
{
    using BRADEREX.Cash.BL;
    using BRADEREX.Cash.BL.Data;
    using BRADEREX.Cash.BL.Setup.Transaction;
    using BRADEREX.GeneralSetup.BL;
    using MiroLin.BL;
    using RALRENEX.BL.Setup.Transaction;

    /// <summary>
    /// Labels for the new properties come from RALRENEX SR. The entity name is the nameof of the
    /// generic base, which is just "TransactionGeneralInfo", looked up in the Cash SR, so this
    /// class is shown under the base entity's name.
    /// </summary>
    [MiroLin.BL.Localization.DisplayResource(typeof(RALRENEX.BL.SR))]
    [MiroLin.BL.Localization.DisplayEntityName(nameof(BRADEREX.Cash.BL.Data.Transaction.TransactionGeneralInfo<DITransactionType>), typeof(BRADEREX.Cash.BL.SR))]
    public class DITransactionGeneralInfo : BRADEREX.Cash.BL.Data.Transaction.TransactionGeneralInfo<DITransactionType>
    {
        /// <summary>
        /// Folder and Portfolio take their labels from the GeneralSetup SR rather than the
        /// class-level resource.
        /// </summary>
        [Display(Name = nameof(Folder), ResourceType = typeof(BRADEREX.GeneralSetup.BL.SR))]
        public virtual Folder Folder { get; set; }
        [Display(Name = nameof(Portfolio), ResourceType = typeof(BRADEREX.GeneralSetup.BL.SR))]
        public virtual Portfolio Portfolio { get; set; }
        public virtual string Reference { get; set; }
        public virtual DITransactionStatus Status { get; set; }
        /// <summary>
        /// This is a non-nullable DateTime, so it holds DateTime.MinValue until it is assigned.
        /// </summary>
        public virtual DateTime StatusDate { get; set; }
    }

    #region NHibernate Map

    /// <summary>
    /// Component mapping; only Portfolio gets an explicit column name, the other properties use the
    /// default mapping.
    /// </summary>
    public class DITransactionGeneralInfoNHibMap : NHibernate.Mapping.ByCode.Conformist.ComponentMapping<DITransactionGeneralInfo>
    {
        public DITransactionGeneralInfoNHibMap()
        {
            this.BasePropName(t => t.Portfolio, "PRTFL");
        }
    }

    #endregion

    #region Validation

    /// <summary>
    /// Adds an 18-character limit on the transaction number to the base rules.
    /// </summary>
    public class DITransactionGeneralInfoValidator : BRADEREX.Cash.BL.Data.Transaction.TransactionGeneralInfoValidator<DITransactionGeneralInfo, DITransactionType>
    {
        public DITransactionGeneralInfoValidator()
        {
            // The base validator constructor runs before this body, so its rules stay in force. A
            // 19-character TrnNumber fails, while 18 characters pass.
            Define(e => e.TrnNumber).MaxLength(18);
        }
    }
    #endregion

    #region Tree Comparers

    /// <summary>
    /// Orders general info fields for comparison: base fields first, then reference, folder,
    /// portfolio and status.
    /// </summary>
    public class DITransactionGeneralInfoTreeComparer : BRADEREX.Cash.BL.Data.Transaction.TransactionGeneralInfoTreeComparer<DITransactionGeneralInfo, DITransactionType>
    {
        protected override void AddPropsToMainGrp(MiroLin.Tech.BL.EntityTree.EntityTreeSortGroup<DITransactionGeneralInfo> infoGrp)
        {
            // The null check runs before the base call, so a null group is rejected here and never
            // reaches the base.
            if (infoGrp == null)
                throw new ArgumentNullException(nameof(infoGrp));

            // Base fields are added first, so the order is base fields, then Reference, Folder,
            // Portfolio and Status. Moving this call would reorder the comparison.
            base.AddPropsToMainGrp(infoGrp);
            infoGrp.AddProperty(e => e.Reference);
            infoGrp.AddProperty(e => e.Folder);
            infoGrp.AddProperty(e => e.Portfolio);
            infoGrp.AddProperty(e => e.Status);
        }
    }

    #endregion
}

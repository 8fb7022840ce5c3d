/*
 * Defines the amount component of a transaction: date, counter-value amount, transaction amount
 * and currency. The validator always requires a currency and, only when given a relation, compares
 * TrnAmount with zero. The tree comparer groups the four properties and registers that group
 * before other groups.
 */
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Cfg.Loquacious;
using MiroLin.BL;
using MiroLin.BL.Attributes;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tech.BL.EntityTree;
using System;
using System.Linq.Expressions;

namespace BRADEREX.Cash.BL.Data.Transaction
{
    [DisplayResource(typeof(SR))]
    public class TransactionProperties : Cmp
    {
        /// <summary>
        /// Each new instance is stamped with the current UTC time, including instances created
        /// lazily by BaseTransaction's Properties getter.
        /// </summary>
        public virtual DateTime TrnDate { get; set; } = DateTimeHelper.UtcNow;

        public virtual decimal CntrvAmount { get; set; }

        /// <summary>
        /// The attribute refers to the currency property by the name "TrnCcy", so renaming that
        /// property breaks the link.
        /// </summary>
        [AmountForCurrency("TrnCcy")]
        public virtual decimal TrnAmount { get; set; }

        public virtual Currency TrnCcy { get; set; }
    }

    public class TransactionPropertiesValidator<T> : ValidationDefEx<T> where T : TransactionProperties
    {
        /// <summary>
        /// With the default null, no amount rule is added; with a value, TrnAmount is checked with
        /// that relation against 0m.
        /// </summary>
        public TransactionPropertiesValidator(Relation? trnAmountRelation = null)
        {
            Define(t => t.TrnCcy).NotNullable();
            if (trnAmountRelation != null)
                DefineComparison(t => t.TrnAmount).Compare(trnAmountRelation.Value, 0m);
        }
    }

    public abstract class TransactionPropertiesTreeComparer<TEnt> : EntityTreeComparer<TEnt> where TEnt : TransactionProperties
    {
        protected override void Init()
        {
            var mainPropsGrp = new EntityTreeSortGroup<TEnt>();
            AddPropsToMainGrp(mainPropsGrp);
            AddBeforeOtherGroup(mainPropsGrp);
            base.Init();
        }

        /// <summary>
        /// Adds CntrvAmount, TrnAmount, TrnCcy and TrnDate in that order; a null group throws
        /// ArgumentNullException.
        /// </summary>
        protected virtual void AddPropsToMainGrp(EntityTreeSortGroup<TEnt> mainAmtGrp)
        {
            if (mainAmtGrp == null)
            {
                throw new ArgumentNullException("mainAmtGrp");
            }

            mainAmtGrp.AddProperty(e => e.CntrvAmount);
            mainAmtGrp.AddProperty(e => e.TrnAmount);
            mainAmtGrp.AddProperty(e => e.TrnCcy);
            mainAmtGrp.AddProperty(e => e.TrnDate);
        }
    }
}

/*
 * Defines the general-info component of a transaction: its type, number and description. The
 * validator requires only Type to be set. The tree comparer puts these three properties in one
 * sort group and registers it after other groups, unlike the transaction and properties comparers,
 * which register theirs before.
 */
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Transaction;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Cfg.Loquacious;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityTree;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Data.Transaction
{
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("TransactionGeneralInfo", typeof(SR))]
    public class TransactionGeneralInfo<TTrType> : Cmp where TTrType : BaseTransactionType
    {
        /// <summary>
        /// The display label uses the resource key "TrnCode" even though the property is named
        /// Type.
        /// </summary>
        [Display(Name = "TrnCode", ResourceType = typeof(SR))]
        public virtual TTrType Type { get; set; }

        public virtual string TrnNumber { get; set; }

        public virtual string Description { get; set; }
    }

    public class TransactionGeneralInfoValidator<T, TTrType> : ValidationDef<T> where T : TransactionGeneralInfo<TTrType> where TTrType : BaseTransactionType
    {
        public TransactionGeneralInfoValidator()
        {
            // Only Type is required; TrnNumber and Description may be null.
            Define(t => t.Type).NotNullable();
        }
    }

    public abstract class TransactionGeneralInfoTreeComparer<TEnt, TTrType> : EntityTreeComparer<TEnt> where TEnt : TransactionGeneralInfo<TTrType> where TTrType : BaseTransactionType
    {
        protected override void Init()
        {
            var infoGrp = new EntityTreeSortGroup<TEnt>();
            AddPropsToMainGrp(infoGrp);
            // Registered after other groups, then base.Init runs.
            AddAfterOtherGroup(infoGrp);
            base.Init();
        }

        /// <summary>
        /// Virtual so subclasses can change the group; a null group throws ArgumentNullException.
        /// </summary>
        protected virtual void AddPropsToMainGrp(EntityTreeSortGroup<TEnt> infoGrp)
        {
            if (infoGrp == null)
            {
                throw new ArgumentNullException("infoGrp");
            }

            infoGrp.AddProperty(e => e.Type);
            infoGrp.AddProperty(e => e.TrnNumber);
            infoGrp.AddProperty(e => e.Description);
        }
    }
}

/*
 * Adds balancing-specific fields to the payment transfer properties: a credit countervalue amount,
 * a transaction type, a purpose, routes and intercompany flags. The NHibernate map keeps
 * VirtualRoute and IntercoFlowsRecState out of persistence, but the tree comparer still lists both
 * in its technical group. Each of the three tree comparer overrides rejects a null group. It then
 * adds its own properties either before or after the base ones, depending on the group.
 */
using System;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.Editability;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.Cash.BL.Setup.Transaction;
using System.Linq.Expressions;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using MiroLin.BL;
using MiroLin.Tech.BL.BalanceEngine;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class BalancingTransferProperties : PaymentTransferBaseProperties, IBalancingTransferProperties, IPaymentTransferPropertiesBase, BRADEREX.Cash.BL.Intercompany.IInterco
    {
        private TreasuryZBAOrigin _transactionType;
        public BalancingTransferProperties()
            :base()
        {
            // Every new instance starts with a transaction type built from 4, and the setter can
            // replace it later.
            this._transactionType = new TreasuryZBAOrigin(4);
        }
        /// <summary>
        /// BalancingTransferValidator checks this amount against TrnAmount times AppliedRate,
        /// rounded to AmountDecimals. The check applies only when both accounts share a currency
        /// that differs from TrnCcy.
        /// </summary>
        public virtual decimal CntrvAmountCre { get; set; }
        public virtual TreasuryZBAOrigin TransactionType { get => this._transactionType;
            set => _transactionType=value; }
        public virtual TreasuryPurposeType Purpose { get; set; }
        public virtual string Route { get; set; }
        public virtual string VirtualRoute { get; set; }
        /// <summary>
        /// When this is true, Route must be non-empty, or the validator reports
        /// ErrNoVirtualAccountsWhenCreateInterco.
        /// </summary>
        public virtual bool CreateInterco { get; set; }
        public virtual ReconciledEntityState? IntercoFlowsRecState { get; set; }
    }

    public class BalancingTransferPropertiesNHibMap : BasePaymentTransferPropertiesNHibMap<BalancingTransferProperties>
    {
        public BalancingTransferPropertiesNHibMap()
        {
            // These two values are not persisted, so they exist only on the object in memory and
            // are lost on reload.
            this.NotMapped(e => e.VirtualRoute);
            this.NotMapped(e => e.IntercoFlowsRecState);
        }
    }

    public class BalancingTransferPropertiesTreeComparer : PaymentTransferBasePropertiesTreeComparer<BalancingTransferProperties>
    {
        protected override void AddPropsToMainGrp(MiroLin.Tech.BL.EntityTree.EntityTreeSortGroup<BalancingTransferProperties> mainAmtGrp)
        {
            if (mainAmtGrp == null)
            {
                throw new System.ArgumentNullException(nameof(mainAmtGrp));
            }
            // CntrvAmountCre is added before the base properties, while the technical group adds
            // the base properties first.
            mainAmtGrp.AddProperty(e => e.CntrvAmountCre);
            base.AddPropsToMainGrp(mainAmtGrp);
        }

        protected override void AddPropsToAdditionalGrp(MiroLin.Tech.BL.EntityTree.EntityTreeSortGroup<BalancingTransferProperties> addGrp)
        {
            if (addGrp == null)
            {
                throw new System.ArgumentNullException(nameof(addGrp));
            }
            addGrp.AddProperty(e => e.Purpose);
            base.AddPropsToAdditionalGrp(addGrp);
        }

        protected override void AddPropsToTechGrp(MiroLin.Tech.BL.EntityTree.EntityTreeSortGroup<BalancingTransferProperties> techGrp)
        {
            if (techGrp == null)
            {
                throw new System.ArgumentNullException(nameof(techGrp));
            }
            base.AddPropsToTechGrp(techGrp);
            techGrp.AddProperty(e => e.TransactionType);
            techGrp.AddProperty(e => e.CreateInterco);
            techGrp.AddProperty(e => e.Route);
            techGrp.AddProperty(e => e.VirtualRoute);
            techGrp.AddProperty(e => e.IntercoFlowsRecState);

        }

    }
}

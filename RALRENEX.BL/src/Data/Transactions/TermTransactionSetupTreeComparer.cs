/*
 * Defines the property sort order used when comparing entity trees of term transaction setups.
 * Init registers five groups through AddBeforeOtherGroup in a fixed sequence: deferment and
 * account options, redemption, currency change, the BankQPs, IntercoCmpQPs and IntercoCntrpQPs
 * collections, and a miscellaneous group filled by the overridable AddPropsToMiskGrp. After all
 * five groups are registered, Init calls the base Init.
 */
using System;

using MiroLin.Tech.BL.EntityTree;

namespace RALRENEX.BL.Data.Transactions
{
    public abstract class TermTransactionSetupTreeComparer<TEnt> : EntityTreeComparer<TEnt> where TEnt : TermTransactionSetup
    {
        protected override void Init()
        {
            var deferGroup = new EntityTreeSortGroup<TEnt>();
            deferGroup.AddProperty(e => e.Deferment);
            deferGroup.AddProperty(e => e.AdjustInterests);
            deferGroup.AddProperty(e => e.NetFlows);
            deferGroup.AddProperty(e => e.BankAccounts);
            deferGroup.AddProperty(e => e.IntercoAccounts);
            deferGroup.AddProperty(e => e.IntercoChart);
            deferGroup.AddProperty(e => e.IntercoFlowsType);
            AddBeforeOtherGroup(deferGroup);

            var redemptionGroup = new EntityTreeSortGroup<TEnt>();
            redemptionGroup.AddProperty(e => e.RedemptionAmount);
            redemptionGroup.AddProperty(e => e.RedemptionCcy);
            AddBeforeOtherGroup(redemptionGroup);

            var changeCcyGroup = new EntityTreeSortGroup<TEnt>();
            changeCcyGroup.AddProperty(e => e.PrevCcyAmount);
            changeCcyGroup.AddProperty(e => e.ChangeCcyRate);
            changeCcyGroup.AddProperty(e => e.ChangeCcyQP);
            changeCcyGroup.AddProperty(e => e.ChangeCcyRateDate);
            AddBeforeOtherGroup(changeCcyGroup);

            var diQpGroup = new EntityTreeSortGroup<TEnt>();
            diQpGroup.AddProperty(e => e.BankQPs);
            diQpGroup.AddProperty(e => e.IntercoCmpQPs);
            diQpGroup.AddProperty(e => e.IntercoCntrpQPs);
            AddBeforeOtherGroup(diQpGroup);

            var miskGrp = new EntityTreeSortGroup<TEnt>();
            AddPropsToMiskGrp(miskGrp);
            AddBeforeOtherGroup(miskGrp);

            // Runs last, so all five groups are already added when the base class initialization
            // runs.
            base.Init();
        }

        /// <summary>
        /// Derived comparers can override this to add more properties to the miscellaneous group;
        /// calling the base version keeps CarryForwardPayment in it. A null group throws
        /// ArgumentNullException.
        /// </summary>
        protected virtual void AddPropsToMiskGrp(EntityTreeSortGroup<TEnt> miskGrp)
        {
            if (miskGrp == null)
                throw new ArgumentNullException(nameof(miskGrp));

            miskGrp.AddProperty(e => e.CarryForwardPayment);
        }
    }
}

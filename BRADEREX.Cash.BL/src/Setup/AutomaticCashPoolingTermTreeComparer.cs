/*
 * Sets the property order used when comparing cash pooling term entity trees. One sort group lists
 * seventeen properties: first the matching keys (account, branch, bank, company and pool), then
 * balancing type, currency, debit provider, tolerances, balance to retain, check options,
 * alignment and minimum amounts, and roundup. The group is registered ahead of all other
 * properties.
 */
using MiroLin.Tech.BL.EntityTree;

namespace BRADEREX.Cash.BL.Setup
{
    public class AutomaticCashPoolingTermTreeComparer : EntityTreeComparer<AutomaticCashPoolingTerm>
    {
        #region Protected methods
        protected override void Init()
        {
            var beforeProps = new EntityTreeSortGroup<AutomaticCashPoolingTerm>();
           
            beforeProps.AddProperty(e => e.Account);
            beforeProps.AddProperty(e => e.BankBranch);
            beforeProps.AddProperty(e => e.Bank);
            beforeProps.AddProperty(e => e.Company);
            beforeProps.AddProperty(e => e.BankAccountsPool);
            beforeProps.AddProperty(e => e.BalancingType);
            beforeProps.AddProperty(e => e.Currency);
            beforeProps.AddProperty(e => e.DebitAmountProvider);
            beforeProps.AddProperty(e => e.DebitTolerance);
            beforeProps.AddProperty(e => e.CreditTolerance);
            beforeProps.AddProperty(e => e.BalanceToRetain);
            beforeProps.AddProperty(e => e.CheckOptionsOrdered);
            beforeProps.AddProperty(e => e.AmountAlignmentDebit);
            beforeProps.AddProperty(e => e.AmountAlignmentCredit);
            beforeProps.AddProperty(e => e.MinTrAmountDebit);
            beforeProps.AddProperty(e => e.MinTrAmountCredit);
            beforeProps.AddProperty(e => e.Roundup);

            // Registering the group before the others places these seventeen properties ahead of
            // any property not listed.
            AddBeforeOtherGroup(beforeProps);
        }
        #endregion Protected methods

    }
}

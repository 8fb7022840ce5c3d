/*
 * Sets the comparison order used when comparing BankAccountsPool entity trees. Init builds one
 * sort group from eight pool properties, from PivotAccount through ZbaSettings, and registers it
 * through AddBeforeOtherGroup.
 */
using BRADEREX.Cash.BL.Intercompany;
using MiroLin.Tech.BL.EntityTree;

namespace BRADEREX.Cash.BL.Setup
{
    public class BankAccountsPoolTreeComparer : EntityTreeComparer<BankAccountsPool>
    {
        protected override void Init()
        {
            // The properties are added in the order they should be compared, so reordering these
            // calls changes the sort.
            EntityTreeSortGroup<BankAccountsPool> basicSortGroup = new EntityTreeSortGroup<BankAccountsPool>();
            basicSortGroup.AddProperty(e => e.PivotAccount);
            basicSortGroup.AddProperty(e => e.IntercoChart);
            basicSortGroup.AddProperty(e => e.Bank);
            basicSortGroup.AddProperty(e => e.Accounts);
            basicSortGroup.AddProperty(e => e.DebitRule);
            basicSortGroup.AddProperty(e => e.CreditRule);
            basicSortGroup.AddProperty(e => e.TransactionType);
            basicSortGroup.AddProperty(e => e.ZbaSettings);

            AddBeforeOtherGroup(basicSortGroup);
        }
    }
}

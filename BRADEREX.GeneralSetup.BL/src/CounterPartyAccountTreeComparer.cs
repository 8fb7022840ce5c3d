/*
 * Sets the sort properties used when comparing counterparty account trees. The base account
 * properties go in first, then six counterparty properties in a fixed order.
 */
using System;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityTree;

namespace BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// Comparer for CounterPartyAccount.
    /// </summary>
    public class CounterPartyAccountTreeComparer : AccountBaseTreeComparer<CounterPartyAccount, CounterParty>
    {
        #region Overrides

        protected override void ConfigureMainGrp(EntityTreeSortGroup<CounterPartyAccount> mainGrp)
        {
            if (mainGrp == null)
                throw new ArgumentNullException("mainGrp");
            // Base properties are added before the branch, contact, format and identifier
            // properties, so they come first in the group.
            base.ConfigureMainGrp(mainGrp);
            mainGrp.AddProperty(e => e.BranchCode);
            mainGrp.AddProperty(e => e.BranchCountry);
            mainGrp.AddProperty(e => e.Branch);
            mainGrp.AddProperty(e => e.Contact);
            mainGrp.AddProperty(e => e.Format);
            mainGrp.AddProperty(e => e.Identifiers);
        }

        #endregion
    }
}

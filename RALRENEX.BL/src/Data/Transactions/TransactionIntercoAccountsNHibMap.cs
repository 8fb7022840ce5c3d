/*
 * Gives the intercompany company and counterparty account components their own column names. Both
 * use prefix "I", with postfix "CMP" or "CNTR", so Initial maps to IACC_INITCMP or IACC_INITCNTR.
 */
using System.Linq.Expressions;

using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using RALRENEX.BL.Setup.Accounts;

namespace RALRENEX.BL.Data.Transactions
{
    public class TrnIntercoCompanyAccountsNHibMap
        : BaseAccountsNHibMap<TrnIntercoAccountsCmp>
    {
        public TrnIntercoCompanyAccountsNHibMap()
            : base("I", "CMP")
        {
        }
    }

    public class TrnIntercoCounterpartyAccountsNHibMap
        : BaseAccountsNHibMap<TrnIntercoAccountsCntrp>
    {
        public TrnIntercoCounterpartyAccountsNHibMap()
            : base("I", "CNTR")
        {
        }
    }
}

/*
 * Gives the intercompany company and counterparty quotation-place components their own column
 * names. Both use prefix "I", with postfix "CMP" or "CNTR", so Initial maps to IQP_INITCMP or
 * IQP_INITCNTR.
 */
using System.Linq.Expressions;

using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup.Accounts;

namespace RALRENEX.BL.Data.Transactions
{
    public class TrnIntercoCompanyQPsNHibMap
        : BaseQPsNHibMap<TrnIntercoCmpQPs>
    {
        public TrnIntercoCompanyQPsNHibMap()
            : base("I", "CMP")
        {
        }
    }

    public class TrnIntercoCounterpartyQPsNHibMap
        : BaseQPsNHibMap<TrnIntercoCntrpQPs>
    {
        public TrnIntercoCounterpartyQPsNHibMap()
            : base("I", "CNTR")
        {
        }
    }
}

/*
 * Maps the bank accounts component with no prefix or postfix, so its columns are the bare codes,
 * such as ACC_INIT.
 */
using System.Linq.Expressions;

using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;

using NHibernate.Mapping.ByCode.Conformist;

using MiroLin.BL;
using RALRENEX.BL.Setup.Accounts;

namespace RALRENEX.BL.Data.Transactions
{
    public class TrnBankAccountsNHibMap : BaseAccountsNHibMap<TrnBankAccounts>
    {
        public TrnBankAccountsNHibMap()
            : base()
        {
        }
    }
}

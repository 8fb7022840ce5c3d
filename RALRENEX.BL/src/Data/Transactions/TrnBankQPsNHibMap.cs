/*
 * Maps the bank quotation-place component with no prefix or postfix, so its columns are the bare
 * codes, such as QP_INIT.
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
    public class TrnBankQPsNHibMap : BaseQPsNHibMap<TrnBankQPs>
    {
        public TrnBankQPsNHibMap()
            : base()
        {
        }
    }
}

/*
 * Maps an accounts component's seven account references as an NHibernate component. Each column
 * name is built from a caller-given prefix, a fixed code and a caller-given postfix, so each
 * derived map can give its embedded copy distinct columns.
 */
using System.Linq.Expressions;

using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using RALRENEX.BL.Setup.Accounts;

namespace RALRENEX.BL.Data.Transactions
{
    public class BaseAccountsNHibMap<TTrnAccounts>
        :
            ComponentMapping<TTrnAccounts> where TTrnAccounts : CommonAccountsStructure
    {
        /// <summary>
        /// The constructor is protected, so each derived map fixes the affixes. For example, prefix
        /// "I" with postfix "CMP" turns Initial into IACC_INITCMP, while the empty defaults leave
        /// ACC_INIT.
        /// </summary>
        protected BaseAccountsNHibMap(string prefix = "", string postfix = "")
        {
            this.BasePropName((TTrnAccounts t) => t.Initial, prefix + "ACC_INIT" + postfix);
            this.BasePropName((TTrnAccounts t) => t.Amortization, prefix + "ACC_AMRT" + postfix);
            this.BasePropName((TTrnAccounts t) => t.Interest, prefix + "ACC_INTR" + postfix);
            this.BasePropName((TTrnAccounts t) => t.Tax, prefix + "ACC_TAX" + postfix);
            this.BasePropName((TTrnAccounts t) => t.Fee, prefix + "ACC_FEE" + postfix);
            this.BasePropName((TTrnAccounts t) => t.Redemption, prefix + "ACC_RDMN" + postfix);
            this.BasePropName((TTrnAccounts t) => t.Penalty, prefix + "ACC_PNLT" + postfix);
        }
    }
}

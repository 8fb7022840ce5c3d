/*
 * Base setup component for transactions, holding the payment deferment, the interest adjustment
 * flag and the Interco account, chart and flows settings. TermTransactionSetupTreeComparer places
 * these first in its sort order, together with the net flows and bank account properties.
 */
using System.ComponentModel.DataAnnotations;

using BRADEREX.Cash.BL.Setup.Transaction;

using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;

namespace RALRENEX.BL.Data.Transactions
{
    [DisplayResource(typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
    public class TransactionSetup : Cmp
    {
        public virtual bool AdjustInterests
        {
            get;
            set;
        }

        public virtual TrnPaymentDeferment Deferment
        {
            get;
            set;
        }

        [Display(Name = "IntercoAccounts", ResourceType = typeof(SR))]
        public virtual bool IntercoAccounts
        {
            get;
            set;
        }

        [Display(Name = "IntercoChart", ResourceType = typeof(SR))]
        public virtual bool IntercoChart
        {
            get;
            set;
        }

        public virtual IntercoFlowsType IntercoFlowsType
        {
            get;
            set;
        }

        /// <summary>
        /// Defaults to true on newly constructed setups, unlike the other boolean flags, which
        /// start false.
        /// </summary>
        [Display(Name = "TrnBankAccounts", ResourceType = typeof(SR))]
        public virtual bool BankAccounts
        {
            get;
            set;
        } = true;
    }
}

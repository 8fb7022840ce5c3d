/*
 * Adds a credit-side account and a credit bank account identifier to the shared payment transfer
 * participants, and maps both properties through the base participants map under the codes ACCR
 * and CRID.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tools;

using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class BalancingTransferParticipants : PaymentTransferBaseParticipants, IParticapants<AccountBaseCompany, Account2Cash, BankAccountIdentifierC>
    {
        public virtual Account2Cash AccToCr { get; set; }
        /// <summary>
        /// BalancingTransferParticipantsValidator requires this identifier's owner to be the
        /// account held in AccToCr.
        /// </summary>
        public virtual BankAccountIdentifierC CreID { get; set; }
    }

    public class BalancingTransferParticipantsNHibMap : PaymentTransferBaseParticipantsNHibMap<BalancingTransferParticipants>
    {
        public BalancingTransferParticipantsNHibMap()
        {
            this.BasePropName(x => x.AccToCr, "ACCR");
            this.BasePropName(x => x.CreID, "CRID");
        }
    }
}

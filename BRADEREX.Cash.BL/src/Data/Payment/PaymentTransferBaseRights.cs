/*
 * Declares two functional rights, one for sending a transfer to the bank and one for cancelling
 * that send, both in the Operation category and managed by users. It also declares a CRUD rights
 * base for payment transfers whose user-managed rights list appends both rights to the inherited
 * list.
 */
using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup.Payment;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;

namespace BRADEREX.Cash.BL.Data.Payment
{
   
    [NotConditionable(Policy.XEyePolicy)]
    [CheckTypes(CheckTypes.ManageByUsers)]
    public class Send2BankRight : SimpleRight<Send2BankRight>
    {
        public override string Name { get { return "R_Send2Bank"; } }

        public override string LocalizedName { get { return SR.SendTransferToBank; } }

        public override short Value { get { return 91; } }

        public override FunctionalRightCategory Category
        {
            get { return FunctionalRightCategory.Operation; }
        }
    }

    [NotConditionable(Policy.XEyePolicy)]
    [CheckTypes(CheckTypes.ManageByUsers)]
    public class CancelSend2BankRight : SimpleRight<CancelSend2BankRight>
    {
        public override string Name { get { return "R_CancelSend2Bank"; } }

        public override string LocalizedName { get { return SR.CancelateSendTransferToBank; } }

        public override short Value { get { return 92; } }

        public override FunctionalRightCategory Category
        {
            get { return FunctionalRightCategory.Operation; }
        }
    }

    public abstract class PaymentTransferBaseRights<TPaymentTransferB> : CrudRights<TPaymentTransferB>
        where TPaymentTransferB : PaymentTransferBase
    {
        /// <summary>
        /// The field is static in a generic class, so each closed TPaymentTransferB type caches its
        /// own list.
        /// </summary>
        private static IReadOnlyCollection<ISimpleRight> _manageByUserRights;

        public override IReadOnlyCollection<ISimpleRight> ManageByUserRights
        {
            get
            {
                // On first read, FunctionalRightsContainer.InitRightsCol builds the list from the
                // base list plus the two bank rights, and later reads reuse it.
                return _manageByUserRights
                       ?? (_manageByUserRights = FunctionalRightsContainer.InitRightsCol(() => base.ManageByUserRights,
                           new ISimpleRight[]
                           {
                               Send2BankRight.Inst,
                               CancelSend2BankRight.Inst
                           }));
            }
        }
    }
}

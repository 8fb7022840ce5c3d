/*
 * Sets the functional rights for payment transfers. On top of the base create, update and delete
 * rights, it adds the conditional rights CreateOneTimeCTPRight, UpdateOneTimeCTPRight and
 * DeleteOneTimeCTPRight, each tied to a PaymentTransferRights flag.
 */
using JetBrains.Annotations;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.RightPolicy;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class PaymentTransferRightDef : RepositoryFunctionalRightDef<PaymentTransfer, long, PaymentTransferRepository, PaymentTransferRights>
    {
        protected override IFunctionalRightConfigurer ConfigureCreateUpdateRights(IFunctionalRightConfigurer policyContainer)
        {
            var r = base.ConfigureCreateUpdateRights(policyContainer);
            // Each tuple pairs a right type with the PaymentTransferRights member that conditions
            // it, and update shares NeedCheck1CTPRightOnUpdateDelete with delete. The conditions
            // go onto policyContainer, while the configurer from the base call is what is
            // returned.
            policyContainer.RequireAllConditionalRightRight<PaymentTransferRights>(new[]
                {
                    (typeof(CreateOneTimeCTPRight), PaymentTransferRights.NeedCheck1CTPRightOnCreate, false),
                    (typeof(UpdateOneTimeCTPRight), PaymentTransferRights.NeedCheck1CTPRightOnUpdateDelete, false)
                });
            return r;
        }

        protected override IFunctionalRightConfigurer ConfigureDeleteRights(IFunctionalRightConfigurer policyContainer)
        {
            var r = base.ConfigureDeleteRights(policyContainer);
            policyContainer.RequireAllConditionalRightRight<PaymentTransferRights>(new[]
                {
                    (typeof(DeleteOneTimeCTPRight), PaymentTransferRights.NeedCheck1CTPRightOnUpdateDelete, false)
                });
            return r;
        }
    }
}

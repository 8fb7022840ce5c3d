/*
 * Extends the base participants tree comparer so that the credit account and the credit identifier
 * join the main sort group.
 */
using MiroLin.Tools;
using MiroLin.Tech.BL.EntityTree;
using BRADEREX.Cash.BL.Setup.Payment;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class BalancingTransferParticipantsTreeComparer : PaymentTransferBaseParticipantsTreeComparer<BalancingTransferParticipants>
    {
        protected override void AddPropsToMainGrp(EntityTreeSortGroup<BalancingTransferParticipants> infoGrp)
        {
            if (infoGrp == null)
            {
                throw new System.ArgumentNullException(nameof(infoGrp));
            }

            // The base properties are added first, so AccToCr and CreID follow them in the group's
            // order.
            base.AddPropsToMainGrp(infoGrp);
            infoGrp.AddProperty(e => e.AccToCr);
            infoGrp.AddProperty(e => e.CreID);
        }
    }
}

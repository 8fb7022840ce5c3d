/*
 * Orders the payment transfer's main info group for entity-tree comparison, appending the
 * IsCreOccPrty flag and then CreOccPrty after the base properties.
 */
using JetBrains.Annotations;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityTree;
using System;
using System.Linq.Expressions;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class PaymentTransferTreeComparer : PaymentTransferBaseTreeComparer<PaymentTransfer, PaymentTransferParticipants, PaymentTransferProperties>
    {
        protected override void AddPropsToMainInfoGrp(EntityTreeSortGroup<PaymentTransfer> mainInfoGrp)
        {
            if (mainInfoGrp == null) throw new ArgumentNullException(nameof(mainInfoGrp));

            // Base properties stay first, and the two added ones follow in this order.
            base.AddPropsToMainInfoGrp(mainInfoGrp);
            mainInfoGrp.AddProperty(e => e.IsCreOccPrty);
            mainInfoGrp.AddProperty(e => e.CreOccPrty);
        }
    }
}

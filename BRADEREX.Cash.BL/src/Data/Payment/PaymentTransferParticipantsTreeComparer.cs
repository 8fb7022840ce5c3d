/*
 * Orders the participants' properties in the main entity-tree sort group: the company comes before
 * the inherited properties, and the beneficiary, credit account and identifier come after them.
 */
using JetBrains.Annotations;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityTree;
using System;
using System.Linq.Expressions;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class PaymentTransferParticipantsTreeComparer : PaymentTransferBaseParticipantsTreeComparer<PaymentTransferParticipants>
    {
        protected override void AddPropsToMainGrp(EntityTreeSortGroup<PaymentTransferParticipants> infoGrp)
        {
            if (infoGrp == null) throw new ArgumentNullException(nameof(infoGrp));

            infoGrp.AddProperty(e => e.InPrty);
            // The base is called here, not first, so that InPrty stays ahead of the inherited
            // properties.
            base.AddPropsToMainGrp(infoGrp);
            infoGrp.AddProperty(e => e.BenPrty);
            infoGrp.AddProperty(e => e.AccToCr);
            infoGrp.AddProperty(e => e.CreID);
        }
    }
}

/*
 * Places payment transfer properties into entity-tree sort groups. Purpose heads the additional
 * group, and the transaction type and both budget-code fields are appended to the technical group
 * after the base properties.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityTree;
using JetBrains.Annotations;
using System;
using System.Linq.Expressions;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class PaymentTransferPropertiesTreeComparer : PaymentTransferBasePropertiesTreeComparer<PaymentTransferProperties>
    {
        protected override void AddPropsToAdditionalGrp(EntityTreeSortGroup<PaymentTransferProperties> addGrp)
        {
            if (addGrp == null) throw new ArgumentNullException(nameof(addGrp));

            addGrp.AddProperty(e => e.Purpose);

            base.AddPropsToAdditionalGrp(addGrp);
        }
        protected override void AddPropsToTechGrp(EntityTreeSortGroup<PaymentTransferProperties> techGrp)
        {
            if (techGrp == null) throw new ArgumentNullException(nameof(techGrp));
            // The base runs first here, so the three added properties close the technical group.
            base.AddPropsToTechGrp(techGrp);
            techGrp.AddProperty(e => e.TransactionType);
            techGrp.AddProperty(e => e.DbFlBdCd);
            techGrp.AddProperty(e => e.DbFlBdCdIsImported);
        }
    }
}

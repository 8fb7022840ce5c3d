using MiroLin.Tech.BL.EntityTree;
using BRADEREX.Cash.BL.Data.Transaction;
using System;

namespace BRADEREX.Cash.BL.Intercompany
{

    /// <summary>
    /// Sortiert Eigenschaften eines InterCo-Transaktionssatzes in Gruppen.
    /// Jede Gruppe ist eine bestimmte logische Zusammenfassung der 
    /// ihr zugrunde liegenden Eigenschaften.
    /// </summary>
    /// <seealso cref="BRADEREX.Cash.BL.Data.Transaction.TransactionPropertiesTreeComparer{BRADEREX.Cash.BL.Intercompany.IntercoPaymentProperties}" />
    public class IntercoPaymentPropertiesTreeComparer : TransactionPropertiesTreeComparer<IntercoPaymentProperties>
    {
        protected override void AddPropsToMainGrp(EntityTreeSortGroup<IntercoPaymentProperties> mainAmtGrp)
        {
            if (mainAmtGrp == null)
            {
                throw new ArgumentNullException(nameof(mainAmtGrp));
            }
            // The counter-value currency goes first in the main group, ahead of the standard
            // fields added by the base. Moving it after the base call changes the displayed order.
            mainAmtGrp.AddProperty(e => e.CntrvCcy);
            base.AddPropsToMainGrp(mainAmtGrp);
            // Real route, then virtual route, always after the standard fields.
            mainAmtGrp.AddProperty(e => e.Route);
            mainAmtGrp.AddProperty(e => e.VirtualRoute);
        }
    }
}

/*
 * When Init runs, builds one sort group from a transfer's four sections and registers it ahead of
 * the other groups, before the base setup runs.
 */
using System;
using System.Linq.Expressions;
using MiroLin.Tech.BL.EntityTree;

namespace BRADEREX.Cash.BL.Data.Payment
{
    /// <summary>
    /// Tree comparer of a transfer with its parts: general info, additional info, properties and participants come
    /// first, in that order.
    /// </summary>
    public abstract class PaymentTransferBaseTreeComparer<TEnt, TParticipants, TProperties> : PaymentTransferBaseTreeComparer<TEnt>
        where TEnt : PaymentTransferBase<TParticipants, TProperties>
        where TParticipants : PaymentTransferBaseParticipants, new()
        where TProperties : PaymentTransferBaseProperties, new()
    {
        protected override void Init()
        {
            var mainInfoGrp = new EntityTreeSortGroup<TEnt>();
            // The group is filled through the virtual AddPropsToMainInfoGrp, so a derived comparer
            // can extend or replace its contents before it is registered.
            AddPropsToMainInfoGrp(mainInfoGrp);
            AddBeforeOtherGroup(mainInfoGrp);
            base.Init();
        }

        /// <summary>
        /// Overrides that call this base method keep the four sections first and can append more
        /// properties after them.
        /// </summary>
        protected virtual void AddPropsToMainInfoGrp(EntityTreeSortGroup<TEnt> mainInfoGrp)
        {
            if (mainInfoGrp == null) throw new ArgumentNullException(nameof(mainInfoGrp));
            // The cast gives each lambda the object-typed expression form, so sections of
            // different types all go through the same AddProperty call.
            mainInfoGrp.AddProperty((Expression<Func<TEnt, object>>)(e => e.GeneralInfo));
            mainInfoGrp.AddProperty((Expression<Func<TEnt, object>>)(e => e.AdditionalInfo));
            mainInfoGrp.AddProperty((Expression<Func<TEnt, object>>)(e => e.Properties));
            mainInfoGrp.AddProperty((Expression<Func<TEnt, object>>)(e => e.Participants));
        }
    }
}

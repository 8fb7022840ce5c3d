/*
 * Sets the comparison order for payment transfer participants. Init builds one group holding
 * AccToDb and then DebID, places it after the other groups, and only then runs the inherited
 * initialisation.
 */
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tech.BL.EntityTree;
using System;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public abstract class PaymentTransferBaseParticipantsTreeComparer<TEnt>
        : EntityTreeComparer<TEnt>
        where TEnt : PaymentTransferBaseParticipants
    {
        protected override void Init()
        {
            var infoGrp = new EntityTreeSortGroup<TEnt>();

            AddPropsToMainGrp(infoGrp);

            AddAfterOtherGroup(infoGrp);

            base.Init();
        }
        
        /// <summary>
        /// Derived comparers can override this to add more participant fields and call it to keep
        /// these two.
        /// </summary>
        protected virtual void AddPropsToMainGrp(EntityTreeSortGroup<TEnt> infoGrp)
        {
            if (infoGrp == null)
            {
                throw new ArgumentNullException(nameof(infoGrp));
            }
            infoGrp.AddProperty(p => p.AccToDb);
            infoGrp.AddProperty(p => p.DebID);
        }
    }
}
